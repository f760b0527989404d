namespace LordeNo.UI.TotalizerLog
{
    /// <summary>
    /// Places of a diagram in a stack of diagrams, as the 1-based Position of the diagram config
    /// (1 is the top one).
    /// </summary>
    public static class DiagramViewPosition
    {
        public const int North = 1;
    }
}
