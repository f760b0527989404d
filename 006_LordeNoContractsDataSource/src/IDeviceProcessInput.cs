namespace LordeNo.Contracts.DataSource
{
    /// <summary>
    /// Represents a device process input.
    /// </summary>
    public interface IDeviceProcessInput
    {
        /// <summary>
        /// Gets the device pin.
        /// </summary>
        IDevicePin DevicePin { get; }

        /// <summary>
        /// Gets the type of the process input.
        /// </summary>
        EProcessInputType InputType { get; }
    }
}
