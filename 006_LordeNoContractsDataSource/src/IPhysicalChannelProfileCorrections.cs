namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the physical channel profile corrections contract object.
    /// </summary>
    public interface IPhysicalChannelProfileCorrections
    {
        /// <summary>
        /// Gets the usage.
        /// </summary>
        IFluxusProperty<EUsage> Usage { get; }

        /// <summary>
        /// Gets the type of interpolation.
        /// </summary>
        IFluxusProperty<EInterpolationType> TypeOfInterpolationEnum { get; }

        /// <summary>
        /// Gets the reynold laminar.
        /// </summary>
        IBoundedFluxusProperty<double> ReynoldLaminar { get; }

        /// <summary>
        /// Gets the reynold turbolent.
        /// </summary>
        IBoundedFluxusProperty<double> ReynoldTurbolent { get; }

        /// <summary>
        /// Gets the k laminar.
        /// </summary>
        IBoundedFluxusProperty<double> KLaminar { get; }

        /// <summary>
        /// Gets the lt coeffs0.
        /// </summary>
        IBoundedFluxusProperty<double> LTCoeffs0 { get; }

        /// <summary>
        /// Gets the lt coeffs1.
        /// </summary>
        IBoundedFluxusProperty<double> LTCoeffs1 { get; }

        /// <summary>
        /// Gets the lt coeffs2.
        /// </summary>
        IBoundedFluxusProperty<double> LTCoeffs2 { get; }

        /// <summary>
        /// Gets the lt coeffs3.
        /// </summary>
        IBoundedFluxusProperty<double> LTCoeffs3 { get; }

        /// <summary>
        /// Gets the lt coeffs4.
        /// </summary>
        IBoundedFluxusProperty<double> LTCoeffs4 { get; }

        /// <summary>
        /// Gets the lt coeffs5.
        /// </summary>
        IBoundedFluxusProperty<double> LTCoeffs5 { get; }

        /// <summary>
        /// Gets the lt coeffs6.
        /// </summary>
        IBoundedFluxusProperty<double> LTCoeffs6 { get; }

        /// <summary>
        /// Gets the lt coeffs7.
        /// </summary>
        IBoundedFluxusProperty<double> LTCoeffs7 { get; }

        /// <summary>
        /// Gets the disturb source distance.
        /// </summary>
        IQualifiedFluxusProperty<double> DisturbSourceDistance { get; }
    }
}
