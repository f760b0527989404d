/*
 * Builds the logic binary outputs from the physical process outputs and keeps only those of type
 * Binary. Every BinaryOutput created has this container as owner and shares the same unit
 * selector, HPI-measure flag and measurement task collection. Each one is appended to the list in
 * enumeration order and registered as a child item. Outputs of any other type are skipped.
 */
using System.Collections.Generic;
using Localization = LordeNo.Logic.Localization;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class BinaryOutputsCollection :
        TransmitterItemContainerBase,
        ILogicBinaryOutputs
    {
        private readonly List<ILogicBinaryOutput> m_BinaryOutputs;

        public BinaryOutputsCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
            IEnumerable<IProcessOutput> processOutputs, TransmitterUnitSelector unitSelector, 
            ITransmitterValue<bool> isHpiMeasure,
            MeasurementTasksCollection measurementTasks)
            : base(container, nameLocalizationInfo, true)
        {
            m_BinaryOutputs = new List<ILogicBinaryOutput>();

            foreach (IProcessOutput physicalProcessOutput in processOutputs)
            {
                if (EProcessOutputType.Binary == physicalProcessOutput.OutputType)
                {
                    var logicOutput = new BinaryOutput(this, physicalProcessOutput, unitSelector, isHpiMeasure, measurementTasks);
                    m_BinaryOutputs.Add(logicOutput);
                    AddItem(logicOutput);
                }
            }
        }

        /// <summary>
        /// Exposes the internal list instance itself, typed as IList.
        /// </summary>
        public IList<ILogicBinaryOutput> BinaryOutputs { get { return m_BinaryOutputs; } }
    }
}
