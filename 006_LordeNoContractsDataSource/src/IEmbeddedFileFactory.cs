namespace LordeNo.Contracts.DataSource
{
    /// <summary>
    /// Factory to create embedded files of a device.
    /// </summary>
    public interface IEmbeddedFileFactory
    {
        /// <summary>
        /// Creates a new embedded file.
        /// </summary>
        /// <returns>A new embedded file.</returns>
        IEmbeddedFile CreateNew();

        /// <summary>
        /// Creates a MQTT file from a content, if the content is valid.
        /// </summary>
        /// <param name="content">The MQTT content of the device.</param>
        /// <returns>A new embedded file, which represents the MQTT file.</returns>
        IEmbeddedFile CreateValidMQTTFile(string content);
    }
}
