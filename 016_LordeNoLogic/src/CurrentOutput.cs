/*
 * Models a current output pin on top of the shared current/voltage/frequency output: it adds a
 * read-only output-type item and records whether the pin is a HART output. Its rules make the
 * output type follow IsActive. For a HART output whose fieldbus bus mode is AsFieldbus, they take
 * IsActive itself out of relevance, and all of this happens before the base rules are added.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class CurrentOutput : CurrentVoltageFrequencyOutput, ILogicCurrentOutput
    {
        private readonly TransmitterValue<ECurrentOutputType> m_OutputType;
        private readonly ILogicFieldbusSettings m_FieldbusSettings;

        public CurrentOutput(ITransmitterItemContainer container, IProcessOutput processOutput, LogicSetup logicSetup, ITransmitterValue<bool> isHpiMeasure, MeasurementTasksCollection measurementTasks)
            : base(container, processOutput, logicSetup, isHpiMeasure, measurementTasks)
        {
            // Read once at construction, so the HART rule in AddRules treats it as a constant.
            IsHartModuleOutput = processOutput.IsHARTOutput;
            Optional<ECurrentOutputType> outputType = processOutput.CurrentOutputType;
            m_FieldbusSettings = logicSetup.GlobalSettings.DeviceConnections.FieldbusSettings;

            // The getter reads the captured optional on every access and the setter discards
            // writes; the item starts irrelevant when the physical output's type is not relevant.
            m_OutputType = new TransmitterValue<ECurrentOutputType>(
                this,
                Localization.ProcessOutputCurrentOutputType,
                () => outputType.Property,
                e => { })
            {
                IsIrrelevant = !outputType.IsRelevant,
                IsReadOnly = true
            };

            AddItem(m_OutputType);
        }

        public bool IsHartModuleOutput { get; private set; }

        public ITransmitterValue<ECurrentOutputType> OutputType
        {
            get
            {
                return m_OutputType;
            }
        }

        public override void AddRules()
        {
            // Rule to set m_OutputType irrelevant / going through the intermediate base classes with proper IsRelevant gets broken
            Rule
                .IfRelevantAndTrue(IsActive)
                .SetRelevant(m_OutputType);

            // Rule to set IsActive irrelevant in case of Bus-Mode HART controlled
            Rule
                .IfConstantlyTrue(IsHartModuleOutput)
                    .And.IfRelevantAndEquals(m_FieldbusSettings.BusMode, EBusMode.AsFieldbus)
                .SetIrrelevant(IsActive);

            base.AddRules();
        }
    }
}
