/*
 * Top-level diagram view model for one transmitter's measurement task, composed of a
 * measurement-task section, a process inputs/outputs section and a results section. The
 * constructor collects the channel ids and input linkages that belong to the task and hands them
 * to the process section. It takes the fieldbus settings, device description and logger from the
 * global settings. The header text combines the task's primary and secondary type names with a
 * unit, shown only when all the task's measures share one. The designer constructor leaves the
 * task unset, so the name getters return placeholders when the designer is active.
 */
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Definitions;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class TransmitterDiagramViewModel : NotifyBase
    {
        private readonly string m_TransmitterName;
        private readonly ILogicMeasurementTask m_MeasurementTask;

        public TransmitterDiagramViewModel(string transmitterName, ILogicMeasurementTask measurementTask, ILogicGlobalSettings globalSettings, ILogicProcessInputs logicInputs, ILogicProcessOutputs outputs, IEditStateValueProvider valueProvider)
        {
            m_TransmitterName = transmitterName;
            m_MeasurementTask = measurementTask;
            
            MeasurementTask = new MeasurementTaskDiagramViewModel(measurementTask, logicInputs, valueProvider);
            ProcessInputsOutputs = new ProcessInputsOutputsDiagramViewModel(logicInputs, outputs, globalSettings.DeviceConnections.FieldbusSettings, globalSettings.DeviceDescription, valueProvider, GetChannelsForMeasurementTask(measurementTask), GetLinkagesForMeasurementTask(measurementTask));
            Results = new ResultsDiagramViewModel(globalSettings.LoggerSettings.Logger, valueProvider);
        }

        private static IEnumerable<string> GetChannelsForMeasurementTask(ILogicMeasurementTask measurementTask)
        {
            // Per measurement point, collects its physical channels and, if present, its
            // calculation channel. The task-level calculation channels are added after that.
            // Duplicates are kept.
            List<string> channelIds = new List<string>();
            foreach (ILogicMeasurementPoint mp in measurementTask.MeasurementPoints)
            {
                channelIds.AddRange(mp.UsedPhysicalChannels);
                if (mp.CalculationChannel != null)
                {
                    channelIds.Add(mp.CalculationChannel.ChannelId);
                }
            }
            channelIds.AddRange(measurementTask.CalculationChannels.Select(c=>c.ChannelId));
            return channelIds;
        }

        private static IEnumerable<ILogicInputLinkage> GetLinkagesForMeasurementTask(ILogicMeasurementTask measurementTask)
        {
            // Flattens every measurement point's linkage list into one sequence. SelectMany is
            // deferred, so the points are read when the consumer enumerates the result.
            return measurementTask.MeasurementPoints.SelectMany(m => m.InputLinkages.InputLinkages);
        }

        [Obsolete("For WPF Designer only")]
        public TransmitterDiagramViewModel()
        {
            MeasurementTask = new MeasurementTaskDiagramViewModel();
            ProcessInputsOutputs = new ProcessInputsOutputsDiagramViewModel();
            Results = new ResultsDiagramViewModel();
        }

        public string TransmitterName { get { return Designer.Active ? "Transmitter name" : m_TransmitterName; } }

        public string MeasurementTaskName 
        { 
            get 
            {
                if (Designer.Active)
                {
                    return "Measurement Task name";
                }
                // NotAvailable becomes an empty name rather than a localized text, so the
                // selection below can test for emptiness.
                string trivialName = m_MeasurementTask.PrimaryMeasurementTaskType.Value == EPrimaryMeasurementTaskType.NotAvailable ? string.Empty : Localizator.GetEnumText(m_MeasurementTask.PrimaryMeasurementTaskType.Value);
            
                string secondaryName = m_MeasurementTask.SecondaryMeasurementTaskType.Value == EPrimaryResultId.NotAvailable ? string.Empty : Localizator.GetEnumText(m_MeasurementTask.SecondaryMeasurementTaskType.Value);

                // If the primary name is empty or equals the secondary name, the secondary name is
                // used, or the task's localized name when the secondary is also empty. Otherwise
                // the result is the primary name alone, or "X (Y)" when a secondary name Y exists.
                string taskName = string.IsNullOrEmpty(trivialName) || trivialName.Equals(secondaryName) ?
                                    (string.IsNullOrEmpty(secondaryName) ? m_MeasurementTask.LocalizedName : secondaryName) :
                                    (string.IsNullOrEmpty(secondaryName) ? trivialName : string.Format("{0} ({1})", trivialName, secondaryName));

                string primaryMeasurementUnit = GetPrimaryMeasurementUnit();
                // A space always follows the task name, so without a unit the text ends in a
                // trailing space.
                return string.Format("{0} {1}", taskName, string.IsNullOrEmpty(primaryMeasurementUnit) ? string.Empty : primaryMeasurementUnit);
            }
        }

        private string GetPrimaryMeasurementUnit()
        {
            IEnumerable<ILogicChannelMeasure> channelMeasures = m_MeasurementTask.MeasurementPoints.Select(mp=>mp.MeasurementAndFluid.Measure);
            IEnumerable<ILogicChannelMeasure> virtualMeasures = m_MeasurementTask.CalculationChannels.Select(calc=>calc.Measure);
            // Union drops measures that are equal by default equality before each one is converted
            // to a unit text.
            string[] units = channelMeasures.Union(virtualMeasures).Select(meas =>
            {
                // Maps the measure's primary result to a logger column and then to a GPP id. It
                // then localizes the unit for the measure's current unit id.
                ELoggerCol loggerId = ColConversions.GetLoggerColFromPrimaryMeasureResult(meas.PrimaryMeasureResult.Value);
                GPP gppId = ColConversions.GetGPPIdFromLoggerCol(loggerId);
                return Localizator.GetGPPUnit(Units.GetGPPUnit(gppId, (int)meas.CurrentMeasureResultUnitId.Value));
            }).ToArray();
            // A unit is shown only when every measure yields the same text. For example, two
            // measures in the same unit give "[unit]", while no measures or mixed units give an
            // empty string.
            return units.Distinct().Count() != 1 ? string.Empty : string.Format("[{0}]", units.First());
        }

        public MeasurementTaskDiagramViewModel MeasurementTask { get; private set; }

        public ProcessInputsOutputsDiagramViewModel ProcessInputsOutputs { get; private set; }

        public ResultsDiagramViewModel Results { get; private set; }

        public void Unsubscribe()
        {
            // Forwards to all three sections in turn.
            MeasurementTask.Unsubscribe();
            ProcessInputsOutputs.Unsubscribe();
            Results.Unsubscribe();
        }
    }
}
