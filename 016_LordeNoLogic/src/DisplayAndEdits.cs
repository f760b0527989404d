/*
 * Exposes the device's display and editing settings as sixteen transmitter values and attaches
 * validation rules to the program protection code. The constructor stores the edit-and-show and
 * main-mode sources, then Initialize wraps each underlying setting in a transmitter value with a
 * localized name and registers it as a child. The protection flag, protection code and
 * auto-light-off flag come from the main-mode source; every other value comes from the
 * edit-and-show source. AddRules adds this class's rules before the base rules. Those rules make
 * the code relevant only while protection is on, and flag a non-empty code that is not six
 * characters long or does not parse as an integer.
 */
using System.Diagnostics;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup.Common;

namespace LordeNo.Logic
{
    [DebuggerDisplay("Logic ({Name,nq})")]
    public class DisplayAndEdits : TransmitterItemContainerBase, ILogicDisplayAndEdits
    {
        /// <summary>
        /// Source for the language, toggle intervals and most enable flags; Initialize reads it
        /// once to bind each value.
        /// </summary>
        private readonly IEditAndShows m_EditShows;
        /// <summary>
        /// Source for the program protection flag, the protection code and the auto-light-off flag.
        /// </summary>
        private readonly IMainModes m_PhysicalMainModes;

        /// <summary>
        /// These fields are assigned in Initialize rather than at declaration, so they are not
        /// readonly and stay null until the constructor has called Initialize.
        /// </summary>
        private TransmitterValue<bool> m_IsProgramProtectionEnabled;
        private TransmitterValueString m_Password;
        private TransmitterValue<EDisplayLanguage> m_LanguageId;
        private TransmitterValue<EDisplayToggleInterval> m_DisplayChannelToggleInterval;
        private TransmitterValue<EDisplayToggleInterval> m_BtuDisplayToggleInterval;
        private TransmitterValue<bool> m_IsKeepDisplayValueMeasureEnabled;
        private TransmitterValue<bool> m_IsAutoLightOffEnabled;
        private TransmitterValue<bool> m_IsCircumferenceEnabled;
        private TransmitterValue<bool> m_IsPipeCoatingEnabled;
        private TransmitterValue<bool> m_IsPipeLining2Enabled;
        private TransmitterValue<bool> m_IsCompareSoundspeedEnabled;
        private TransmitterValue<bool> m_IsNaturalGasUserEnabled;
        private TransmitterValue<bool> m_IsPt100Pt1000CorrectionEnabled;
        private TransmitterValue<bool> m_IsProcErrorDelayEnabled;
        private TransmitterValue<bool> m_IsRememberTransducerDistanceEnabled;
        private TransmitterValue<bool> m_IsFullTextEditEnabled;


        public DisplayAndEdits(
            ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo,
            IEditAndShows editAndShows,
            IMainModes mainModes)
            : base(container, nameLocalizationInfo, true)
        {
            // Both sources must be stored before Initialize runs, because Initialize reads them to
            // bind every value.
            m_EditShows = editAndShows;
            m_PhysicalMainModes = mainModes;

            Initialize();
        }

        public ITransmitterValue<bool> IsProgramProtectionEnabled
        {
            get { return m_IsProgramProtectionEnabled; }
        }

        /// <summary>
        /// Backed by m_Password. This is the value whose relevance and errors AddAllRules controls.
        /// </summary>
        public ITransmitterValueString ProgramProtectionCode
        {
            get { return m_Password; }
        }

        public ITransmitterValue<EDisplayLanguage> LanguageId
        {
            get { return m_LanguageId; }
        }

        public ITransmitterValue<EDisplayToggleInterval> DisplayChannelToggleInterval
        {
            get { return m_DisplayChannelToggleInterval; }
        }

        public ITransmitterValue<EDisplayToggleInterval> BtuDisplayToggleInterval
        {
            get { return m_BtuDisplayToggleInterval; }
        }

        public ITransmitterValue<bool> IsKeepDisplayValueMeasureEnabled
        {
            get { return m_IsKeepDisplayValueMeasureEnabled; }
        }

        public ITransmitterValue<bool> IsAutoLightOffEnabled
        {
            get { return m_IsAutoLightOffEnabled; }
        }

        public ITransmitterValue<bool> IsCircumferenceEnabled
        {
            get { return m_IsCircumferenceEnabled; }
        }

