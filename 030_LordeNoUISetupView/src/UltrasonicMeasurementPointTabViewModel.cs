/*
 * Extends the base measurement-point tab set for ultrasonic points. After the base tabs are built,
 * pipes and transducers is inserted at index 1, followed by alarms and the others. Performance and
 * field calibration are then appended, and a miscellaneous tab may be appended after them. A
 * calculation tab is inserted at index 5 last. With every tab present, the final order is:
 * measurement and fluid, pipes and transducers, input linkages, remote actions, alarms,
 * calculation, performance, field calibration, miscellaneous.
 */
#region

using System.Linq;
using LordeNo.Contracts.Logic;

#endregion

namespace LordeNo.UI.SetupView
{
    public class UltrasonicMeasurementPointTabViewModel : MeasurementPointTabViewModel
    {
        /// <summary>
        /// Holds the calculation tab so UnsubscribeEvents can reach it. It stays null when no
        /// calculation tab is created.
        /// </summary>
        private readonly CalculationTabViewModel m_CalculationTabViewModel;

        public UltrasonicMeasurementPointTabViewModel(ILogicSetup setup, ILogicMeasurementTask measurementTask,
            ILogicUltraSonicMeasurementPoint measurementPoint, ILogicDefinitions definitions,
            ILogicProcessInputs processInputs, ILogicDeviceDescription deviceDescription, bool isSetupReadOnly)
            : base(setup, measurementTask, measurementPoint, definitions, processInputs, deviceDescription)
        {
            // The setup-wide count of real physical channels is given to the calculation tab
            // together with the channels this point uses.
            var physChannelCountTotal = setup.RealPhysicalChannelsCount;
            var calculationChannel = measurementPoint.CalculationChannel;

            //1st TAB: MEASUREMENT AND FLUID TAB
            //from base class

            //2nd TAB: Pipes and Transducers
            var pipeAndTransducersTabViewModel = new PipeAndTransducersTabViewModel(setup, measurementTask,
                measurementPoint,
                measurementPoint.PipeAndTransducers,
                definitions, isSetupReadOnly);
            // Index 1 places this tab directly after the base measurement-and-fluid tab, which
            // pushes the other base tabs down by one.
            TabViewModels.Insert(1, pipeAndTransducersTabViewModel);

            //3th tab: INPUT LINKAGES TAB
            //from base class

            //4th TAB: Remote Actions
            //from base class

            //5th tab: Alarm
            //from base class

            //6th tab: PERFORMANCE
            var measure = setup.GlobalSettings.MeasureSettings.Measure;
            var performanceTabViewModel = new PerformanceTabViewModel(
                measurementPoint.FurtherSettings.Performance, measure);
            TabViewModels.Add(performanceTabViewModel);

            var fieldCalibrationTabViewModel = new FieldCalibrationTabViewModel
                (
                measurementPoint.FurtherSettings.FieldCalibration, isSetupReadOnly);
            TabViewModels.Add(fieldCalibrationTabViewModel);

            //MISCELLANEOUS TAB
            var miscellaneousSettings = measurementPoint.FurtherSettings.Miscellaneous;
            // When both config flags are set, the miscellaneous tab is shown and editable.
            // Otherwise it appears read-only, and only when its values differ from the defaults.
            // In every other case no tab is added.
            if (CurrentConfig.SetupView.ShowAdvancedSettings &&
                CurrentConfig.GlobalConfig.EnableExpertSettings)
            {
                miscellaneousSettings.SetMiscellaneousSettingsReadOnly(false);
                AddMiscSettings(miscellaneousSettings);
            }
            else if (miscellaneousSettings.AreMiscellaneousSettingsDifferentFromDefault)
            {
                miscellaneousSettings.SetMiscellaneousSettingsReadOnly(true);
                AddMiscSettings(miscellaneousSettings);
            }

            //6th tab: Calculation
            var enableLimitCorrection = false;
            if (measurementPoint.UsedPhysicalChannels.Count() >= 2)
                if (calculationChannel != null)
                    if (calculationChannel.Calculation != null)
                        enableLimitCorrection = true;

            if (enableLimitCorrection)
            {
                var calculation = calculationChannel.Calculation;
                if (calculation != null)
                {
                    var usedPhysChannels = measurementPoint.UsedPhysicalChannels.ToList();
                    var calculationTabViewModel =
                        new CalculationTabViewModel(calculation, usedPhysChannels,
                            physChannelCountTotal, true);
                    m_CalculationTabViewModel = calculationTabViewModel;
                    // At this point the list already holds at least seven tabs, so index 5 lands
                    // after alarms and before performance.
                    TabViewModels.Insert(5, calculationTabViewModel);
                }
            }

            // This is assigned after all inserts, so the choice reflects the final tab order.
            m_SubTabControl = TabViewModels.OfType<IViewModelWithTabControl>().FirstOrDefault();
        }

        private void AddMiscSettings(ILogicMiscellaneous miscSettings)
        {
            var miscellaneousTabViewModel = new MiscellaneousTabViewModel(miscSettings);
            TabViewModels.Add(miscellaneousTabViewModel);
        }

        /// <summary>
        /// The base pass runs over the whole tab list first. The stored calculation tab is then
        /// unsubscribed directly.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();

            if (m_CalculationTabViewModel != null)
            {
                m_CalculationTabViewModel.UnsubscribeEvents();
            }
        }
    }
}
