/*
 * Device display and editing options: a program protection switch and code, display language,
 * channel and BTU toggle intervals, keep-display-value and auto light-off switches. A further set
 * of flags turns on optional edit features such as circumference, pipe coating, a second lining,
 * sound speed comparison and Pt100/Pt1000 correction.
 */
namespace LordeNo.Contracts.Logic
{
    using Common;
    using DataSource;

    public interface ILogicDisplayAndEdits : IEditState
    {
        ITransmitterValue<bool> IsProgramProtectionEnabled { get; }
        /// <summary>
        /// The protection code uses the string-specific transmitter value type.
        /// </summary>
        ITransmitterValueString ProgramProtectionCode { get; }

        ITransmitterValue<EDisplayLanguage> LanguageId { get; }
        ITransmitterValue<EDisplayToggleInterval> DisplayChannelToggleInterval { get; }
        ITransmitterValue<EDisplayToggleInterval> BtuDisplayToggleInterval { get; }
        ITransmitterValue<bool> IsKeepDisplayValueMeasureEnabled { get; }
        ITransmitterValue<bool> IsAutoLightOffEnabled { get; }

        ITransmitterValue<bool> IsCircumferenceEnabled { get; }
        ITransmitterValue<bool> IsPipeCoatingEnabled { get; }
        ITransmitterValue<bool> IsPipeLining2Enabled { get; }
        ITransmitterValue<bool> IsCompareSoundspeedEnabled { get; }
        ITransmitterValue<bool> IsNaturalGasUserEnabled { get; }
        ITransmitterValue<bool> IsPt100Pt1000CorrectionEnabled { get; }
        ITransmitterValue<bool> IsProcErrorDelayEnabled { get; }
        ITransmitterValue<bool> IsRememberTransducerDistanceEnabled { get; }
        ITransmitterValue<bool> IsFullTextEditEnabled { get; }
    }
}
