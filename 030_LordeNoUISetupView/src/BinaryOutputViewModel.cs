/*
 * Wraps a binary logic output for the setup screen. The output goes to the shared output base as
 * both edit state and output, flagged as not a HART module output. Its pulse scaling,
 * pulses-per-unit, combi mode and idle state are then wrapped in per-value view models. The idle
 * state is shown as a flag with two localized labels, normally open and normally closed, tied to
 * the output's name. UnsubscribeEvents releases the pulse and idle-state view models before the
 * base.
 */
namespace LordeNo.UI.SetupView
{
    using System;
    using Localization;
    using Contracts.Logic;
    using Contracts.DataSource;

    public class BinaryOutputViewModel : OutputViewModelBase
    {
        public BinaryOutputViewModel(ILogicBinaryOutput output, bool isFirstInput,
            ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode)
            : base(output, output, isFirstInput, measurementTasks, hpiMode, false)
        {
            ScalingPulseValue = new TransmitterValueGppViewModel(output.ImpulseScaling.PulseValue);
            ScalingPulseWidth = new TransmitterValueGppViewModel(output.ImpulseScaling.PulseWidth);
            ScalingPulsePerUnit = new TransmitterValueGppViewModel(output.Scaling.PulsesPerUnit);
            ScalingCombiMode = new TransmitterValueEnumViewModel<KombiMode>(output.Scaling.CombiMode);
            String normallyOpenConsumer = Localization.UI.UI.IdleStateNormallyOpen;
            String normallyClosedConsumer = Localization.UI.UI.IdleStateNormallyClosed;
            // The two localized strings are the labels for true (normally open) and false
            // (normally closed). The output name goes in alongside them.
            IdleState = new TransmitterValueBoolForTwoConsumersViewModel(output.IdleStateIsNormallyOpen, normallyOpenConsumer,
                normallyClosedConsumer, output.Name);
        }

        public TransmitterValueGppViewModel ScalingPulseValue { get; private set; }
        public TransmitterValueGppViewModel ScalingPulseWidth { get; private set; }
        public TransmitterValueGppViewModel ScalingPulsePerUnit { get; private set; }
        public TransmitterValueEnumViewModel<KombiMode> ScalingCombiMode { get; private set; }
        public TransmitterValueBoolForTwoConsumersViewModel IdleState { get; private set; }

        public override void UnsubscribeEvents()
        {
            ScalingPulseValue.UnsubscribeEvents();
            ScalingPulseWidth.UnsubscribeEvents();
            ScalingPulsePerUnit.UnsubscribeEvents();
            IdleState.UnsubscribeEvents();
            // The base runs last, so its own handlers and child view models are released after
            // this class's.
            base.UnsubscribeEvents();
        }
    }
}
