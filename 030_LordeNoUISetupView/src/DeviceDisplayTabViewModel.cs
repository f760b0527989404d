/*
 * Builds the device display section's tabs from one display logic object. The constructor wraps
 * its display-and-edit settings and its global units, in that order, each in its own tab view
 * model, and collects them in an observable collection. UnsubscribeEvents passes the detach call
 * on to each tab.
 */
using System.Collections.ObjectModel;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class DeviceDisplayTabViewModel : TabControlViewModelBase
    {
        public DeviceDisplayTabViewModel(ILogicDeviceDisplay deviceDisplay)
        {
            // The collection is set through the private setter, so the field is non-null before
            // the tabs are added directly to it below.
            DisplayTabViewModels = new ObservableCollection<SetupViewModelBase>();

            var displayAndEdit = new DisplayAndEditTabViewModel(deviceDisplay.DisplayAndEdits);
            // The order of adding is the tab order: display-and-edit first, global units second.
            m_DisplayTabViewModels.Add(displayAndEdit);

            var globalUnits = new GlobalUnitsTabViewModel(deviceDisplay.GlobalUnits);
            m_DisplayTabViewModels.Add(globalUnits);
        }

        private ObservableCollection<SetupViewModelBase> m_DisplayTabViewModels;
        public ObservableCollection<SetupViewModelBase> DisplayTabViewModels
        {
            get { return m_DisplayTabViewModels; }
            private set
            {
                // Assigning the same instance again returns early and raises no change
                // notification.
                if (value == m_DisplayTabViewModels)
                {
                    return;
                }

                m_DisplayTabViewModels = value;
                OnPropertyChanged(() => DisplayTabViewModels);
            }
        }

        public void UnsubscribeEvents()
        {
            // Every tab derives from SetupViewModelBase, so each one runs its own override, which
            // also detaches its value wrappers.
            foreach (var tabViewModel in DisplayTabViewModels)
            {
                tabViewModel.UnsubscribeEvents();
            }
        }
    }
}
