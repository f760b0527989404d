/*
 * Coefficients of one fitted property curve: equation kind, spec bits, coefficient array, and the
 * x and y bounds.
 */
namespace LordeNo.Contracts.Common
{
    public interface ICoefficientsContainer
    {
        EEquation EquId { get; set; }

        uint SpecBits { get; set; }

        double[] Coeffs { get; set; }

        double Xmin { get; set; }

        double Xmax { get; set; }

        double Ymin { get; set; }

        double Ymax { get; set; }

    }
}
