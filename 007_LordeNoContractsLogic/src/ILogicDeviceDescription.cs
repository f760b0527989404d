/*
 * Describes the fitted device: process input and output pins, device materials and fluids,
 * miscellaneous and communication equipment, identity strings such as firmware version and serial
 * number, channel counts, feature flags, module modes, device and power-supply type, and diameter
 * and gain limits. Each entry outside the grouped sub-objects is a transmitter value.
 */
namespace LordeNo.Contracts.Logic
{
    using DataSource;

    public interface ILogicDeviceDescription : IEditState
    {
        ILogicDeviceProcessInputs ProcessInputs { get; }
        ILogicDeviceProcessOutputs ProcessOutputs { get; }
        ILogicDeviceMaterials Materials { get; }
        ILogicDeviceFluids Fluids { get; }
        ILogicMiscEquipment MiscEquipment { get; }
        ILogicCommunicationEquipment CommunicationEquipment { get; }

        ITransmitterValue<string> FirmwareVersion { get; }
        ITransmitterValue<string> SerialNumber { get; }
        ITransmitterValue<string> BuildDate { get; }
        ITransmitterValue<string> ProductionDate { get; }
        ITransmitterValue<string> ConfigurationDate { get; }
        ITransmitterValue<string> TransducerType { get; }
        ITransmitterValue<uint> PhysicalChannelsCount { get;    }
        ITransmitterValue<uint> CalculationsChannelsCount { get; }
        ITransmitterValue<bool> IsUserUpdateProtectionActive { get; }
        ITransmitterValue<bool> IsGasEquipped { get; }
        ITransmitterValue<bool> IsDelayedMeasureEquipped { get; }
        ITransmitterValue<bool> IsLowCostFluxus { get; }
        ITransmitterValue<bool> IsPortableDevice { get; }

        ITransmitterValue<EPioxMode> PioxModule { get; }
        ITransmitterValue<EHpiMode> HpiModule { get; }
        ITransmitterValue<EFrontEndMode> FrontEndModule { get; }
        
        ITransmitterValue<EDeviceType> DeviceType { get; }
        ITransmitterValue<EPowerSupplyType> PowerSupply { get; }

        /// <summary>
        /// Diameter limits and overall max gain in dB are untyped transmitter values, unlike the
        /// typed entries above.
        /// </summary>
        ITransmitterValue MinimumDiameter { get; }
        ITransmitterValue MaximumDiameter { get; }
        ITransmitterValue OverAllMaxGainDb { get; }

        ITransmitterValue<bool> IsCrtActive { get; }
    }
}
