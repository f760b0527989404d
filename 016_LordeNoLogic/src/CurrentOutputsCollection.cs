/*
 * Builds the logic current-loop outputs from the physical process outputs and adds one flag that
 * covers the whole collection. The flag is seeded from the main modes'
 * IsCurrentLoopsAsActiveEnabled and registered before any output. Each CurrentLoop output becomes
 * a CurrentOutput that shares the logic setup, the HPI-measure flag and the measurement task
 * collection. Other output types are skipped.
 */
using System.Collections.Generic;
using Localization = LordeNo.Logic.Localization;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class CurrentOutputsCollection :
        TransmitterItemContainerBase,
        ILogicCurrentOutputs
    {
        private readonly List<ILogicCurrentOutput> m_CurrentOutputs;
        /// <summary>
        /// A single flag for all current-loop outputs, owned by this collection rather than by any
        /// one output.
        /// </summary>
        private readonly TransmitterValue<bool> m_IsCurrentLoopsAsActiveEnabled;

        public CurrentOutputsCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
            IEnumerable<IProcessOutput> processOutputs, IMainModes mainModes, LogicSetup logicSetup,
            ITransmitterValue<bool> isHpiMeasure,
            MeasurementTasksCollection measurementTasks)
            : base(container, nameLocalizationInfo, true)
        {
            m_CurrentOutputs = new List<ILogicCurrentOutput>();

            m_IsCurrentLoopsAsActiveEnabled = new TransmitterValue<bool>(this, Localization.MeasureIsCurrentLoopsAsActiveEnabled,
                mainModes.IsCurrentLoopsAsActiveEnabled);
            // Registered even when no physical output is a current loop.
            AddItem(m_IsCurrentLoopsAsActiveEnabled);

            foreach (IProcessOutput physicalProcessOutput in processOutputs)
            {
                if (EProcessOutputType.CurrentLoop == physicalProcessOutput.OutputType)
                {
                    // Unlike the binary outputs, current outputs take the logic setup instead of a
                    // unit selector.
                    var logicCurrentOutput = new CurrentOutput(this, physicalProcessOutput, logicSetup, isHpiMeasure, measurementTasks);
                    m_CurrentOutputs.Add(logicCurrentOutput);
                    AddItem(logicCurrentOutput);
                }
            }
        }

        public IList<ILogicCurrentOutput> CurrentOutputs { get { return m_CurrentOutputs; } }

        public ITransmitterValue<bool> IsCurrentLoopsAsActiveEnabled { get { return m_IsCurrentLoopsAsActiveEnabled; } }
    }
}
