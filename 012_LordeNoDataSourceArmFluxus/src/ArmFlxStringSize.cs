/*
 * Public uint constants giving fixed lengths for named text fields of the device records. Unlike
 * the internal NativeConstants they are visible outside the assembly, and several of them repeat
 * values found there.
 */
namespace LordeNo.DataSource.ArmFluxus
{
    public static class ArmFlxStringSize
    {
        /// <summary>
        /// Same value as NativeConstants.RID_CHARS_NUMBER (4).
        /// </summary>
        public const uint LimitValueItemRIDChars = 4;
        /// <summary>
        /// Holds 16, while NativeConstants.MEAS_POINT_NAME_LENGTH holds 17, so the two cannot be
        /// swapped for each other.
        /// </summary>
        public const uint ChannelNameAndTagStringsMeasPointName = 16;
        public const uint ChannelNameAndTagStringsMeasPointId = 16;
        public const uint InputLinkInputName = 2;
        public const uint RemoteActionLinkInputName = 2;
        public const uint SensorUseTransName = 16;
        public const uint SensorUsedSerialNumber = 16;
        public const uint DeviceDescriptionUpdateSchutzPinCode = 4;
        public const uint EmbedFileItemDataID = 8;
        public const uint SyncLoggerStartTriggerSource = 2;
        public const uint SyncLoggerStartChanId = 1;
        public const uint MainDeviceModeBiProgProtectCode = 6;
        public const uint InputSetupUserName = 16;
        public const uint InputSetupUserUnit = 6;
        public const uint OutputSetupChanCode = 1;
    }
}
