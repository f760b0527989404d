namespace LordeNo.Contracts.DataSource
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents a device pin.
    /// </summary>
    public interface IDevicePin
    {
        /// <summary>
        /// Gets the name of the device pin.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets the minimum of the value-range.
        /// </summary>
        double MinValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum of the value-range.
        /// </summary>
        double MaxValue { get; set; }

        /// <summary>
        /// Gets or sets the nominal end-value.
        /// </summary>
        double NominalEnd { get; set; }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        string GenericUnit { get; }

        /// <summary>
        /// Gets a value indicating the unit's numeric key.
        /// </summary>
        uint GenericNk { get; }

        /// <summary>
        /// Gets the terminals.
        /// </summary>
        IList<string> Terminals { get; }
    }
}
