/*
 * Defines a frequency output pin whose only addition is a rule, added ahead of the base rules:
 * pulses per unit becomes relevant when the output is active and its source category is an impulse
 * source.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.Models.Setup.Pins
{
    public class FrequencyOutput : CurrentVoltageFrequencyOutput
    {
        public FrequencyOutput(
            ITransmitterItemContainer container,
            IProcessOutput processOutput,
            LogicSetup logicSetup,
            ITransmitterValue<bool> isHpiMeasure,
            MeasurementTasksCollection measurementTasks)
			: base(container, processOutput, logicSetup, isHpiMeasure, measurementTasks)
		{
		}

        public override void AddRules()
        {
            Rule
                .IfRelevantAndTrue(IsActive)
                .And.IfRelevantAndEquals(Source.SourceCategory, ESourceCategory.SourceImpulse)
                .SetRelevant(Scaling.PulsesPerUnit);

            base.AddRules();
        }
    }
}
