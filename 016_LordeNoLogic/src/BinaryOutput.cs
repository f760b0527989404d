/*
 * Sets up a binary process output whose source handles only status, and decides which of its
 * settings are relevant. The constructor only forwards everything to BinaryOutputBase with
 * canOnlyHandleStatus set. AddRules registers this class's rules before the base rules.
 */
using Localization = LordeNo.Logic.Localization;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// Binary output whose source can only handle status: while it is active, take-status is locked to status.
    /// </summary>
    public class BinaryOutput :
        BinaryOutputBase
    {
        public BinaryOutput(
            ITransmitterItemContainer container, IProcessOutput physicalProcessOutput,
            TransmitterUnitSelector unitSelector,
            ITransmitterValue<bool> isHpiMeasure,
            MeasurementTasksCollection measurementTasks)
            : base(container, physicalProcessOutput, unitSelector, isHpiMeasure, measurementTasks, canOnlyHandleStatus: true)
        {
        }

        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        private void AddAllRules()
        {
            // A rule keyed on IsActive that marks the scaling combi mode and pulses-per-unit
            // settings irrelevant.
            RulesSource measureOutputRule = Rule.Watch(IsActive);

            measureOutputRule.SetIrrelevant(Scaling.CombiMode, Scaling.PulsesPerUnit);

            // Pulse value and pulse width matter only for an active output fed by an impulse
            // source.
            Rule.IfRelevantAndTrue(IsActive).And
                .IfRelevantAndEquals(Source.SourceCategory, ESourceCategory.SourceImpulse)
                .SetRelevant(ImpulseScaling.PulseValue, ImpulseScaling.PulseWidth);

            // The idle-state setting matters only when the output is active and its take-status
            // choice is OutputSourceTakeStatus.
            Rule.IfRelevantAndTrue(IsActive).And
                .IfRelevantAndEquals(Source.TakeStatus, EProcessOutputSourceTakeStatus.OutputSourceTakeStatus)
                .SetRelevant(IdleStateIsNormallyOpen);
        }
    }
}