        public ITransmitterValue<bool> IsPipeCoatingEnabled
        {
            get { return m_IsPipeCoatingEnabled; }
        }

        public ITransmitterValue<bool> IsPipeLining2Enabled
        {
            get { return m_IsPipeLining2Enabled; }
        }

        public ITransmitterValue<bool> IsCompareSoundspeedEnabled
        {
            get { return m_IsCompareSoundspeedEnabled; }
        }

        public ITransmitterValue<bool> IsNaturalGasUserEnabled
        {
            get { return m_IsNaturalGasUserEnabled; }
        }

        public ITransmitterValue<bool> IsPt100Pt1000CorrectionEnabled
        {
            get { return m_IsPt100Pt1000CorrectionEnabled; }
        }

        public ITransmitterValue<bool> IsProcErrorDelayEnabled
        {
            get { return m_IsProcErrorDelayEnabled; }
        }

        public ITransmitterValue<bool> IsRememberTransducerDistanceEnabled
        {
            get { return m_IsRememberTransducerDistanceEnabled; }
        }

        public ITransmitterValue<bool> IsFullTextEditEnabled
        {
            get { return m_IsFullTextEditEnabled; }
        }

        /// <summary>
        /// The rules refer to the values created in Initialize, so they rely on construction having
        /// completed. This class's rules are registered before the base class's rules.
        /// </summary>
        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        private void Initialize()
        {
            m_IsProgramProtectionEnabled = new TransmitterValue<bool>(this,
                                                                      Localization.DeviceDisplayMeasureIsProgramProtectionEnabled,
                                                                      m_PhysicalMainModes.IsProgramProtectionEnabled);

            m_Password = new TransmitterValueString(this,
                                                    Localization.DeviceDisplayMeasureProgramProtectionCode,
                                                    m_PhysicalMainModes.ProgramProtectionCode);

            m_LanguageId = new TransmitterValue<EDisplayLanguage>(this,
                                                                  Localization.DeviceDisplayLanguage,
                                                                  m_EditShows.LanguageID);

            // Only the channel toggle interval uses ChannelDisplayToggleTransmitterValue; the
            // field's declared type still lets it be handled like the plain BTU toggle value
            // below.
            m_DisplayChannelToggleInterval =
                new ChannelDisplayToggleTransmitterValue(this,
                                                         Localization.DeviceDisplayChannelToggleInterval,
                                                         m_EditShows.DisplayChannelToggleInterval);

            m_BtuDisplayToggleInterval = new TransmitterValue<EDisplayToggleInterval>(this,
                                                                                      Localization.DeviceDisplayBtuToggleInterval,
                                                                                      m_EditShows.BTUDisplayToggleInterval);

            m_IsKeepDisplayValueMeasureEnabled = new TransmitterValue<bool>(this,
                                                                            Localization.DeviceDisplayIsKeepDisplayValueMeasureEnabled,
                                                                            m_EditShows.IsKeepDisplayValueMeasureEnabled);

            // Unlike its neighbours, this flag is read from the main-mode source and uses a name
            // key without the DeviceDisplay prefix.
            m_IsAutoLightOffEnabled = new TransmitterValue<bool>(this,
                                                                 Localization.MeasureIsAutoLightOffEnabled,
                                                                 m_PhysicalMainModes.IsAutoLightOffEnabled);

            m_IsCircumferenceEnabled = new TransmitterValue<bool>(this,
                                                                  Localization.DeviceDisplayIsCircumferenceEnabled,
                                                                  m_EditShows.IsCircumferenceEnabled);

            m_IsPipeCoatingEnabled = new TransmitterValue<bool>(this,
                                                                Localization.DeviceDisplayIsPipeCoatingEnabled,
                                                                m_EditShows.IsPipeCoatingEnabled);

            m_IsPipeLining2Enabled = new TransmitterValue<bool>(this,
                                                                Localization.DeviceDisplayIsPipeLining2Enabled,
                                                                m_EditShows.IsPipeLining2Enabled);

            m_IsCompareSoundspeedEnabled = new TransmitterValue<bool>(this,
                                                                      Localization.DeviceDisplayIsCompareSoundspeedEnabled,
                                                                      m_EditShows.IsCompareSoundspeedEnabled);

            m_IsNaturalGasUserEnabled = new TransmitterValue<bool>(this,
                                                                   Localization.DeviceDisplayIsNaturalGasUserEnabled,
                                                                   m_EditShows.IsNaturalGasUserEnabled);

            m_IsPt100Pt1000CorrectionEnabled = new TransmitterValue<bool>(this,
                                                                          Localization.DeviceDisplayIsPt100Pt1000CorrectionEnabled,
                                                                          m_EditShows.IsPt100Pt1000CorrectionEnabled);

            m_IsProcErrorDelayEnabled = new TransmitterValue<bool>(this,
                                                                   Localization.DeviceDisplayIsProcErrorDelayEnabled,
                                                                   m_EditShows.IsProcErrorDelayEnabled);

            m_IsRememberTransducerDistanceEnabled = new TransmitterValue<bool>(this,
                                                                               Localization.DeviceDisplayIsRememberTransducerDistanceEnabled,
                                                                               m_EditShows.IsRememberTransducerDistanceEnabled);

            m_IsFullTextEditEnabled = new TransmitterValue<bool>(this,
                                                                 Localization.DeviceDisplayIsFullTextEditEnabled,
                                                                 m_EditShows.IsFullTextEditEnabled);

            // All sixteen values are registered as children, in the same order as the fields are
            // declared.
            AddItem(m_IsProgramProtectionEnabled);
            AddItem(m_Password);
            AddItem(m_LanguageId);
            AddItem(m_DisplayChannelToggleInterval);
            AddItem(m_BtuDisplayToggleInterval);
            AddItem(m_IsKeepDisplayValueMeasureEnabled);
            AddItem(m_IsAutoLightOffEnabled);
            AddItem(m_IsCircumferenceEnabled);
            AddItem(m_IsPipeCoatingEnabled);
            AddItem(m_IsPipeLining2Enabled);
            AddItem(m_IsCompareSoundspeedEnabled);
            AddItem(m_IsNaturalGasUserEnabled);
            AddItem(m_IsPt100Pt1000CorrectionEnabled);
            AddItem(m_IsProcErrorDelayEnabled);
            AddItem(m_IsRememberTransducerDistanceEnabled);
            AddItem(m_IsFullTextEditEnabled);
        }

