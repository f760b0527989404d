using System;

namespace LordeNo.UI.Common
{
    public partial class DeviceDataViewModel
    {
        /// <summary>
        /// Setup edits not yet applied are applied by the returned action, which the caller runs
        /// right before it saves, writes or sends the setup; without such edits the action does
        /// nothing. The edits can always be handled, so the result is true.
        /// </summary>
        public bool HandleSetupChanges(out Action actionToBePerformedBeforeSaving)
        {
            var setup = DeviceData.CurrentSetup != null ? DeviceData.CurrentSetup.LogicSetup : null;
            if (setup != null && setup.IsChanged)
            {
                actionToBePerformedBeforeSaving = setup.Apply;
            }
            else
            {
                actionToBePerformedBeforeSaving = () => { };
            }
            return true;
        }
    }
}
