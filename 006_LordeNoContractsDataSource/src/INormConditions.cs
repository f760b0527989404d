namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the norm conditions of the device.
    /// </summary>
    public interface INormConditions
    {
        /// <summary>
        /// Gets the temperature.
        /// </summary>
        IQualifiedFluxusProperty<double> Temperature { get; }

        /// <summary>
        /// Gets the pressure.
        /// </summary>
        IQualifiedFluxusProperty<double> Pressure { get; }
    }
}
