/*
 * Coefficient container filled with fixed defaults: equation IAPWS_IF97, no spec bits, nine zero
 * coefficients and all four range bounds at zero. Every member can still be set afterwards.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.DataSource.Common.Models.Setup.Common
{
    internal class InvalidCoefficientsContainer : ICoefficientsContainer
    {
        public InvalidCoefficientsContainer()
        {
            EquId = EEquation.IAPWS_IF97;
            SpecBits = 0;
            Coeffs = new double[9];
        }

        public EEquation EquId { get; set; }

        public uint SpecBits { get; set; }

        public double[] Coeffs { get; set; }

        public double Xmin { get; set; }

        public double Xmax { get; set; }

        public double Ymin { get; set; }

        public double Ymax { get; set; }
    }
}
