/*
 * Assembles the sub-tabs shown for one calculation channel, added in this order: a measure tab, a
 * calculation tab when the channel has a calculation, a remote actions tab and an alarms tab. The
 * primary measurement task type is read once from the measurement task and handed to both the
 * measure tab and the alarms tab. Name and Tag hold the same localized caption followed by the
 * channel id. UnsubscribeEvents only forwards to the sub-tabs in the collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Logic.Setup.MeasurementTask;
using LordeNo.Localization;


namespace LordeNo.UI.SetupView
{
    public class CalculationChannelTabViewModel : TabControlViewModelBase
    {
        public CalculationChannelTabViewModel(ILogicMeasurementTask measurementTask,
            ILogicCalculationChannel calculationChannel,
            IEnumerable<string> activePhysicalChannelNames,
            int realPhysicalChannelsCount, ILogicProcessInputs processInputs, ILogicAlarms alarms, ILogicDeviceDescription deviceDescription)
        {
            CalculationChannel = calculationChannel;
            Name = string.Format("{0} {1}", Localizator.GetText(ECategory.SetupView, "SetupViewTreeViewCalculationChannel"), calculationChannel.ChannelId) ;
            Tag = Name;
            var primaryMeasurementTaskType = measurementTask.PrimaryMeasurementTaskType.Value;
            CalculationChannelTabViewModels = new ObservableCollection<SetupViewModelBase>();
            var measure = new CalculationChannelMeasureTabViewModel(calculationChannel.Measure, measurementTask.MeasurementTaskDefinitions, calculationChannel.ChannelId, primaryMeasurementTaskType, deviceDescription);
            CalculationChannelTabViewModels.Add(measure);
            // A channel without a calculation gets no calculation tab, so the collection then
            // holds three entries instead of four.
            if (calculationChannel.Calculation != null)
            {
                var calcVm = new CalculationTabViewModel(calculationChannel.Calculation,
                    activePhysicalChannelNames, realPhysicalChannelsCount, false);
                 CalculationChannelTabViewModels.Add(calcVm);
            }
            var remoteActions = new RemoteActionsTabViewModel(calculationChannel.RemoteActions, processInputs, alarms);
            CalculationChannelTabViewModels.Add(remoteActions);

            // The measurement points are copied into a list before being handed to the alarms tab.
            var measurementPoints = new List<ILogicMeasurementPoint>();
            foreach (ILogicMeasurementPoint measurementPoint in measurementTask.MeasurementPoints)
            {
                measurementPoints.Add(measurementPoint);
            }
            var alarmsViewModel = new AlarmsTabViewModel(calculationChannel.Alarms, measurementPoints,
                primaryMeasurementTaskType, deviceDescription.HpiModule.Value, true);
            CalculationChannelTabViewModels.Add(alarmsViewModel);
        }

        private ObservableCollection<SetupViewModelBase> m_CalculationChannelTabViewModels;
        public ObservableCollection<SetupViewModelBase> CalculationChannelTabViewModels
        {
            get
            {
                return m_CalculationChannelTabViewModels;
            }
            private set
            {
                // Assigning the same collection instance again raises no property-changed
                // notification.
                if (value == m_CalculationChannelTabViewModels)
                {
                    return;
                }

                m_CalculationChannelTabViewModels = value;
                OnPropertyChanged(() => CalculationChannelTabViewModels);
            }
        }

        public string Name { get; private set; }
        public string Tag { get; private set; }

        public ILogicCalculationChannel CalculationChannel { get; private set; }

        public void UnsubscribeEvents()
        {
            // Each sub-tab releases its own child view models.
            foreach (SetupViewModelBase subViewModel in CalculationChannelTabViewModels)
            {
                subViewModel.UnsubscribeEvents();
            }
        }
    }
}
