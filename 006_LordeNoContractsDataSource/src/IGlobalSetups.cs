namespace LordeNo.Contracts.DataSource
{
    /// <summary>
    /// Represents the GLOBAL-SETUPs contract object.
    /// </summary>
    public interface IGlobalSetups
    {
        /// <summary>
        /// Gets the main modes.
        /// </summary>
        IMainModes MainModes { get; }

        /// <summary>
        /// Gets the logger setup.
        /// </summary>
        ILoggerSetup LoggerSetup { get; }

        /// <summary>
        /// Gets the device connections.
        /// </summary>
        IDeviceConnections Connections { get; }

        /// <summary>
        /// Gets the edit and shows.
        /// </summary>
        IEditAndShows EditAndShows { get; }

        /// <summary>
        /// Gets the totalizer.
        /// </summary>
        ITotalizer Totalizer { get; }

        /// <summary>
        /// Gets the measure device.
        /// </summary>
        IMeasuring Measuring { get; }

        /// <summary>
        /// Gets the global units.
        /// </summary>
        IGlobalUnits GlobalUnits { get; }

        /// <summary>
        /// Gets the v25 settings.
        /// </summary>
        IV25Settings V25Settings { get; }

        /// <summary>
        /// Gets the embedded files.
        /// </summary>
        System.Collections.Generic.ICollection<IEmbeddedFile> EmbeddedFiles { get; }
    }
}
