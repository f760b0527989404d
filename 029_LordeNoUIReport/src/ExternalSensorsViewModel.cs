using System;
using System.Linq;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    /// <summary>
    /// View model for filling external sensor infos
    /// </summary>
    public class ExternalSensorsViewModel : SelectionViewModelBase
    {
        #region constructor
        public ExternalSensorsViewModel()
            : base("")
        {
        }
        #endregion

        #region public properties

        /// <summary>
        /// checks if external sensors channels are available
        /// </summary>
        public bool ExternalSensorsAvailable
        {
            get
            {
                // Non-short-circuit OR, so both properties are always evaluated; either one being
                // true is enough.
                return ExternalTemperaturSensorsAvailable | ExternalPressureSensorsAvailable;
            }
        }

        /// <summary>
        /// True when any physical channel's measurement point has an enabled
        /// PTF_ (fluid) or PTX_ (auxiliary) temperature input linkage. False with
        /// no active data set or no channels.
        /// </summary>
        public bool ExternalTemperaturSensorsAvailable
        {
            get
            {
                if (!HasActiveDataSet)
                    return false;

                if (!ActiveDataSet.Channels.Any())
                    return false;

                foreach (var chVM in ActiveDataSet.Channels)
                {
                    // Only physical channels are checked; other channel types never count, even if
                    // they carry linkages.
                    if (chVM.ChannelType == EChannelType.Physical)
                    {
                        var mp = chVM.MeasurementPoint; // if should be, it's an physical channel
                        if (mp != null)
                        {
                            ILogicInputLinkage li = mp.InputLinkages.InputLinkages.FirstOrDefault(
                                li1 => li1.Type == EInputLinkageType.PTF_);
                            // Only the first linkage of each type is checked, so a disabled first
                            // entry hides a later enabled one of the same type.
                            if (li != null && li.IsEnabled.Value)
                                return true;

                            li = mp.InputLinkages.InputLinkages.FirstOrDefault(
                                li1 => li1.Type == EInputLinkageType.PTX_);
                            if (li != null && li.IsEnabled.Value)
                                return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Same rule as the temperature check, using the PPF_ and
        /// PPX_ pressure linkage types.
        /// </summary>
        public bool ExternalPressureSensorsAvailable
        {
            get
            {
                if (!HasActiveDataSet)
                    return false;

                if (!ActiveDataSet.Channels.Any())
                    return false;

                foreach (var chVM in ActiveDataSet.Channels)
                {
                    if (chVM.ChannelType == EChannelType.Physical)
                    {
                        var mp = chVM.MeasurementPoint; // if should be, it's an physical channel
                        if (mp != null)
                        {
                            ILogicInputLinkage li = mp.InputLinkages.InputLinkages.FirstOrDefault(
                                li1 => li1.Type == EInputLinkageType.PPF_);

                            if (li != null && li.IsEnabled.Value)
                                return true;

                            li = mp.InputLinkages.InputLinkages.FirstOrDefault(
                                li1 => li1.Type == EInputLinkageType.PPX_);

                            if (li != null && li.IsEnabled.Value)
                                return true;
                        }
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// sets/gets the description for the external temperature sensor of the current report
        /// </summary>
        public string ExternalSensorsTemperature
        {
            get
            {
                return CurrentConfig.ReportView.TemperatureSensor;
            }
            set
            {
                // Written straight into the configuration, so the text lasts beyond this view
                // model; Changed asks the report to update without redrawing any charts.
                CurrentConfig.ReportView.TemperatureSensor = value;
                OnPropertyChanged(() => ExternalSensorsTemperature);
                Changed();
            }
        }

        /// <summary>
        /// sets/gets the description for the external pressure sensor of the current report
        /// </summary>
        public string ExternalSensorsPressure
        {
            get
            {
                return CurrentConfig.ReportView.PressureSensor;
            }
            set
            {
                CurrentConfig.ReportView.PressureSensor = value;
                OnPropertyChanged(() => ExternalSensorsPressure);
                Changed();
            }
        }

        public string ReportParamsSensors
        {
            get
            {
                return Localizator.GetText(ECategory.ReportView, "ReportParametersExternalSensors");
            }
        }

        public string ReportParamsSensorsPressure
        {
            get
            {
                return Localizator.GetText(ECategory.ReportView, "ReportParametersExternalSensorsPressureSensor");
            }
        }
        public string ReportParamsSensorsTemperatur
        {
            get
            {
                return Localizator.GetText(ECategory.ReportView, "ReportParametersExternalSensorsTemperatureSensor");
            }
        }
        #endregion

        #region events and handlers
        /// <summary>
        /// Raised after each edit of either sensor description, with EReportUpdateCharts.None.
        /// </summary>
        public event EventHandler<RequireUpdateEventArgs> ExternalSensorsChanged;
        #endregion


        #region methods (public)


        /// <summary>
        /// Goes through the setters, so the event fires once per field, twice in all.
        /// </summary>
        public void Clear()
        {
            ExternalSensorsTemperature = string.Empty;
            ExternalSensorsPressure = string.Empty;
        }
        #endregion

        #region methods (private)
        private void Changed()
        {
            if (ExternalSensorsChanged == null)
                return;
            ExternalSensorsChanged(this, new RequireUpdateEventArgs(EReportUpdateCharts.None, true));
        }
        #endregion
    }
}
