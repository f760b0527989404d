namespace LordeNo.Contracts.DataSource
{
    /// <summary>
    /// Factory to create device data objects.
    /// </summary>
    public interface IDeviceDataFactory
    {
        /// <summary>
        /// Creates an instance of <see cref="IDeviceData"/>.
        /// </summary>
        /// <returns>An instance of an object that implements <see cref="IDeviceData"/>.</returns>
        IDeviceData Create();
    }
}
