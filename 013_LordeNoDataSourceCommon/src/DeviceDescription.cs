/*
 * Builds a read-mostly description of a device from a generated Device object. The constructor
 * first creates the sub-objects for firmware, update protection, misc equipment and communication,
 * which all share the same Device and change handler. It then decides whether a bus module version
 * is present and finally calls Initialize. Initialize turns the device's channels, process inputs
 * and outputs into wrapper objects and fills the scalar properties. Most values are read once at
 * construction; later changes to the Device are not seen by these properties. Each wrapper holds a
 * reference to its part of the Device.
 */
using System.Collections.Generic;
using System.ComponentModel;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.Common.Models.Setup.Device;
using static LordeNo.Definitions.Units;

namespace LordeNo.DataSource.Common
{
    internal class DeviceDescription : ModelBase, IDeviceDescription
    {
        #region Fields

        /// <summary>
        /// Source of every value below; the wrappers built from it keep references into the same
        /// object graph.
        /// </summary>
        private readonly Device m_Device;
        private readonly IFirmwareVersion m_FirmwareVersion;
        private readonly IUpdateProtection m_UpdateProtection;
        private readonly IMiscEquipment m_MiscEquipment;
        private readonly ICommunicationEquipment m_CommunicationEquipment;
        /// <summary>
        /// Filled only by Initialize. The property getters return these same list instances, so a
        /// caller's Add or Remove changes this object's contents.
        /// </summary>
        private readonly IList<IDeviceChannel> m_Channels;
        private readonly IList<IDeviceProcessInput> m_ProcessInputs;
        private readonly IList<IDeviceProcessOutput> m_ProcessOutputs;
        /// <summary>
        /// Materials and Fluids keep only each entry's Descriptor, not the full generated entries.
        /// </summary>
        private readonly IList<uint> m_Materials;
        private readonly IList<uint> m_Fluids;

        #endregion

        #region Ctors

        /// <summary>
        /// Initialize must run last, because it reads m_Device and fills the lists that are created
        /// just above.
        /// </summary>
        public DeviceDescription(Device device, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_Device = device;
            m_FirmwareVersion = new FirmwareVersion(device, dataChangedHandler);
            m_UpdateProtection = new UpdateProtection(device, dataChangedHandler);
            m_MiscEquipment = new MiscEquipment(device, dataChangedHandler);
            m_CommunicationEquipment = new CommunicationEquipment(device, dataChangedHandler);
            m_Channels = new List<IDeviceChannel>();
            m_ProcessInputs = new List<IDeviceProcessInput>();
            m_ProcessOutputs = new List<IDeviceProcessOutput>();
            m_Materials = new List<uint>();
            m_Fluids = new List<uint>();

            var bBusModuleIsValid = device.BusModuleVersion != null &&
                                    (device.BusModuleVersion.MainVersion != 0 ||
                                    device.BusModuleVersion.SubVersion != 0 ||
                                    device.BusModuleVersion.Release != 0 ||
                                    device.BusModuleVersion.Revision != 0);
            // Even when the version is absent, the Optional still holds a BusModuleVersion built
            // from a fresh default DeviceBusModuleVersion. Callers get a usable value with the
            // flag set to false instead of null.
            this.BusModuleVersion = bBusModuleIsValid ?
                new Optional<IBusModuleVersion>(new BusModuleVersion(device.BusModuleVersion), true) :
                new Optional<IBusModuleVersion>(new BusModuleVersion(new DeviceBusModuleVersion()), false);

            this.Initialize(dataChangedHandler);
        }

        #endregion

        #region Properties
        
        public IList<IDeviceChannel> Channels { get { return this.m_Channels; } }
       
        public IList<IDeviceProcessInput> ProcessInputs { get { return this.m_ProcessInputs; } }

        public IList<IDeviceProcessOutput> ProcessOutputs { get { return this.m_ProcessOutputs; } }

        public IList<uint> Materials { get { return this.m_Materials; } }
       
