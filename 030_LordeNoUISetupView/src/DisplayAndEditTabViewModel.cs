/*
 * Exposes the device's display and edit settings as one setup tab. The constructor passes the
 * display/edits logic to the base and wraps each setting in a bool, string or enum value view
 * model. The parameterless constructor builds an instance with a null logic object and no
 * wrappers. Three header properties give section titles: a fixed English literal in the designer,
 * otherwise localized text. UnsubscribeEvents detaches every wrapper before the base's own
 * cleanup.
 */
using System.ComponentModel;
using System.Windows;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class DisplayAndEditTabViewModel : SetupViewModelBase
    {
        /// <summary>
        /// The same logic object goes to the base, which holds it alongside the wrappers built from
        /// its members.
        /// </summary>
        public DisplayAndEditTabViewModel(ILogicDisplayAndEdits displayAndEdits)
            : base(displayAndEdits)
        {
            // The protection code is wrapped as a string, while the protection switch itself is a
            // separate bool.
            IsProgramProtectionEnabled = new TransmitterValueBoolViewModel(displayAndEdits.IsProgramProtectionEnabled);
            ProgramProtectionCode = new TransmitterValueStringViewModel(displayAndEdits.ProgramProtectionCode);
            IsAutoLightOffEnabled = new TransmitterValueBoolViewModel(displayAndEdits.IsAutoLightOffEnabled);

            // Language and both toggle intervals are enum wrappers. The channel and BTU intervals
            // share the EDisplayToggleInterval type.
            DisplayLanguage = new TransmitterValueEnumViewModel<EDisplayLanguage>(displayAndEdits.LanguageId);
            DisplayChannelToggleInterval = new TransmitterValueEnumViewModel<EDisplayToggleInterval>(displayAndEdits.DisplayChannelToggleInterval);
            DisplayBtuToggleInterval = new TransmitterValueEnumViewModel<EDisplayToggleInterval>(displayAndEdits.BtuDisplayToggleInterval);

            IsKeepDisplayValueMeasureEnabled = new TransmitterValueBoolViewModel(displayAndEdits.IsKeepDisplayValueMeasureEnabled);
            // Some exposed names differ from their source: IsPipeCircumferencesEnabled reads
            // IsCircumferenceEnabled, and IsUserNaturalGasAvailableEnabled reads
            // IsNaturalGasUserEnabled.
            IsPipeCircumferencesEnabled = new TransmitterValueBoolViewModel(displayAndEdits.IsCircumferenceEnabled);
            IsPipeCoatingEnabled = new TransmitterValueBoolViewModel(displayAndEdits.IsPipeCoatingEnabled);
            IsPipeLining2Enabled = new TransmitterValueBoolViewModel(displayAndEdits.IsPipeLining2Enabled);
            IsCompareSoundspeedEnabled = new TransmitterValueBoolViewModel(displayAndEdits.IsCompareSoundspeedEnabled);
            IsUserNaturalGasAvailableEnabled = new TransmitterValueBoolViewModel(displayAndEdits.IsNaturalGasUserEnabled);
            IsPt100Pt1000CorrectionEnabled = new TransmitterValueBoolViewModel(displayAndEdits.IsPt100Pt1000CorrectionEnabled);
            IsProcErrorDelayEnabled = new TransmitterValueBoolViewModel(displayAndEdits.IsProcErrorDelayEnabled);
            IsRememberTransducerDistanceEnabled = new TransmitterValueBoolViewModel(displayAndEdits.IsRememberTransducerDistanceEnabled);
            IsFullTextEditEnabled = new TransmitterValueBoolViewModel(displayAndEdits.IsFullTextEditEnabled);
        }

#pragma warning disable 1591
        /// <summary>
        /// Passes null to the base and creates no wrappers, so every wrapper property stays null on
        /// such an instance.
        /// </summary>
        public DisplayAndEditTabViewModel()
            : base(null)
        {
        }
#pragma warning restore 1591

        public TransmitterValueBoolViewModel IsProgramProtectionEnabled { get; private set; }
        public TransmitterValueStringViewModel ProgramProtectionCode { get; private set; }

        public TransmitterValueBoolViewModel IsAutoLightOffEnabled { get; private set; }

        public TransmitterValueEnumViewModel<EDisplayLanguage> DisplayLanguage { get; private set; }
        public TransmitterValueEnumViewModel<EDisplayToggleInterval> DisplayChannelToggleInterval { get; private set; }
        public TransmitterValueEnumViewModel<EDisplayToggleInterval> DisplayBtuToggleInterval { get; private set; }

        public TransmitterValueBoolViewModel IsKeepDisplayValueMeasureEnabled { get; private set; }

        public TransmitterValueBoolViewModel IsPipeCircumferencesEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsPipeCoatingEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsPipeLining2Enabled { get; private set; }

        public TransmitterValueBoolViewModel IsCompareSoundspeedEnabled { get; private set; }

        public TransmitterValueBoolViewModel IsUserNaturalGasAvailableEnabled { get; private set; }

        public TransmitterValueBoolViewModel IsPt100Pt1000CorrectionEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsProcErrorDelayEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsRememberTransducerDistanceEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsFullTextEditEnabled { get; private set; }

        /// <summary>
        /// Title of the program protection section.
        /// </summary>
        public string ProtectionHeader
        {
            get
            {
                // Design mode is checked through a new DependencyObject on each read. In the
                // designer the fixed "Protection" literal is returned instead of calling
                // Localizator.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return "Protection";
                }

                // Outside the designer the text is looked up by key in the Setup category on every
                // read, with nothing cached.
                return Localizator.GetText(ECategory.Setup, "SetupViewDeviceSettingsProgramProtectionHeader");
            }
        }

        /// <summary>
        /// Title of the display section. It follows the same designer-or-localized pattern as
        /// ProtectionHeader.
        /// </summary>
        public string DisplayHeader
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return "Display";
                }

                return Localizator.GetText(ECategory.Setup, "SetupViewDeviceSettingsDisplayHeader");
            }
        }

        /// <summary>
        /// Title of the edits section. It follows the same designer-or-localized pattern with its
        /// own key.
        /// </summary>
        public string EditsHeader
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return "Edits";
                }

                return Localizator.GetText(ECategory.Setup, "SetupViewDeviceSettingsEditsHeader");
            }
        }

        /// <summary>
        /// Detaches each wrapper in constructor order, then lets the base clean up. It relies on
        /// the wrappers being non-null, which only the logic-taking constructor ensures.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            IsProgramProtectionEnabled.UnsubscribeEvents();
            ProgramProtectionCode.UnsubscribeEvents();
            IsAutoLightOffEnabled.UnsubscribeEvents();

            DisplayLanguage.UnsubscribeEvents();
            DisplayChannelToggleInterval.UnsubscribeEvents();
            DisplayBtuToggleInterval.UnsubscribeEvents();

            IsKeepDisplayValueMeasureEnabled.UnsubscribeEvents();

            IsPipeCircumferencesEnabled.UnsubscribeEvents();
            IsPipeCoatingEnabled.UnsubscribeEvents();
            IsPipeLining2Enabled.UnsubscribeEvents();

            IsCompareSoundspeedEnabled.UnsubscribeEvents();

            IsUserNaturalGasAvailableEnabled.UnsubscribeEvents();

            IsPt100Pt1000CorrectionEnabled.UnsubscribeEvents();
            IsProcErrorDelayEnabled.UnsubscribeEvents();
            IsRememberTransducerDistanceEnabled.UnsubscribeEvents();
            IsFullTextEditEnabled.UnsubscribeEvents();

            base.UnsubscribeEvents();
        }
    }
}
