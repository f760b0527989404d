namespace LordeNo.Logic.Report
{
    /// <summary>
    /// Spreadsheet columns by their letter; the value is the zero-based column index, so columns past Z are
    /// reached by adding to a member.
    /// </summary>
    public enum Col
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }
}
