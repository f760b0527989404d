namespace LordeNo.Contracts.DataSource
{
    using System.Collections.Generic;

    using LordeNo.Contracts.Common;

    /// <summary>
    /// Descriptive parts of the device.
    /// </summary>
    public interface IDeviceDescription
    {
        /// <summary>
        /// Gets the channels of the device.
        /// </summary>
        IList<IDeviceChannel> Channels { get; }

        /// <summary>
        /// Gets the inputs of the device.
        /// </summary>
        IList<IDeviceProcessInput> ProcessInputs { get; }

        /// <summary>
        /// Gets the outputs of the device.
        /// </summary>
        IList<IDeviceProcessOutput> ProcessOutputs { get; }

        /// <summary>
        /// Gets the materials of the device.
        /// </summary>
        IList<uint> Materials { get; }

        /// <summary>
        /// Gets the fluids of the device.
        /// </summary>
        IList<uint> Fluids { get; }

        /// <summary>
        /// Gets the firmware version of the device.
        /// </summary>
        IFirmwareVersion FirmwareVersion { get; }

        /// <summary>
        /// Gets the bus module version of the device.
        /// </summary>
        Optional<IBusModuleVersion> BusModuleVersion { get; }

        /// <summary>
        /// Gets the update protection of the device.
        /// </summary>
        IUpdateProtection UpdateProtection { get; }

        /// <summary>
        /// Gets the misc equipment of the device.
        /// </summary>
        IMiscEquipment MiscEquipment { get; }

        /// <summary>
        /// Gets the communication equipment of the device.
        /// </summary>
        ICommunicationEquipment CommunicationEquipment { get; }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        IReadOnlyFluxusProperty<string> SerialNumber { get; }

        /// <summary>
        /// Gets the production date.
        /// </summary>
        IReadOnlyFluxusProperty<string> ProductionDate { get; }

        /// <summary>
        /// Gets the configuration date.
        /// </summary>
        IReadOnlyFluxusProperty<string> ConfigDate { get; }

        /// <summary>
        /// Gets the overall maximum gain of the device.
        /// </summary>
        IQualifiedReadOnlyFluxusProperty<double> OverAllMaxGainDB { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is low cost fluxus.
        /// </summary>
        IReadOnlyFluxusProperty<bool> IsLowCostFluxus { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is portable device.
        /// </summary>
        IReadOnlyFluxusProperty<bool> IsPortableDevice { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is gas equipped
        /// device.
        /// </summary>
        IReadOnlyFluxusProperty<bool> IsGasEquipped { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is delayed measure equipped device.
        /// </summary>
        IReadOnlyFluxusProperty<bool> IsDelayedMeasureEquipped { get; }

        /// <summary>
        /// Gets the PIOX module.
        /// </summary>
        IReadOnlyFluxusProperty<EPioxMode> PioxModule { get; }

        /// <summary>
        /// Gets the HPI module.
        /// </summary>
        IReadOnlyFluxusProperty<EHpiMode> HpiModule { get; }

        /// <summary>
        /// Gets the FRONTEND module.
        /// </summary>
        IReadOnlyFluxusProperty<EFrontEndMode> FrontEndModule { get; }

        /// <summary>
        /// Gets the device type.
        /// </summary>
        IReadOnlyFluxusProperty<EDeviceType> DeviceType { get; }

        /// <summary>
        /// Gets the type of the power supply.
        /// </summary>
        IReadOnlyFluxusProperty<EPowerSupplyType> PowerSupplyType { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is CRT active.
        /// </summary>
        Optional<IReadOnlyFluxusProperty<bool>> IsCrtActive { get; }

        /// <summary>
        /// Gets the minimum inner diameter.
        /// </summary>
        IQualifiedReadOnlyFluxusProperty<double> MinimumInnerDiameter { get; }

        /// <summary>
        /// Gets the maximum inner diameter.
        /// </summary>
        IQualifiedReadOnlyFluxusProperty<double> MaximumInnerDiameter { get; }
    }
}
