/*
 * Builds the totalizer tab's page list, which holds one settings view model created from the given
 * ILogicTotalizer. UnsubscribeEvents is forwarded to every page in that list.
 */
using System.Collections.ObjectModel;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class TotalizerTabViewModel : TabControlViewModelBase
    {
        #region Fields
        private ObservableCollection<SetupViewModelBase>
            m_TotalizerTabViewModelCollection;
        #endregion //Fields

        #region constructor

        public TotalizerTabViewModel(ILogicTotalizer totalizerSettings)
        {
            // Assigning through the property raises PropertyChanged during construction. The
            // following Add goes through the field, which refers to the same collection.
            TotalizerTabViewModelCollection =
                new ObservableCollection<SetupViewModelBase>();

            var flowViewModel = new TotalizerSettingsViewModel(totalizerSettings);

            m_TotalizerTabViewModelCollection.Add(flowViewModel);
        }
        #endregion //constructor

        #region Properties

        public ObservableCollection<SetupViewModelBase>
            TotalizerTabViewModelCollection
        {
            get { return m_TotalizerTabViewModelCollection; }

            private set
            {
                // Reassigning the same collection instance is ignored, so no redundant
                // notification is raised.
                if (value == m_TotalizerTabViewModelCollection)
                    return;

                m_TotalizerTabViewModelCollection = value;
                OnPropertyChanged(() => TotalizerTabViewModelCollection);
            }
        }

        #endregion //Properties

        #region public methods

        public void UnsubscribeEvents()
        {
            // Each page detaches its own subscriptions, in collection order.
            foreach (var viewModel in TotalizerTabViewModelCollection)
                viewModel.UnsubscribeEvents();
        }
        #endregion // public methods
    }
}
