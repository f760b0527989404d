/*
 * Base view model for a measurement point's tab set. It builds four tabs in a fixed order:
 * measurement and fluid, input linkages, remote actions, then alarms. Subclasses insert or append
 * tabs at known indexes after this constructor runs. Alarms and remote actions come from the
 * calculation channel when one exists, and from the measurement point otherwise. UnsubscribeEvents
 * passes the call on to every tab in the list.
 */
#region

using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Logic;

#endregion

namespace LordeNo.UI.SetupView
{
    public class MeasurementPointTabViewModel : TabControlViewModelBase
    {
        /// <summary>
        /// This field is protected so that subclass constructors can insert and append tabs after
        /// the base tabs exist. The tab property's setter assigns it.
        /// </summary>
        protected ObservableCollection<SetupViewModelBase> TabViewModels;
        private readonly ILogicMeasurementPoint m_MeasurementPoint;

        /// <summary>
        /// The constructor is protected, so only subclasses create instances.
        /// </summary>
        protected MeasurementPointTabViewModel(ILogicSetup setup, ILogicMeasurementTask measurementTask,
            ILogicMeasurementPoint measurementPoint, ILogicDefinitions definitions, ILogicProcessInputs processInputs,
            ILogicDeviceDescription deviceDescription)
        {
            m_MeasurementPoint = measurementPoint;

            Name = string.Format("{0} : {1}", Localization.UI.UI.SetupViewTreeViewMeasurementPoint, measurementPoint.Name);
            // Channel ids are joined with no separator. Channels 1 and 2 give "12", so Tag becomes
            // "SetupViewTreeViewMeasurementPoint 12".
            var phyChannels = m_MeasurementPoint.UsedPhysicalChannels.Aggregate(string.Empty,
                (current, channelId) => current + channelId);
            Tag = string.Format("{0} {1}", "SetupViewTreeViewMeasurementPoint", phyChannels);

            // This line must run before any Add below, because it is the only place the tab list
            // is created.
            MeasurementPointTabViewModels = new ObservableCollection<SetupViewModelBase>();

            var calculationChannel = m_MeasurementPoint.CalculationChannel;
            var logicAlarms = calculationChannel == null
                ? measurementPoint.Alarms
                : calculationChannel.Alarms;
            var logicRemoteActions = calculationChannel == null
                ? measurementPoint.RemoteActions
                : calculationChannel.RemoteActions;
            var primaryMeasurementTaskType = measurementTask.PrimaryMeasurementTaskType;

            //1st TAB: MEASUREMENT AND FLUID TAB
            var measurementTabViewModel = new MeasurementAndFluidTabViewModel(
                measurementPoint.MeasurementAndFluid,
                measurementTask.MeasurementTaskDefinitions,
                measurementPoint.Name, definitions, deviceDescription,
                primaryMeasurementTaskType);
            TabViewModels.Add(measurementTabViewModel);

            //2nd TAB: INPUT LINKAGES TAB
            var inputLinkages = measurementPoint.InputLinkages;
            var primaryResultId = m_MeasurementPoint.MeasurementAndFluid.Measure.PrimaryMeasureResult;
            var transducerLocation = m_MeasurementPoint.MeasurementAndFluid.TransducerLocation;

            var inputLinkageTabViewModel = new InputLinkagesTabViewModel(inputLinkages, processInputs,
                setup.GlobalSettings.DeviceConnections, primaryResultId, transducerLocation);

            TabViewModels.Add(inputLinkageTabViewModel);

            //3rd TAB: Remote Actions
            var remoteActionsTabViewModel = new RemoteActionsTabViewModel(logicRemoteActions, processInputs,
                logicAlarms);
            TabViewModels.Add(remoteActionsTabViewModel);

            //4th tab: Alarms
            var hpiMode = deviceDescription.HpiModule.Value;
            var measurementPoints = new[] {measurementPoint};
            var enableLimitCorrection = false;
            // Limit correction is enabled only when the point uses at least two physical channels
            // and has a calculation channel that holds a Calculation.
            if (m_MeasurementPoint.UsedPhysicalChannels.Count() >= 2)
                if (calculationChannel != null)
                    if (calculationChannel.Calculation != null)
                        enableLimitCorrection = true;

            var alarmsTabViewModel = new AlarmsTabViewModel(logicAlarms, measurementPoints,
                measurementTask.PrimaryMeasurementTaskType.Value, hpiMode, enableLimitCorrection);
            TabViewModels.Add(alarmsTabViewModel);
        }

        public string Name { get; private set; }
        public string Tag { get; private set; }

        public ILogicMeasurementPoint MeasurementPoint
        {
            get { return m_MeasurementPoint; }
        }

        public ObservableCollection<SetupViewModelBase> MeasurementPointTabViewModels
        {
            get { return TabViewModels; }
            private set
            {
                // If the same instance is assigned again, the setter returns early and raises no
                // redundant change notification.
                if (value == TabViewModels) return;
                TabViewModels = value;
                OnPropertyChanged(() => MeasurementPointTabViewModels);
            }
        }

        /// <summary>
        /// Derived classes override this to release objects that they track outside the tab loop.
        /// </summary>
        public virtual void UnsubscribeEvents()
        {
            foreach (var viewmodel in TabViewModels)
            {
                viewmodel.UnsubscribeEvents();
            }
        }
    }
}
