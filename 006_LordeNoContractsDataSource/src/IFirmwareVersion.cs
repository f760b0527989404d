namespace LordeNo.Contracts.DataSource
{
    /// <summary>
    /// Represents the firmware version.
    /// </summary>
    public interface IFirmwareVersion
    {
        /// <summary>
        /// Gets the main version.
        /// </summary>
        uint MainVersion { get; }

        /// <summary>
        /// Gets the sub version.
        /// </summary>
        uint SubVersion { get; }

        /// <summary>
        /// Gets the release.
        /// </summary>
        uint Release { get; }

        /// <summary>
        /// Gets the deflated value.
        /// </summary>
        int Deflated { get; }

        /// <summary>
        /// Gets the build date.
        /// </summary>
        string BuildDate { get; }
    }
}
