using System;
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    /// <summary>
    /// The marshaller copies this record byte for byte, so fields cannot be reordered or retyped
    /// without changing the wire layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tGS_SerialAndLoggerBI
    {
        // GS_SerialAndLogger: Bits for serial line behaviour
        internal UInt32 InfoOptBits;
        internal byte SerialKillSpaces;
        internal byte SerialCommaAsDecimalPoint;
        internal byte SerialTabAsSeparator;
        internal byte SendOfflineToRS485Enabled;
        internal byte StorageBeepEnabled;
        internal byte LoggerAsRingBufferEnabled;
        internal byte StoreKeilTempEnabled;
        internal byte AverageStoringEnabled;
        internal byte Reserved_0;
        internal byte Reserved_1;
        internal byte StoreDiagnosticsEnabled;
        internal byte StorePlusAndMinusQuantityEnabled;
        internal byte Reserved_2;
        /// <summary>
        /// A 4-byte float follows thirteen single bytes; this works only because Pack = 1 allows
        /// unaligned fields.
        /// </summary>
        internal float StorageRate;

        // channel specific
        internal tSyncLoggerStart SyncLoggerStart;
        /// <summary>
        /// Exactly 8 channel option entries are marshalled; an array of any other length will not
        /// match the fixed layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.Struct)]
        internal tChanStorageOptions[] StorageOptions;

        // further setup
        internal float StorageRateFastFood;
        // "wandert" in MStruct_3: Write data "SerialAndLogger_Bits", 2019.08.21
        internal byte SerialSendDateTimeEnabled;
        internal float StorageRateTriggerNotActive;
        internal float LoggerBufferingTimePreTrigger;
        internal float LoggerBufferingTimePostTrigger;

        // New from Patch to FLUXUS® ADM 6000 /RS232-USB V1.17, 07-March-2019
        internal tLoggerAfterTriggeredSendVia AfterTriggeredSendVia;  // what to do with logger-data after triggered
        /// <summary>
        /// Each of these four enums is one byte, so they take 4 bytes in total.
        /// </summary>
        internal tLoggerAfterTriggeredSendProtocol AfterTriggeredSendProtocol; // which way to send after triggered
        internal tLoggerAfterTriggeredDataContent AfterTriggeredDataContent;    // which data to record and to send after trigger setting
        internal tLoggerAfterTriggeredDataFormat AfterTriggeredDataFormat;      // which data format to use after trigger setting

        /// <summary>
        /// Trailing reserved bytes keep the record length fixed.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        internal byte[] Reserved;
    }
}
