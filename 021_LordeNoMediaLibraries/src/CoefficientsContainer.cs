using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{
    /// <summary>
    /// Plain coefficient set of the library data: the equation that evaluates it, its bits, nine
    /// coefficients (the most an equation reads) and the bounds of both inputs.
    /// </summary>
    internal class CoefficientsContainer : ICoefficientsContainer
    {
        public EEquation EquId   { get; set; }
        public uint SpecBits     { get; set; }
        public double[] Coeffs   { get; set; } = new double[9];
        public double Xmin       { get; set; }
        public double Xmax       { get; set; }
        public double Ymin       { get; set; }
        public double Ymax       { get; set; }
    }
}
