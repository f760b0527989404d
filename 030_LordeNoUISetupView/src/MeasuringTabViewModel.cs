/*
 * Builds the list of measuring sub-tabs, with the measure tab always first. A miscellaneous tab is
 * appended as editable when the setup view shows advanced settings and expert settings are
 * enabled. Otherwise it is appended as read-only, and only if the miscellaneous settings differ
 * from their defaults. With expert access off and default settings, the list holds the measure tab
 * alone.
 */
using System.Collections.ObjectModel;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class MeasuringTabViewModel : TabControlViewModelBase
    {
        private ObservableCollection<SetupViewModelBase> m_MeasuringTabViewModels;

        public MeasuringTabViewModel(ILogicMeasureSettings measureSettings)
        {
            // Set through the property so the field is assigned before Add is called on it below.
            MeasuringTabViewModels = new ObservableCollection<SetupViewModelBase>();
            MeasuringMeasureTabViewModel viewModel = new MeasuringMeasureTabViewModel(measureSettings.Measure);
            m_MeasuringTabViewModels.Add(viewModel);
            if (ViewModelBase.CurrentConfig.SetupView.ShowAdvancedSettings && ViewModelBase.CurrentConfig.GlobalConfig.EnableExpertSettings)
            {
                AddMiscSettings(measureSettings.Miscellaneous);
                measureSettings.Miscellaneous.SetMiscellaneousSettingsReadOnly(false);
            }
            else
            {
                if (measureSettings.Miscellaneous.AreMiscellaneousSettingsDifferentFromDefault)
                {
                    measureSettings.Miscellaneous.SetMiscellaneousSettingsReadOnly(true);
                    AddMiscSettings(measureSettings.Miscellaneous);
                }
            }
        }

        public ObservableCollection<SetupViewModelBase> MeasuringTabViewModels
        {
            get { return m_MeasuringTabViewModels; }
            private set
            {
                if (value == m_MeasuringTabViewModels)
                {
                    return;
                }
                m_MeasuringTabViewModels = value;
                OnPropertyChanged(() => MeasuringTabViewModels);
            }
        }

        /// <summary>
        /// Forwards to every sub-tab in the list, including the miscellaneous tab when one was
        /// added.
        /// </summary>
        public void UnsubscribeEvents()
        {
            foreach (SetupViewModelBase viewModel in MeasuringTabViewModels)
            {
                viewModel.UnsubscribeEvents();
            }
        }

        private void AddMiscSettings(ILogicMeasuringMiscellaneous miscSettings)
        {
            MiscellaneousSettingsViewModel viewModel = new MiscellaneousSettingsViewModel(miscSettings);
            m_MeasuringTabViewModels.Add(viewModel);
        }
    }
}
