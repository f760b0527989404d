/*
 * Groups a transmitter's process outputs into five typed child collections: binary,
 * multifunctional, current, frequency and voltage. All five share the physical outputs, the
 * measurement tasks and one HPI measurement flag taken from the parent setup. The constructor
 * builds the collections, registers them as child items, and copies every output into one flat
 * set. After that, the class only exposes these objects.
 */
namespace LordeNo.Logic
{
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;
    using System.Collections.Generic;

    public class ProcessOutputsCollection : TransmitterItemContainerBase, ILogicProcessOutputs, IEditState
    {
        private readonly ILogicBinaryOutputs m_BinaryOutputs;
        private readonly ILogicMultiFunctionalOutputs m_MultiFunctionalOutputs;
        private readonly ILogicCurrentOutputs m_CurrentOutputs;
        private readonly ILogicFrequencyOutputs m_FrequencyOutputs;
        private readonly ILogicVoltageOutputs m_VoltageOutputs;
        private readonly HashSet<ILogicProcessOutput> m_AllProcessOutputs;

        public ProcessOutputsCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, TransmitterUnitSelector unitSelector, MeasurementTasksCollection measurementTasks, IEnumerable<IProcessOutput> physicalOutputs, IMainModes mainModes)
            : base(container, nameLocalizationInfo, true)
        {
            // The container must be a LogicSetup. Otherwise logicContainer is null, and reading
            // IsHpiMeasure on the next line throws a NullReferenceException.
            LogicSetup logicContainer = container as LogicSetup;
            // This one flag object is handed to all five collections, so they all read the same
            // HPI measurement state.
            ITransmitterValue<bool> isHpiMeasure = logicContainer.IsHpiMeasure;
            this.m_AllProcessOutputs = new HashSet<ILogicProcessOutput>();

            // BinaryOutputs
            LocalizationInfo lui = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewBinaryOutputs);
            // Binary and multifunctional outputs receive the unit selector. Current, frequency and
            // voltage outputs receive the LogicSetup instead, and current outputs also receive the
            // main modes.
            this.m_BinaryOutputs = new BinaryOutputsCollection(this, lui, physicalOutputs, unitSelector, isHpiMeasure, measurementTasks);

            // MultiFunctionalOutputs
            lui = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewMultiFunctionalOutputs);
            this.m_MultiFunctionalOutputs = new MultifunctionalOutputsCollection(this, lui, physicalOutputs, unitSelector, isHpiMeasure, measurementTasks);


            // CurrentOutputs
            lui = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewCurrentOutputs);
            this.m_CurrentOutputs = new CurrentOutputsCollection(this, lui, physicalOutputs, mainModes, logicContainer, isHpiMeasure, measurementTasks);

            // FrequencyOutputs
            lui = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewFrequencyOutputs);
            this.m_FrequencyOutputs = new FrequencyOutputsCollection(this, lui, physicalOutputs, logicContainer, isHpiMeasure, measurementTasks);

            // VoltageOutputs
            lui = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewVoltageOutputs);
            this.m_VoltageOutputs = new VoltageOutputsCollection(this, lui, physicalOutputs, logicContainer, isHpiMeasure, measurementTasks);

            // Child items are registered in a different order from construction, with
            // multifunctional outputs added last.
            this.AddItem(this.m_BinaryOutputs);
            this.AddItem(this.m_CurrentOutputs);
            this.AddItem(this.m_FrequencyOutputs);
            this.AddItem(this.m_VoltageOutputs);
            this.AddItem(this.m_MultiFunctionalOutputs);

            #region Cache all ProcessOutputs in one collection

            // The cache is filled with multifunctional outputs second, unlike the item order
            // above. Since this is a HashSet, an output object held by two collections appears
            // only once.
            foreach (var ol in this.m_BinaryOutputs.BinaryOutputs)
                this.m_AllProcessOutputs.Add(ol);

            foreach (var mfo in this.m_MultiFunctionalOutputs.MultiFunctionalOutputs)
                this.m_AllProcessOutputs.Add(mfo);

            foreach (var ol in this.m_CurrentOutputs.CurrentOutputs)
                this.m_AllProcessOutputs.Add(ol);

            foreach (var ol in this.m_FrequencyOutputs.FrequencyOutputs)
                this.m_AllProcessOutputs.Add(ol);

            foreach (var ol in this.m_VoltageOutputs.VoltageOutputs)
                this.m_AllProcessOutputs.Add(ol);

            #endregion
        }

        /// <summary>
        /// Returns the set built in the constructor, not a copy, and its enumeration order is not
        /// defined.
        /// </summary>
        public IEnumerable<ILogicProcessOutput> AllProcessOutputs { get { return m_AllProcessOutputs; } }

        public ILogicBinaryOutputs BinaryOutputs
        {
            get
            {
                return this.m_BinaryOutputs;
            }
        }

        public ILogicMultiFunctionalOutputs MultiFunctionalOutputs
        {
            get
            {
                return this.m_MultiFunctionalOutputs;
            }
        }

        public ILogicCurrentOutputs CurrentOutputs
        {
            get
            {
                return this.m_CurrentOutputs;
            }
        }

        public ILogicFrequencyOutputs FrequencyOutputs
        {
            get
            {
                return this.m_FrequencyOutputs;
            }
        }

        public ILogicVoltageOutputs VoltageOutputs
        {
            get
            {
                return this.m_VoltageOutputs;
            }
        }
    }
}
