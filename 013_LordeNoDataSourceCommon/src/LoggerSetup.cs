/*
 * Exposes logger and serial-output settings as named properties. Most are built from a setter and
 * getter lambda over one field of the shared setups object, plus a range and unit or a list of
 * supported values, and a default. The constructor first wraps each stored storage option and
 * fills null sub-objects and strings so the accessors can dereference them. It then creates the
 * properties, taking per-channel storage rates from the optional version settings. The two Map
 * overloads translate the synchronized-start minute count to and from an enum. MQTT text lives as
 * an embedded file in a collection shared with the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.Common.Models.Setup.GlobalSetup;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// Reads and writes go straight to the setups object given to the constructor, so no copy is
    /// held and changes made here are seen by anyone else holding that object.
    /// </summary>
    internal class LoggerSetup : ModelBase, ILoggerSetup
    {
        /// <summary>
        /// Backing data for almost every property; the lambdas capture this field, so it must stay
        /// the same object for the life of the instance, which readonly ensures.
        /// </summary>
        private readonly GlobalSetupsSerialAndLogger m_Setups;
        /// <summary>
        /// The caller's collection itself, not a copy; MQTTContent adds, edits and removes entries
        /// in it directly.
        /// </summary>
        private readonly ICollection<IEmbeddedFile> m_EmbeddedFiles;
        /// <summary>
        /// Filled once in the constructor with one wrapper per entry of setups.StorageOptions, in
        /// the same order.
        /// </summary>
        private readonly IList<IStorageOptions> m_StorageOptionsList;

        public LoggerSetup(GlobalSetupsSerialAndLogger setups, GlobalSetupsV25Settings v25Settings, ICollection<IEmbeddedFile> embeddedFiles, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_Setups = setups;
            m_EmbeddedFiles = embeddedFiles;
          
            m_StorageOptionsList = new List<IStorageOptions>();
            // Each raw option gets its own wrapper and is given the same change handler as this
            // object.
            foreach (var storageOption in setups.StorageOptions)
            {
                var storage = new StorageOptions(storageOption, dataChangedHandler);
                m_StorageOptionsList.Add(storage);
            }
            
            // Formats and DspSnaps are replaced when null because the serial-output and snap
            // accessors below read and write their fields by path; a null sub-object would make
            // the first get or set throw a NullReferenceException.
            if (m_Setups.Formats == null)
            {
                m_Setups.Formats = new GlobalSetupsSerialAndLoggerFormats();
            }

            if (m_Setups.DspSnaps == null)
            {
                m_Setups.DspSnaps = new GlobalSetupsSerialAndLoggerDspSnaps();
            }

            // Both start strings are set to empty rather than left null, so the channel getter
            // below can return its field as is without ever handing back null.
            if (m_Setups.SyncLoggerStart_TriggerSource == null)
            {
                m_Setups.SyncLoggerStart_TriggerSource = string.Empty;
            }
            if (m_Setups.SyncLoggerStart_ChannelId == null)
            {
                m_Setups.SyncLoggerStart_ChannelId = string.Empty;
            }

            // Each boolean property takes its name, a setter that writes the field through
            // SetValue, a getter that reads it back, and its default.
            IsSendOfflineToRS485 = new FluxusProperty<bool>(nameof(IsSendOfflineToRS485),
                v => { SetValue(ref m_Setups.isSendOfflineToRS485, v); },
                () => m_Setups.isSendOfflineToRS485,
                ArmFluxusDefaults.Values.User.BoolFalse);

            // The name here is a string literal that differs from the property name, so renaming
            // the property leaves this name unchanged; the same holds for the other literal names
            // below.
            IsStorageBeepEnab = new FluxusProperty<bool>("IsStorageBeepEnabled",
                v => { SetValue(ref m_Setups.isStorageBeepEnab, v); },
                () => m_Setups.isStorageBeepEnab,
                ArmFluxusDefaults.Values.User.BoolFalse);

            IsLoggerAsRingBufferEnab = new FluxusProperty<bool>(nameof(IsLoggerAsRingBufferEnab),
                v => { SetValue(ref m_Setups.isLoggerAsRingBufferEnab, v); },
                () => m_Setups.isLoggerAsRingBufferEnab,
                ArmFluxusDefaults.Values.User.BoolTrue);

            IsStoreKeilTempEnab = new FluxusProperty<bool>("IsStoreKeilTempEnabled",
               v => { SetValue(ref m_Setups.isStoreKeilTempEnab, v); },
               () => m_Setups.isStoreKeilTempEnab,
               ArmFluxusDefaults.Values.User.BoolFalse);

            IsAverageStoringEnab = new FluxusProperty<bool>(nameof(IsAverageStoringEnab),
               v => { SetValue(ref m_Setups.isAverageStoringEnab, v); },
               () => m_Setups.isAverageStoringEnab,
               ArmFluxusDefaults.Values.User.BoolFalse);

            IsStoreDiagnosticsEnab = new FluxusProperty<bool>(nameof(IsStoreDiagnosticsEnab),
               v => { SetValue(ref m_Setups.isStoreDiagnosticsEnab, v); },
               () => m_Setups.isStoreDiagnosticsEnab,
               ArmFluxusDefaults.Values.User.BoolFalse);

            // The literal name is kept as written even though it matches neither the property nor
            // the field name.
            IsStoreBothTotalsEnab = new FluxusProperty<bool>("IsStoreBothDefaultsEnab",
               v => { SetValue(ref m_Setups.isStoreBothTotalsEnab, v); },
               () => m_Setups.isStoreBothTotalsEnab,
               ArmFluxusDefaults.Values.User.BoolFalse);

            //SyncLoggerStart_min
            SyncLoggerStartTimeMinutes = new FluxusProperty<ELoggerStartTime>(nameof(SyncLoggerStartTimeMinutes),
                v => { SetValue(ref m_Setups.SyncLoggerStart_min, Map(v)); },
                () => Map(m_Setups.SyncLoggerStart_min),
                new CustomDefaultContainer<ELoggerStartTime>(ELoggerStartTime.Promptly));


            // The constructor already replaced a null channel id with an empty string, so this
            // getter returns the field unchanged.
            TriggerLoggerStartSourceChannel = new FluxusPropertyWithString(nameof(TriggerLoggerStartSourceChannel),
                v => { SetValue(ref m_Setups.SyncLoggerStart_ChannelId, v); },
                () => m_Setups.SyncLoggerStart_ChannelId,
                1u, null);

            // The getter still maps null or empty to string.Empty, so even a null written through
            // the setter later reads back as empty.
            TriggerLoggerStartSource = new FluxusPropertyWithString(nameof(TriggerLoggerStartSource),
               v => { SetValue(ref m_Setups.SyncLoggerStart_TriggerSource, v); },
               () => string.IsNullOrEmpty(m_Setups.SyncLoggerStart_TriggerSource) ? string.Empty : m_Setups.SyncLoggerStart_TriggerSource,
               2u, null);

            // Qualified properties add a min-max range and a unit to the setter, getter and
            // default; both trigger times and the main rate use the seconds unit.
            PreTriggerStorageTime = new QualifiedFluxusProperty<double>(nameof(PreTriggerStorageTime),
                v => { SetValue(ref m_Setups.LoggerBufferingTimePreTrigger, v); },
                () => m_Setups.LoggerBufferingTimePreTrigger,
                ArmFluxusDefaults.MinMax.LoggerPreTriggerStorageTime.AsDouble,
                LordeNo.Definitions.Units.Time.Seconds0Prec,
                ArmFluxusDefaults.Values.User.DoubleZero);

            PostTriggerStorageTime = new QualifiedFluxusProperty<double>(nameof(PostTriggerStorageTime),
                v => { SetValue(ref m_Setups.LoggerBufferingTimePostTrigger, v); },
                () => m_Setups.LoggerBufferingTimePostTrigger,
                ArmFluxusDefaults.MinMax.LoggerPostTriggerStorageTime.AsDouble,
                LordeNo.Definitions.Units.Time.Seconds0Prec,
                ArmFluxusDefaults.Values.User.DoubleZero);

            // The default comes from the storage-rate value table rather than a user constant,
            // unlike the two trigger times above.
            StorageRate = new QualifiedFluxusProperty<double>(nameof(StorageRate),
                v => { SetValue(ref m_Setups.StorageRate, v); },
                () => m_Setups.StorageRate,
                ArmFluxusDefaults.MinMax.LoggerStoragerate.AsDouble,
                LordeNo.Definitions.Units.Time.Seconds0Prec,
                ArmFluxusDefaults.Values.LogStrorageRate.AsDouble);

            {
                // Channel rates are collected only when version settings exist and report
                // different per-channel rates, and a zero rate is skipped as not delivered. With A
                // = 5, B = 0, C = 10 and the rest zero, the array holds two entries, A with 5 and
                // C with 10.
                var channelBasedStorageRates = new List<IChannelStorageRate>();
                // A null v25Settings short-circuits here, so none of its rate fields are read.
                var overrideExisting = v25Settings != null && v25Settings.DifferentChannelStorageRates;
                if (overrideExisting)
                {
                    //Adding only what the service delivers.
                    //When nothing is delivered is probably OLD ARM
                    if (v25Settings.StorageRateA != 0)
                    {
                        channelBasedStorageRates.Add(new ChannelStorageRate("A", v25Settings.StorageRateA));
                    }
                    if (v25Settings.StorageRateB != 0)
                    {
                        channelBasedStorageRates.Add(new ChannelStorageRate("B", v25Settings.StorageRateB));
                    }
                    if (v25Settings.StorageRateC != 0)
                    {
                        channelBasedStorageRates.Add(new ChannelStorageRate("C", v25Settings.StorageRateC));
                    }
                    if (v25Settings.StorageRateD != 0)
                    {
                        channelBasedStorageRates.Add(new ChannelStorageRate("D", v25Settings.StorageRateD));
                    }
                    if (v25Settings.StorageRateY != 0)
                    {
                        channelBasedStorageRates.Add(new ChannelStorageRate("Y", v25Settings.StorageRateY));
                    }
                    if (v25Settings.StorageRateZ != 0)
                    {
                        channelBasedStorageRates.Add(new ChannelStorageRate("Z", v25Settings.StorageRateZ));
                    }
                }
                // The flag travels with the array. It is false with an empty array when
                // per-channel rates are off, and true when they are on, even if every rate was
                // zero and the array is empty.
                ChannelBasedStorageRates = new Optional<IChannelStorageRate[]>(channelBasedStorageRates.ToArray(), overrideExisting);
            }

            // This rate has its own millisecond-labelled unit instead of the seconds unit of the
            // other rates, along with its own range and default.
            FastFoodStorageRate = new QualifiedFluxusProperty<double>(nameof(FastFoodStorageRate),
                v => { SetValue(ref m_Setups.FastFoodStorageRate, v); },
                () => m_Setups.FastFoodStorageRate,
                ArmFluxusDefaults.MinMax.LoggerFastFoodStorageRate.AsDouble, 
                new GPPUnit("ms", 1000, 0, 0), 
                ArmFluxusDefaults.Values.LogStrorageRateFastFood.AsDouble);

            // The property name differs from the field it writes, TriggerNotActiveStorageRate,
            // which is the rate used while the trigger is not active.
            UntriggeredStorageRate = new QualifiedFluxusProperty<double>(nameof(UntriggeredStorageRate),
                v => { SetValue(ref m_Setups.TriggerNotActiveStorageRate, v); },
                () => m_Setups.TriggerNotActiveStorageRate,
                ArmFluxusDefaults.MinMax.LoggerStoragerateTrgNotActive.AsDouble,
                LordeNo.Definitions.Units.Time.Seconds0Prec,
                ArmFluxusDefaults.Values.User.DoubleSixty);

            // The four serial-output flags live in the Formats sub-object, which the constructor
            // guaranteed is not null.
            SerialOutIsKillSpaces = new FluxusProperty<bool>(nameof(SerialOutIsKillSpaces),
                v => { SetValue(ref m_Setups.Formats.isKillSpaces, v); },
                () => m_Setups.Formats.isKillSpaces,
                ArmFluxusDefaults.Values.User.BoolFalse);

            SerialOutIsCommaAsDecimalPoint = new FluxusProperty<bool>(nameof(SerialOutIsCommaAsDecimalPoint),
                v => { SetValue(ref m_Setups.Formats.isCommataAsDecimalPoint, v); },
                () => m_Setups.Formats.isCommataAsDecimalPoint,
                ArmFluxusDefaults.Values.User.BoolFalse);

            SerialOutIsTabAsSeparator = new FluxusProperty<bool>(nameof(SerialOutIsTabAsSeparator),
                v => { SetValue(ref m_Setups.Formats.isTabAsSeparator, v); },
                () => m_Setups.Formats.isTabAsSeparator,
                ArmFluxusDefaults.Values.User.BoolFalse);

            SerialOutIsSendDateTime = new FluxusProperty<bool>(nameof(SerialOutIsSendDateTime),
                v => {
                    SetValue(ref m_Setups.Formats.isSendDateTime, v);
                    // After any set, including one with false, this specified marker is true;
                    // nothing in this class resets it.
                    m_Setups.Formats.isSendDateTimeSpecified = true;
                },
                () => m_Setups.Formats.isSendDateTime,
                ArmFluxusDefaults.Values.User.BoolFalse);

            // Snap flags live in DspSnaps; enabled and ring-buffer memory default to true, the two
            // snap conditions to false.
            DspSnapsIsEnabled = new FluxusProperty<bool>(nameof(DspSnapsIsEnabled),
                v => { SetValue(ref m_Setups.DspSnaps.isEnabled, v); },
                () => m_Setups.DspSnaps.isEnabled,
                ArmFluxusDefaults.Values.User.BoolTrue);

            DspSnapsIsMemoryAsRingBuffer = new FluxusProperty<bool>("DspSnapsIsMemoryAsRingbuffer",
                v => { SetValue(ref m_Setups.DspSnaps.isMemoryAsRingBuffer, v); },
                () => m_Setups.DspSnaps.isMemoryAsRingBuffer,
                ArmFluxusDefaults.Values.User.BoolTrue);

            DspSnapsIsSnapOnError = new FluxusProperty<bool>(nameof(DspSnapsIsSnapOnError),
                v => { SetValue(ref m_Setups.DspSnaps.isSnapOnError, v); },
                () => m_Setups.DspSnaps.isSnapOnError,
                ArmFluxusDefaults.Values.User.BoolFalse);

            DspSnapsIsSnapOnR1Active = new FluxusProperty<bool>(nameof(DspSnapsIsSnapOnR1Active),
                v => { SetValue(ref m_Setups.DspSnaps.isSnapOnR1active, v); },
                () => m_Setups.DspSnaps.isSnapOnR1active,
                ArmFluxusDefaults.Values.User.BoolFalse);

            // Enum values are stored as their unsigned number and cast back on read. The getter
            // returns whatever number is stored without checking it against the supported list
            // given here, which for the mode is Off and Ethernet.
            SendAfterTriggerMode = new FluxusPropertySupportedValues<ESendAfterTriggerMode>(nameof(SendAfterTriggerMode),
                v => { SetValue(ref m_Setups.SendAfterTriggerMode, (uint)v); },
                () => (ESendAfterTriggerMode)m_Setups.SendAfterTriggerMode,
                new[] { ESendAfterTriggerMode.Off, ESendAfterTriggerMode.Ethernet }, new CustomDefaultContainer<ESendAfterTriggerMode>(ESendAfterTriggerMode.Off));

            // Format, content and protocol each list a single supported value, which is also their
            // default.
            SendAfterTriggerFormat = new FluxusPropertySupportedValues<ESendAfterTriggerFormat>(nameof(SendAfterTriggerFormat),
                v => { SetValue(ref m_Setups.SendAfterTriggerFormat, (uint)v); },
                () => (ESendAfterTriggerFormat)m_Setups.SendAfterTriggerFormat,
                new[] { ESendAfterTriggerFormat.PlainAsciiDelimited },
                new CustomDefaultContainer<ESendAfterTriggerFormat>(ESendAfterTriggerFormat.PlainAsciiDelimited));

            SendAfterTriggerContent = new FluxusPropertySupportedValues<ESendAfterTriggerContent>(nameof(SendAfterTriggerContent),
                v => { SetValue(ref m_Setups.SendAfterTriggerContent, (uint)v); },
                () => (ESendAfterTriggerContent)m_Setups.SendAfterTriggerContent,
                new[] { ESendAfterTriggerContent.PrimaryMeasResult },
                new CustomDefaultContainer<ESendAfterTriggerContent>(ESendAfterTriggerContent.PrimaryMeasResult));

            SendAfterTriggerProtocol = new FluxusPropertySupportedValues<ESendAfterTriggerProtocol>(nameof(SendAfterTriggerProtocol),
                v => { SetValue(ref m_Setups.SendAfterTriggerProtocol, (uint)v); },
                () => (ESendAfterTriggerProtocol)m_Setups.SendAfterTriggerProtocol,
                new[] { ESendAfterTriggerProtocol.OwnSpecial },
                new CustomDefaultContainer<ESendAfterTriggerProtocol>(ESendAfterTriggerProtocol.OwnSpecial));
        }

        public IFluxusProperty<bool> IsSendOfflineToRS485 { get; private set; }
        public IFluxusProperty<bool> IsStorageBeepEnab { get; private set; }
        public IFluxusProperty<bool> IsLoggerAsRingBufferEnab { get; private set; }
        public IFluxusProperty<bool> IsStoreKeilTempEnab { get; private set; }
        public IFluxusProperty<bool> IsAverageStoringEnab { get; private set; }
        public IFluxusProperty<bool> IsStoreDiagnosticsEnab { get; private set; }
        public IFluxusProperty<bool> IsStoreBothTotalsEnab { get; private set; }
        public IFluxusProperty<ELoggerStartTime> SyncLoggerStartTimeMinutes { get; private set; }
        public IFluxusPropertyWithString TriggerLoggerStartSourceChannel { get; private set; }
        public IFluxusPropertyWithString TriggerLoggerStartSource { get; private set; }
        public IQualifiedFluxusProperty<double> PreTriggerStorageTime { get; private set; }
        public IQualifiedFluxusProperty<double> PostTriggerStorageTime { get; private set; }
        public IQualifiedFluxusProperty<double> StorageRate { get; private set; }
        public Optional<IChannelStorageRate[]> ChannelBasedStorageRates { get; private set; }
        public IQualifiedFluxusProperty<double> FastFoodStorageRate { get; private set; }
        public IQualifiedFluxusProperty<double> UntriggeredStorageRate { get; private set; }
        public IFluxusProperty<bool> SerialOutIsKillSpaces { get; private set; }
        public IFluxusProperty<bool> SerialOutIsCommaAsDecimalPoint { get; private set; }
        public IFluxusProperty<bool> SerialOutIsTabAsSeparator { get; private set; }
        public IFluxusProperty<bool> SerialOutIsSendDateTime { get; private set; }
        public IFluxusProperty<bool> DspSnapsIsEnabled { get; private set; }
        public IFluxusProperty<bool> DspSnapsIsMemoryAsRingBuffer { get; private set; }
        public IFluxusProperty<bool> DspSnapsIsSnapOnError { get; private set; }
        public IFluxusProperty<bool> DspSnapsIsSnapOnR1Active { get; private set; }
        public IFluxusPropertyWithSupportedValues<ESendAfterTriggerMode> SendAfterTriggerMode { get; private set; }
        public IFluxusPropertyWithSupportedValues<ESendAfterTriggerProtocol> SendAfterTriggerProtocol { get; private set; }
        public IFluxusPropertyWithSupportedValues<ESendAfterTriggerContent> SendAfterTriggerContent { get; private set; }
        public IFluxusPropertyWithSupportedValues<ESendAfterTriggerFormat> SendAfterTriggerFormat { get; private set; }

      
        public string MQTTContent
        {
            get
            {
                // A file matches by kind or by an id that lowercases to mqtt; only the first match
                // in collection order is used.
                var mqttEmbeddedFile = m_EmbeddedFiles.FirstOrDefault(f => f.Kind.Value == EEmbeddedFileKind.SystemMQTT || f.Id.Value.ToLower() == "mqtt");
                if (mqttEmbeddedFile == null)
                {
                    // No MQTT file gives an empty string, the same value that removes the file in
                    // the setter.
                    return string.Empty;
                }
                // Bytes are decoded as ASCII, so any byte above 127 comes back as a question mark.
                return Encoding.ASCII.GetString(mqttEmbeddedFile.Content.Value);
            }

            set
            {
                // Uses the same match as the getter, so get and set address the same file.
                var mqttEmbeddedFile = m_EmbeddedFiles.FirstOrDefault(f => f.Kind.Value == EEmbeddedFileKind.SystemMQTT || f.Id.Value.ToLower() == "mqtt");
                // An empty value removes the first matching file instead of storing empty content;
                // any further matches stay in the collection.
                if (value.Length == 0)
                {
                    if (mqttEmbeddedFile != null)
                    {
                        m_EmbeddedFiles.Remove(mqttEmbeddedFile);
                    }
                }
                else
                {
                    if (mqttEmbeddedFile != null)
                    {
                        // A file found only by its id is normalised to the MQTT kind, binary type,
                        // upper-case id and activated, so later lookups also match it by kind.
                        // ASCII encoding turns characters outside that range into question marks.
                        mqttEmbeddedFile.Content.Value = Encoding.ASCII.GetBytes(value);
                        mqttEmbeddedFile.Type.Value = EEmbeddedFileType.Binary;
                        mqttEmbeddedFile.Kind.Value = EEmbeddedFileKind.SystemMQTT;
                        mqttEmbeddedFile.Id.Value = "MQTT";
                        mqttEmbeddedFile.Activated.Value = true;
                    }
                    else
                    {
                        // With no match, the factory builds a new MQTT file from the text and it
                        // is appended to the shared collection.
                        var factory = new EmbeddedFileFactory();
                        var file = factory.CreateValidMQTTFile(value);
                        m_EmbeddedFiles.Add(file);
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the wrappers built in the constructor; this class never changes the list after
        /// that.
        /// </summary>
        public IEnumerable<IStorageOptions> StorageOptionsList => m_StorageOptionsList;

        /// <summary>
        /// This converts the stored minute count to the enum. 255 means start by trigger; every
        /// unknown number falls back to Promptly.
        /// </summary>
        private static ELoggerStartTime Map(uint value)
        {
            // A stored 15 reads as OnQuarterHour, and 0 falls to the default as Promptly, which is
            // how the value written for Promptly reads back.
            switch (value)
            {
                case 5:
                    return ELoggerStartTime.OnFull5Minutes;
                case 10:
                    return ELoggerStartTime.OnFull10Minutes;
                case 15:
                    return ELoggerStartTime.OnQuarterHour;
                case 30:
                    return ELoggerStartTime.OnHalfHour;
                case 60:
                    return ELoggerStartTime.OnFullHour;
                case 255:
                    return ELoggerStartTime.Triggered;
                default:
                    return ELoggerStartTime.Promptly;
            }
        }

        /// <summary>
        /// This is the inverse of the mapping above. Promptly and any unlisted value are written as 0,
        /// so a stored 7 reads back as Promptly and is saved as 0.
        /// </summary>
        private static uint Map(ELoggerStartTime value)
        {
            switch (value)
            {
                case ELoggerStartTime.OnFull5Minutes:
                    return 5;
                case ELoggerStartTime.OnFull10Minutes:
                    return 10;
                case ELoggerStartTime.OnQuarterHour:
                    return 15;
                case ELoggerStartTime.OnHalfHour:
                    return 30;
                case ELoggerStartTime.OnFullHour:
                    return 60;
                case ELoggerStartTime.Triggered:
                    return 255;
                default:
                    // Promptly reaches this branch, so 0 is its stored form; together with the
                    // uint overload, 5, 10, 15, 30, 60 and 255 round-trip exactly.
                    return 0;
            }
        }
    }
}
