/*
 * Builds the container of multifunctional outputs. From the given process outputs it keeps only
 * the binary-combi ones and wraps each in a MultifunctionalOutput with the shared unit selector,
 * HPI flag and measurement tasks. Each wrapped output is registered both in a typed list and as a
 * child item.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup.Pins;

namespace LordeNo.Logic
{
    public class MultifunctionalOutputsCollection : TransmitterItemContainerBase, ILogicMultiFunctionalOutputs
    {
        private readonly List<ILogicMultiFunctionalOutput> m_MultiFunctionalOutputs;

        public MultifunctionalOutputsCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<IProcessOutput> processOutputs, TransmitterUnitSelector unitSelector, ITransmitterValue<bool> isHpiMeasure, MeasurementTasksCollection measurementTasks)
            : base(container, nameLocalizationInfo, true)
        {
            m_MultiFunctionalOutputs = new List<ILogicMultiFunctionalOutput>();

            foreach (var processOutput in processOutputs)
            {
                // Outputs of any other type are skipped, so input with no binary-combi output
                // gives an empty collection.
                if (EProcessOutputType.BinaryCombi != processOutput.OutputType)
                {
                    continue;
                }

                var output = new MultifunctionalOutput(this, processOutput, unitSelector, isHpiMeasure, measurementTasks);
                m_MultiFunctionalOutputs.Add(output);
                // The list keeps the order of the input sequence.
                AddItem(output);
            }
        }

        public IList<ILogicMultiFunctionalOutput> MultiFunctionalOutputs
        {
            get
            {
                return m_MultiFunctionalOutputs;
            }
        }
    }
}
