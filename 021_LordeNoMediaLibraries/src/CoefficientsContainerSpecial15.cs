using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{
    /// <summary>
    /// Coefficients of the natural gas and methane tables: Coeffs[i, 0..2] give the i-th
    /// coefficient of a fourth degree polynomial in pressure as a quadratic in temperature (K).
    /// EquId tells whether the polynomial gives the value or its reciprocal.
    /// </summary>
    internal class CoefficientsContainerSpecial15
    {
        public EEquation EquId   { get; set; }
        public double[,] Coeffs  { get; set; } = new double[5, 3];
    }
}
