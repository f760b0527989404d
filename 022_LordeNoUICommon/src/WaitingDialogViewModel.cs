/*
 * Minimal view model for a waiting dialog, identified by DialogType WaitingDialog with the fixed
 * display name "waiting".
 */
namespace LordeNo.UI.Common
{
    public class WaitingDialogViewModel : DialogViewModelBase
    {
        public override DialogTypes DialogType
        {
            get { return DialogTypes.WaitingDialog; }
        }

        public override string DisplayName
        {
            get { return "waiting"; }
        }
    }
}
