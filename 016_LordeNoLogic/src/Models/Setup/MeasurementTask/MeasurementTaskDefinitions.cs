/*
 * Holds a fixed table that says which primary results each primary measurement task type can
 * produce. The table is filled once in the constructor and never changed afterwards. It can be
 * read in both directions: from a task type to its results, or from a result back to every task
 * type that lists it.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Logic.Setup.MeasurementTask;

namespace LordeNo.Logic.Models.Setup.MeasurementTask
{
    internal class MeasurementTaskDefinitions : IMeasurementTaskDefinitions
    {
        readonly Dictionary<EPrimaryMeasurementTaskType, List<EPrimaryResultId>> m_Dictionary = new Dictionary<EPrimaryMeasurementTaskType, List<EPrimaryResultId>>();

        public MeasurementTaskDefinitions()
        {
            // Each task type is a key here and may be added only once. Adding a key a second time
            // makes Dictionary.Add throw, so the constructor would fail.
            m_Dictionary.Add(EPrimaryMeasurementTaskType.PreBuilt, new List<EPrimaryResultId> { EPrimaryResultId.Volume, EPrimaryResultId.NetWeight, EPrimaryResultId.Mass, EPrimaryResultId.Pressure, EPrimaryResultId.Temperature, EPrimaryResultId.Density, EPrimaryResultId.RelativeDensity });
            m_Dictionary.Add(EPrimaryMeasurementTaskType.OverflowMeasurement, new List<EPrimaryResultId> { EPrimaryResultId.NetWeight, EPrimaryResultId.Mass });
            m_Dictionary.Add(EPrimaryMeasurementTaskType.HpiMaster, new List<EPrimaryResultId> { EPrimaryResultId.Pressure });
            m_Dictionary.Add(EPrimaryMeasurementTaskType.HpiTrimSlave, new List<EPrimaryResultId> { EPrimaryResultId.Temperature });
            m_Dictionary.Add(EPrimaryMeasurementTaskType.MasterMeter, new List<EPrimaryResultId> { EPrimaryResultId.NetWeight, EPrimaryResultId.Pressure, EPrimaryResultId.Mass });
            m_Dictionary.Add(EPrimaryMeasurementTaskType.ControlMeter, new List<EPrimaryResultId> { EPrimaryResultId.NetWeight, EPrimaryResultId.Pressure, EPrimaryResultId.Mass });
            m_Dictionary.Add(EPrimaryMeasurementTaskType.BatchMeter, new List<EPrimaryResultId> { EPrimaryResultId.Density });
            m_Dictionary.Add(EPrimaryMeasurementTaskType.QuickMeasurement, new List<EPrimaryResultId> { EPrimaryResultId.RelativeDensity });
            m_Dictionary.Add(EPrimaryMeasurementTaskType.Sample, new List<EPrimaryResultId> { EPrimaryResultId.NetWeight, EPrimaryResultId.Pressure, EPrimaryResultId.Mass });
        }

        public IEnumerable<EPrimaryMeasurementTaskType> GetMeasurementTaskTypes(EPrimaryResultId primaryMeasurmentResult)
        {
            // This reverse lookup is lazy and scans the whole table each time it is enumerated.
            // For example, Temperature gives PreBuilt and HpiTrimSlave, and Density gives PreBuilt
            // and BatchMeter. A result that no type lists gives an empty sequence.
            return m_Dictionary.Where(kvp => kvp.Value.Contains(primaryMeasurmentResult)).Select(kvp => kvp.Key);
        }

        public IEnumerable<EPrimaryResultId> GetPrimaryResults(EPrimaryMeasurementTaskType measurementTaskType)
        {
            if (m_Dictionary.ContainsKey(measurementTaskType))
            {
                // The stored list itself is returned, not a copy.
                return m_Dictionary[measurementTaskType];
            }
            // A task type that is not in the table gives an empty sequence instead of an
            // exception.
            return Enumerable.Empty<EPrimaryResultId>();
        }
    }
}
