namespace LordeNo.Contracts.DataSource
{
    using System.Collections.Generic;

    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the LOGGER SETUPs contract object.
    /// </summary>
    public interface ILoggerSetup
    {
        /// <summary>
        /// Gets a value indicating whether the device should send data offline
        /// to RS485.
        /// </summary>
        IFluxusProperty<bool> IsSendOfflineToRS485 { get; }

        /// <summary>
        /// Gets a value indicating whether the device should beep when
        /// storing a data.
        /// </summary>
        IFluxusProperty<bool> IsStorageBeepEnab { get; }

        /// <summary>
        /// Gets a value indicating whether the device should store data as
        /// ring buffer.
        /// </summary>
        IFluxusProperty<bool> IsLoggerAsRingBufferEnab { get; }

        /// <summary>
        /// Gets a value indicating whether the device should store the channel
        /// temperatures.
        /// </summary>
        IFluxusProperty<bool> IsStoreKeilTempEnab { get; }

        /// <summary>
        /// Gets a value indicating whether the device should store averaged data.
        /// </summary>
        IFluxusProperty<bool> IsAverageStoringEnab { get; }

        /// <summary>
        /// Gets a value indicating whether the device should store the
        /// diagnostic mask.
        /// </summary>
        IFluxusProperty<bool> IsStoreDiagnosticsEnab { get; }

        /// <summary>
        /// Gets a value indicating whether the device should store the mass
        /// flow totals and unit totals.
        /// </summary>
        IFluxusProperty<bool> IsStoreBothTotalsEnab { get; }

        /// <summary>
        /// Gets the synchronous logger start time in minutes.
        /// </summary>
        IFluxusProperty<ELoggerStartTime> SyncLoggerStartTimeMinutes { get; }

        /// <summary>
        /// Gets the trigger logger start source channel.
        /// </summary>
        IFluxusPropertyWithString TriggerLoggerStartSourceChannel { get; }

        /// <summary>
        /// Gets the trigger logger start source.
        /// </summary>
        IFluxusPropertyWithString TriggerLoggerStartSource { get; }

        /// <summary>
        /// Gets the pre trigger storage time.
        /// </summary>
        IQualifiedFluxusProperty<double> PreTriggerStorageTime { get; }

        /// <summary>
        /// Gets the post trigger storage time.
        /// </summary>
        IQualifiedFluxusProperty<double> PostTriggerStorageTime { get; }

        /// <summary>
        /// Gets the storage rates.
        /// </summary>
        IQualifiedFluxusProperty<double> StorageRate { get; }

        /// <summary>
        /// Gets the channel based storage rates.
        /// </summary>
        Optional<IChannelStorageRate[]> ChannelBasedStorageRates { get; }

        /// <summary>
        /// Gets the fast food storage rates.
        /// </summary>
        IQualifiedFluxusProperty<double> FastFoodStorageRate { get; }

        /// <summary>
        /// Gets the untriggered storage rate.
        /// </summary>
        IQualifiedFluxusProperty<double> UntriggeredStorageRate { get; }

        /// <summary>
        /// Gets the storage options list.
        /// </summary>
        IEnumerable<IStorageOptions> StorageOptionsList { get; }

        /// <summary>
        /// Gets a value indicating whether to kill spaces for serial output.
        /// </summary>
        IFluxusProperty<bool> SerialOutIsKillSpaces { get; }

        /// <summary>
        /// Gets a value indicating whether to use comma as decimal point for
        /// serial output.
        /// </summary>
        IFluxusProperty<bool> SerialOutIsCommaAsDecimalPoint { get; }

        /// <summary>
        /// Gets a value indicating whether to use tabs as separator for serial
        /// output.
        /// </summary>
        IFluxusProperty<bool> SerialOutIsTabAsSeparator { get; }

        /// <summary>
        /// Gets a value indicating whether to send the date and time for serial
        /// output.
        /// </summary>
        IFluxusProperty<bool> SerialOutIsSendDateTime { get; }

        /// <summary>
        /// Gets a value indicating whether DSP snaps are enabled to enable.
        /// </summary>
        IFluxusProperty<bool> DspSnapsIsEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the DSP snaps are stored as ring
        /// buffer.
        /// </summary>
        IFluxusProperty<bool> DspSnapsIsMemoryAsRingBuffer { get; }

        /// <summary>
        /// Gets a value indicating whether the DSP snaps is snap on error.
        /// </summary>
        IFluxusProperty<bool> DspSnapsIsSnapOnError { get; }

        /// <summary>
        /// Gets a value indicating whether the device creates a DSP snap when
        /// R1 is active.
        /// </summary>
        IFluxusProperty<bool> DspSnapsIsSnapOnR1Active { get; }

        /// <summary>
        /// Gets the send after trigger mode.
        /// </summary>
        IFluxusPropertyWithSupportedValues<ESendAfterTriggerMode> SendAfterTriggerMode { get; }

        /// <summary>
        /// Gets the send after trigger protocol.
        /// </summary>
        IFluxusPropertyWithSupportedValues<ESendAfterTriggerProtocol> SendAfterTriggerProtocol { get; }

        /// <summary>
        /// Gets the send after trigger content.
        /// </summary>
        IFluxusPropertyWithSupportedValues<ESendAfterTriggerContent> SendAfterTriggerContent { get; }

        /// <summary>
        /// Gets the send after trigger format.
        /// </summary>
        IFluxusPropertyWithSupportedValues<ESendAfterTriggerFormat> SendAfterTriggerFormat { get; }

        /// <summary>
        /// Gets or sets the MQTT content.
        /// </summary>
        string MQTTContent { get; set; }
    }
}
