/*
 * Holds three device sub-views that read their data from the shared generated Device.
 * FirmwareVersion and UpdateProtection first replace missing nested objects and null strings with
 * empty defaults, so later getters do not hit null. MiscEquipment copies four equipment flags into
 * read-only properties once, at construction. UpdateProtection instead exposes two editable
 * properties whose setters write back into the Device through the base SetValue.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.Common.Models.Setup.Device;

namespace LordeNo.DataSource.Common
{
    internal class FirmwareVersion : ModelBase,IFirmwareVersion
    {
        private readonly Device m_Device;

        public FirmwareVersion(Device device, DataChangedHandler dataChangedHandler) : base(dataChangedHandler)
        {
            this.m_Device = device;

            // Modifies the shared Device itself, not a copy. Other readers of the same Device will
            // also see the new empty version object and empty build date.
            if (device.FirmwareVersion == null)
            {
                device.FirmwareVersion = new DeviceFirmwareVersion();
            }

            if (device.FirmwareVersion.BuildDate == null)
            {
                device.FirmwareVersion.BuildDate = string.Empty;
            }
        }
        public uint MainVersion { get { return this.m_Device.FirmwareVersion.MainVersion; } }

        public uint SubVersion { get { return this.m_Device.FirmwareVersion.SubVersion; } }

        /// <summary>
        /// Shifts away the low 8 bits unless MainVersion is 7 and SubVersion is odd. For example, a
        /// stored 773 becomes 3 for version 6.2, but stays 773 for version 7.3.
        /// </summary>
        public uint Release
        {
            get
            {
                if (this.SubVersion % 2 == 0 || this.MainVersion != 7)
                    return this.m_Device.FirmwareVersion.Release >> 8;
                return this.m_Device.FirmwareVersion.Release;
            }
        }

        public int Deflated { get { return this.m_Device.FirmwareVersion.Deflated; } }

        public string BuildDate
        {
            get { return this.m_Device.FirmwareVersion.BuildDate; }
        }
    }

    internal class MiscEquipment : ModelBase, IMiscEquipment
    {
        #region Fields

        private readonly Device m_Device;
        #endregion

        #region Ctors

        public MiscEquipment(Device device, DataChangedHandler dataChangedHandler) : base(dataChangedHandler)
        {
            this.m_Device = device;

            this.IsWaveInjectorEquipped = new ReadOnlyFluxusProperty<bool>("IsWaveInjectorEquipped", this.m_Device.isWIJequipped);
            this.IsConcentrationEquipped = new ReadOnlyFluxusProperty<bool>("IsConcentrationEquipped", this.m_Device.isKNZequipped);
            this.IsNoiseTrekEquipped = new ReadOnlyFluxusProperty<bool>("IsNoiseTrekEquipped", this.m_Device.isNoiseTrekEquipped);
            // The device stores the opposite flag, so it is negated here. An unset false in the
            // data therefore means equipped.
            this.IsFastFoodEquipped = new ReadOnlyFluxusProperty<bool>("IsFastFoodEquipped", !this.m_Device.isFastFoodUnEquipped);
        }

        #endregion

        #region Properties

        public IReadOnlyFluxusProperty<bool> IsWaveInjectorEquipped { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsConcentrationEquipped { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsNoiseTrekEquipped { get; private set; }

        public IReadOnlyFluxusProperty<bool> IsFastFoodEquipped { get; private set; }
        #endregion
    }

    internal class UpdateProtection : ModelBase,IUpdateProtection
    {
        private readonly Device m_Device;

        public UpdateProtection(Device device, DataChangedHandler dataChangedHandler) : base(dataChangedHandler)
        {
            this.m_Device = device;

            // Like FirmwareVersion, this fills missing parts of the shared Device so that the
            // lambdas below can dereference UpdateProtection without a null check.
            if (device.UpdateProtection == null)
            {
                device.UpdateProtection = new DeviceUpdateProtection();
            }

            if (device.UpdateProtection.UserUpdateProtectionString == null)
            {
                device.UpdateProtection.UserUpdateProtectionString = string.Empty;
            }

            this.IsUserUpdateProtectionActive = new FluxusProperty<bool>(
                "IsUserUpdateProtectionActive",
                v =>
                {
                    // The Specified flag is set before the value, so any write, even of the
                    // default false, marks the value as present in the device data.
                    this.m_Device.UpdateProtection.IsUserUpdateProtectionActiveSpecified = true;
                    this.SetValue(ref this.m_Device.UpdateProtection.IsUserUpdateProtectionActive, v);
                },
                () => this.m_Device.UpdateProtection.IsUserUpdateProtectionActive,
                ArmFluxusDefaults.Values.User.BoolFalse);
            // Reads and writes go to UserUpdateProtectionString, which the code above has ensured
            // is never null at construction.
            this.UserUpdateProtectionPin = new FluxusPropertyWithString("UserUpdateProtectionPin",
                v => this.SetValue(ref this.m_Device.UpdateProtection.UserUpdateProtectionString, v),
                () => this.m_Device.UpdateProtection.UserUpdateProtectionString,
                4u);
        }

        public IFluxusProperty<bool> IsUserUpdateProtectionActive { get; private set; }

        public IFluxusPropertyWithString UserUpdateProtectionPin { get; private set; }
    }
}
