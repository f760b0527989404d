/*
 * Models a binary-combi output pin on top of the binary output base and adds its relevance rules
 * before the base ones. For an active output with an impulse source, the combi mode decides which
 * scaling items apply, and the idle state depends on the source's status-take setting.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup.Common;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Models.Setup.Pins
{
    internal class MultifunctionalOutput : BinaryOutputBase, ILogicMultiFunctionalOutput
    {
        private readonly IProcessOutput m_PhysicalProcessOutput;
        public MultifunctionalOutput(
            ITransmitterItemContainer container,
            IProcessOutput physicalProcessOutput,
            TransmitterUnitSelector unitSelector,
            ITransmitterValue<bool> isHpiMeasure,
            MeasurementTasksCollection measurementTasks)
            : base(container, physicalProcessOutput, unitSelector, isHpiMeasure, measurementTasks, false)
        {
            m_PhysicalProcessOutput = physicalProcessOutput;
        }

        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        private void AddAllRules()
        {
            Rule
                .IfRelevantAndTrue(IsActive)
                .And.IfRelevantAndEquals(Source.SourceCategory, ESourceCategory.SourceImpulse)
                .SetRelevant(Scaling.CombiMode)
                ;

            // The Frequency and Impulse combi modes expose pulse value and width;
            // ImpulseAsFrequency instead exposes pulses per unit, in the next rule.
            Rule
                .IfRelevantAndTrue(IsActive)
                .And.IfRelevantAndEquals(Source.SourceCategory, ESourceCategory.SourceImpulse)
                .And.IfRelevantAndEqualsAny(Scaling.CombiMode, new KombiMode[] { KombiMode.Frequency, KombiMode.Impulse })
                .SetRelevant(ImpulseScaling.PulseValue, ImpulseScaling.PulseWidth)
                ;

            Rule
                .IfRelevantAndTrue(IsActive)
                .And.IfRelevantAndEquals(Source.SourceCategory, ESourceCategory.SourceImpulse)
                .And.IfRelevantAndEqualsAny(Scaling.CombiMode, new KombiMode[] { KombiMode.ImpulseAsFrequency })
                .SetRelevant(Scaling.PulsesPerUnit)
                ;

            // Watch ties the rule to TakeStatus, which the lambda reads; the idle state stays
            // relevant when TakeStatus is irrelevant as well as when it equals
            // OutputSourceTakeStatus.
            Rule
                .IfRelevantAndTrue(IsActive)
                .And.Watch(Source.TakeStatus)
                .And.IfConstantlyTrue(() => Source.TakeStatus.IsIrrelevant || Source.TakeStatus.Value == EProcessOutputSourceTakeStatus.OutputSourceTakeStatus)
                .SetRelevant(IdleStateIsNormallyOpen);

            AddCommonRule(this, m_PhysicalProcessOutput.DevicePin.NominalEnd);

        }

    }
}
