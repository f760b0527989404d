namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents a point of the multi point calibration.
    /// </summary>
    public interface IMultiPointCalibrationPoint
    {
        /// <summary>
        /// Gets the duty.
        /// </summary>
        IQualifiedFluxusProperty<double> Duty { get; }

        /// <summary>
        /// Gets the reference.
        /// </summary>
        IQualifiedFluxusProperty<double> Reference { get; }
    }
}
