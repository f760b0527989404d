/*
 * Builds the display text for one setup entry. The constructor stores the given setup information
 * and fills the name, channel count and description once from it, so later changes to that
 * information are not reflected.
 */
using System;
using LordeNo.Contracts.DataSource;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    #region StandardSetupFileViewModel

    public class StandardSetupFileViewModel : ViewModelBase
    {
        public StandardSetupFileViewModel(ISetupInformation setupInformation)
            : base("")
        {
            SetupInformation = setupInformation;
            // SetupInformation must be assigned before this call, because Initialize reads every
            // display value from it.
            Initialize();
        }

        public String Name { get; private set; }

        public String NumberOfChannels { get; private set; }

        public String Description { get; private set; }

        public ISetupInformation SetupInformation { get; private set; }

        private void Initialize()
        {
            var pmrRID = Definitions.ColConversions.GetRIDFromPrimaryMeasureResult(SetupInformation.PrimaryMeasResult);
            var pmrText = Localization.Localizator.GetDescriptionFromRID(pmrRID);
            Name = String.Format("{0} {1}", SetupInformation.DeviceType, pmrText);

            NumberOfChannels = SetupInformation.NumberOfChannels.ToString();

            // The enum member's name, not its numeric value, serves as the localization key for
            // the description.
            var key = Enum.GetName(typeof (EExampleSetupInfo), SetupInformation.Info);
            Description = Localization.Localizator.GetText(Localization.ECategory.Common, key);
        }
    }

    #endregion
}
