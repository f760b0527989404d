namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents a device process output.
    /// </summary>
    public interface IDeviceProcessOutput
    {
        /// <summary>
        /// Gets the device pin.
        /// </summary>
        IDevicePin DevicePin { get; }

        /// <summary>
        /// Gets the type of the process output.
        /// </summary>
        EProcessOutputType OutputType { get; }

        /// <summary>
        /// Gets the OUT_KIND_PHYSICAL.
        /// </summary>
        uint OutKindPhysical { get; }

        /// <summary>
        /// Gets or sets the type of the current output.
        /// </summary>
        Optional<ECurrentOutputType> CurrentOutputType { get; set; }
    }
}