        /// <summary>
        /// Three rules all hinge on the protection flag being relevant and true. The first controls
        /// whether the code is relevant, and the other two attach tooltip errors to the code. The
        /// two error rules are independent, so one code can carry both errors.
        /// </summary>
        private void AddAllRules()
        {
             // The protection code is set relevant only while the protection flag is relevant and
             // true.
             Rule.IfRelevantAndTrue(IsProgramProtectionEnabled).SetRelevant(m_Password);

            // Length rule: with protection on and a non-empty code, any length other than 6 sets
            // the length error. Example: "12345" has length 5, so the error is set. An empty code
            // fails the second condition, so neither this rule nor the digits rule reports
            // anything.
            Rule.IfRelevantAndTrue(IsProgramProtectionEnabled)
                .And.IfRelevantAndFalse(m_Password, string.IsNullOrEmpty)
                .And.IfRelevantAndFalse(m_Password, pw => pw.Value.Length == 6)
                .SetError(() => UI.SetupViewToolTipErrorProtectionCodeLengthRule, m_Password);

            // Digits rule: with protection on and a non-empty code that ContainsOnlyNumbers
            // rejects, the numbers error is set. Example: "12a456" passes the length rule but
            // fails to parse, so only this error appears. "abc" gets both errors.
            Rule.IfRelevantAndTrue(IsProgramProtectionEnabled)
                .And.IfRelevantAndFalse(m_Password, string.IsNullOrEmpty)
                .And.IfRelevantAndFalse(m_Password, ContainsOnlyNumbers)
                .SetError(() => UI.SetupViewToolTipErrorProtectionCodeOnlyNumbersRule, m_Password);
        }

        /// <summary>
        /// Decided by int.TryParse with the default integer style, which also accepts a leading
        /// sign and surrounding white space. So "-12345" is six characters long, parses, and raises
        /// neither error. Every six-digit string fits in an int, so range never rejects a code of
        /// the required length.
        /// </summary>
        private bool ContainsOnlyNumbers(string str)
        {
            int num;
            return int.TryParse(str, out num);
        }
    }
}
