/*
 * Wraps a SignalSnapViewModel for display, offering a localized channel label, one flag for each
 * channel A to D, and a command that hands this wrapper to the inherited ShowSnap.
 */
using System.Windows.Input;
using LordeNo.Localization;

namespace LordeNo.UI.Common
{
    public class SignalSnapLinkViewModel : ViewModelBase
    {
        #region Constructor

        public SignalSnapLinkViewModel(SignalSnapViewModel signalSnapViewModel) : base(string.Empty)
        {
            SignalSnapViewModel = signalSnapViewModel;

            ShowSignalSnapCommand = new RelayCommand(OnShowSignalSnap, Logic.ApplicationReportManager);
        }

        #endregion

        #region PublicMembers

        public SignalSnapViewModel SignalSnapViewModel { get; private set; }

        public string FullChannel
        {
            // Read live from the wrapped model on each access; no change notification is raised
            // here if its Channel changes.
            get { return string.Format(@"{0} {1}", Localizator.GetText(ECategory.UI, "CommonChannel"), SignalSnapViewModel.Channel); }
        }

        /// <summary>
        /// Exact, case-sensitive comparisons, so a lower-case "a" counts as unknown.
        /// </summary>
        public bool IsChannelA { get { return SignalSnapViewModel.Channel == "A"; } }

        public bool IsChannelB { get { return SignalSnapViewModel.Channel == "B"; } }

        public bool IsChannelC { get { return SignalSnapViewModel.Channel == "C"; } }

        public bool IsChannelD { get { return SignalSnapViewModel.Channel == "D"; } }

        /// <summary>
        /// True for any other channel value, including null or an empty string.
        /// </summary>
        public bool IsChannelUnknown { get { return !IsChannelA && !IsChannelB && !IsChannelC && !IsChannelD; } }

        #endregion

        #region Commands

        public ICommand ShowSignalSnapCommand { get; private set; }

        private void OnShowSignalSnap()
        {
            ShowSnap(this);
        }

        #endregion
    }
}
