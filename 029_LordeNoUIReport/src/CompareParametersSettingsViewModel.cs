/*
 * Exposes five on/off switches that control which parameter differences the compare report lists.
 * Each switch is stored directly in the current compare report configuration rather than in a
 * field. Every set raises a property change and then CompareParametersChanged. The exception is
 * Clear, which resets all five to true with the event suppressed.
 */
using System;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class CompareParametersSettingsViewModel : SelectionViewModelBase
    {        
        public event EventHandler<RequireUpdateEventArgs> CompareParametersChanged;
        /// <summary>
        /// The setters have no equality check, so assigning the same value still notifies and
        /// raises the event.
        /// </summary>
        public bool ShowTasks
        {
            get
            {
                return CompareConfig.ShowMeasurementTaskDifferences;
            }
            set
            {
                CompareConfig.ShowMeasurementTaskDifferences = value;
                OnPropertyChanged(() => ShowTasks);

                Changed();
            }
        }
        public bool ShowInputs
        {
            get
            {
                return CompareConfig.ShowProcessInputDifferences;
            }
            set
            {
                CompareConfig.ShowProcessInputDifferences = value;
                OnPropertyChanged(() => ShowInputs);
                Changed();
            }
        }
        public bool ShowOutputs
        {
            get
            {
                return CompareConfig.ShowProcessOutputDifferences;
            }
            set
            {
                CompareConfig.ShowProcessOutputDifferences = value;
                OnPropertyChanged(() => ShowOutputs);
                Changed();
            }
        }
        public bool ShowLibraries
        {
            get
            {
                return CompareConfig.ShowLibrariesDifferences;
            }
            set
            {
                CompareConfig.ShowLibrariesDifferences = value;
                OnPropertyChanged(() => ShowLibraries);
                Changed();
            }
        }
        public bool ShowDeviceSettings
        {
            get
            {
                return CompareConfig.ShowDeviceSettingsDifferences;
            }
            set
            {
                CompareConfig.ShowDeviceSettingsDifferences = value;
                OnPropertyChanged(() => ShowDeviceSettings);
                Changed();
            }
        }

        /// <summary>
        /// Read afresh on each access, so the switches reflect whatever configuration is current.
        /// </summary>
        private static ICompareReportConfig CompareConfig
        {
            get
            {
                return CurrentConfig.ReportView.CompareReportConfig;
            }
        }

        public CompareParametersSettingsViewModel()
            :base("")
        {            
        }

        /// <summary>
        /// Initializing overwrites any stored switch values with true; it does not read them back.
        /// </summary>
        public void Initialize()
        {            
            Clear();
        }
        public void Clear()
        {
            // The flag mutes CompareParametersChanged during the five assignments; a property
            // change notification still fires for each one.
            m_SkipChanged = true;
            ShowTasks = true;
            ShowInputs = true;
            ShowOutputs = true;
            ShowLibraries = true;
            ShowDeviceSettings = true;
            m_SkipChanged = false;
        }

        private bool m_SkipChanged;
        /// <summary>
        /// Reports EReportUpdateCharts.None, so listeners learn the settings changed without any
        /// chart being named for redraw.
        /// </summary>
        private void Changed()
        {
            if (m_SkipChanged)
            {
                return;
            }
            // Nothing is raised when no handler is attached.
            if (CompareParametersChanged == null)
            {
                return;
            }

            CompareParametersChanged(
                this,
                new RequireUpdateEventArgs(EReportUpdateCharts.None, false));
        }
    }
}