        public IList<uint> Fluids { get { return this.m_Fluids; } }

        /// <summary>
        /// ExpandableObjectConverter lets a property grid show this object's own members as
        /// expandable sub-rows rather than as one text value.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IFirmwareVersion FirmwareVersion { get { return this.m_FirmwareVersion; } }

        /// <summary>
        /// Set once in the constructor; see the validity rule above.
        /// </summary>
        public Optional<IBusModuleVersion> BusModuleVersion { get; private set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IUpdateProtection UpdateProtection { get { return this.m_UpdateProtection; } }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IMiscEquipment MiscEquipment { get { return this.m_MiscEquipment; } }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ICommunicationEquipment CommunicationEquipment { get { return this.m_CommunicationEquipment; } }

        public IReadOnlyFluxusProperty<string> SerialNumber { get; private set; }

        public IReadOnlyFluxusProperty<string> ProductionDate { get; private set; }

        public IReadOnlyFluxusProperty<string> ConfigDate { get; private set; }

        public IQualifiedReadOnlyFluxusProperty<double> OverAllMaxGainDB { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsLowCostFluxus { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsPortableDevice { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsGasEquipped { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsDelayedMeasureEquipped { get; private set; }

        public IReadOnlyFluxusProperty<EPioxMode> PioxModule { get; private set; }

        public IReadOnlyFluxusProperty<EHpiMode> HpiModule { get; private set; }

        public IReadOnlyFluxusProperty<EFrontEndMode> FrontEndModule { get; private set; }

        public IReadOnlyFluxusProperty<EDeviceType> DeviceType { get; private set; }

        public IReadOnlyFluxusProperty<EPowerSupplyType> PowerSupplyType { get; private set; }

        /// <summary>
        /// The flag on this Optional comes from IsCrtTableActiveSpecified, so an unset value in the
        /// device data shows up as absent rather than false.
        /// </summary>
        public Optional<IReadOnlyFluxusProperty<bool>> IsCrtActive { get; private set; }

        /// <summary>
        /// Held in meters, not millimeters; see the conversion in Initialize.
        /// </summary>
        public IQualifiedReadOnlyFluxusProperty<double> MinimumInnerDiameter { get; private set; }

        public IQualifiedReadOnlyFluxusProperty<double> MaximumInnerDiameter { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsV25Imported { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds all collections and properties from m_Device. Clearing the lists first means
        /// that running it again would not duplicate entries.
        /// </summary>
        private void Initialize(DataChangedHandler dataChangedHandler)
        {
            this.m_Channels.Clear();
            this.m_ProcessInputs.Clear();
            this.m_ProcessOutputs.Clear();
            this.m_Materials.Clear();
            this.m_Fluids.Clear();

            // Each generated channel, input and output is wrapped one-to-one and in source order,
            // so list indexes match the Device's own collections.
            foreach (var deviceChannel in this.m_Device.Channels)
            {
                var channel = new DeviceChannel(deviceChannel,dataChangedHandler);
                this.m_Channels.Add(channel);
            }

            foreach (var deviceProcessInput in this.m_Device.ProcessInputs)
            {
                // DeviceProcessInput and DeviceProcessOutput are the wrapper classes from this
                // namespace, not the generated types of the same name.
                var processInput = new DeviceProcessInput(deviceProcessInput, dataChangedHandler);
                this.m_ProcessInputs.Add(processInput);
            }

            foreach (var deviceProcessOutput in this.m_Device.ProcessOutputs)
            {
                var processOutput = new DeviceProcessOutput(deviceProcessOutput, dataChangedHandler);
                this.m_ProcessOutputs.Add(processOutput);
            }

            foreach (var material in this.m_Device.BibMaterials)
            {
                this.m_Materials.Add(material.Descriptor);
            }

            foreach (var fluid in this.m_Device.BibFluids)
            {
                this.m_Fluids.Add(fluid.Descriptor);
            }

            this.SerialNumber = new ReadOnlyFluxusProperty<string>("SerialNumber", this.m_Device.SerialNumber);
            this.ProductionDate = new ReadOnlyFluxusProperty<string>("ProductionDate", this.m_Device.ProductionDate);
            this.ConfigDate = new ReadOnlyFluxusProperty<string>("ConfigDate", this.m_Device.ConfigDate);
            // Decibel2Prec is the unit qualifier attached to the gain value.
            this.OverAllMaxGainDB = new QualifiedReadOnlyFluxusProperty<double>("OverAllMaxGainDB", this.m_Device.OverAllMaxGainDB, LordeNo.Definitions.Units.Gain.Decibel2Prec);
            this.IsLowCostFluxus = new ReadOnlyFluxusProperty<bool>("IsLowCostFluxus", this.m_Device.isLowCostFluxus);
            this.IsPortableDevice = new ReadOnlyFluxusProperty<bool>("IsPortableDevice", this.m_Device.isPortableDevice);
            this.IsGasEquipped = new ReadOnlyFluxusProperty<bool>("IsGasEquipped", this.m_Device.isGASequipped);
            this.IsDelayedMeasureEquipped = new ReadOnlyFluxusProperty<bool>("IsDelayedMeasureEquipped", this.m_Device.isBMSWaitEquipped);
            // These are plain casts from the raw integer fields with no range check. A number with
            // no matching enum member still becomes an enum value of that number.
            this.PioxModule = new ReadOnlyFluxusProperty<EPioxMode>("PioxModule", (EPioxMode)this.m_Device.PIOX_FwCfgMode_ENUM);
            this.HpiModule = new ReadOnlyFluxusProperty<EHpiMode>("HpiModule", (EHpiMode) this.m_Device.HPIM_FwCfgMode_ENUM);
            this.FrontEndModule = new ReadOnlyFluxusProperty<EFrontEndMode>("FrontEndModule", (EFrontEndMode)this.m_Device.Frontend_ENUM);
            this.DeviceType = new ReadOnlyFluxusProperty<EDeviceType>("DeviceType", (EDeviceType)this.m_Device.DeviceType_ENUM);
            this.PowerSupplyType = new ReadOnlyFluxusProperty<EPowerSupplyType>("PowerSupplyType", (EPowerSupplyType)this.m_Device.PowerSupply_ENUM);
            this.IsV25Imported = new ReadOnlyFluxusProperty<bool>("isV25Imported", this.m_Device.isV25Imported);

            // The bool value and its Specified flag are read together, so the Optional reports
            // whether the device actually set the value.
            this.IsCrtActive = new Optional<IReadOnlyFluxusProperty<bool>>(new ReadOnlyFluxusProperty<bool>("IsCRTActive", this.m_Device.IsCrtTableActive), this.m_Device.IsCrtTableActiveSpecified);
            // Each limit converts millimeters to meters by dividing by 1000; for example, 50 mm
            // becomes 0.05. When the device leaves a limit unspecified, the pipe inner diameter
            // defaults supply the bound instead.
            var min = this.m_Device.InnerDiameterLimitMinMMSpecified ? this.m_Device.InnerDiameterLimitMinMM/1000d : ArmFluxusDefaults.MinMax.PipeInnerDiameter.AsDouble.MinValue;
            var max = this.m_Device.InnerDiameterLimitMaxMMSpecified ? this.m_Device.InnerDiameterLimitMaxMM/1000d : ArmFluxusDefaults.MinMax.PipeInnerDiameter.AsDouble.MaxValue;

            // Uses MetersNoPrec to match the conversion to meters above.
            this.MinimumInnerDiameter = new QualifiedReadOnlyFluxusProperty<double>("MinimumInnerDiameter", min, Length.MetersNoPrec);
            this.MaximumInnerDiameter = new QualifiedReadOnlyFluxusProperty<double>("MaximumInnerDiameter", max, Length.MetersNoPrec);
        }

        #endregion
    }
}
