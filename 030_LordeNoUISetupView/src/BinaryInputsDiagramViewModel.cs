/*
 * Pairs a transmitter with an optional name prefix and an extra irrelevance predicate, and exposes
 * that pair as a list item. The item takes its name and value text from the edit-state value
 * provider. It turns the transmitter's ValueChanged and IrrelevantChanged events into property
 * notifications until Unsubscribe detaches them.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;
using System.Linq.Expressions;

namespace LordeNo.UI.SetupView
{
    public class RelevantTransmitter
    {
        public RelevantTransmitter(ITransmitterValueBase transmitter, Func<string> preFixFunc = null)
        {
            Transmitter = transmitter;
            PreFixFunc = preFixFunc;
            // The default predicate never matches, so IsIrrelevant depends only on the transmitter
            // until a caller assigns another predicate.
            AlsoIrrelevantIf = () => false;
        }

        public ITransmitterValueBase Transmitter { get; private set; }

        public Func<string> PreFixFunc { get; private set; }

        public Func<bool> AlsoIrrelevantIf { get; set; }

        public bool IsIrrelevant
        {
            get
            {
                if (AlsoIrrelevantIf())
                {
                    return true;
                }
                // A usage transmitter is also treated as irrelevant while it still holds its
                // default value, even when its own IsIrrelevant flag is false. Any other
                // transmitter relies on its own flag alone.
                ITransmitterValue<EUsage> usage = Transmitter as ITransmitterValue<EUsage>;
                return usage != null ? usage.IsDefault() || usage.IsIrrelevant : Transmitter.IsIrrelevant;
            }
        }
    }

    public class TransmitterListItemViewModelImp : TransmitterListItemViewModel
    {
        private readonly RelevantTransmitter m_Value;
        private readonly IEditStateValueProvider m_ValueProvider;

        public TransmitterListItemViewModelImp(RelevantTransmitter value, IEditStateValueProvider valueProvider) : base(value.Transmitter)
        {
            m_Value = value;
            m_ValueProvider = valueProvider;
            // Both handlers stay attached to the transmitter until Unsubscribe removes them.
            m_Value.Transmitter.IrrelevantChanged += TransmitterOnIrrelevantChanged;
            m_Value.Transmitter.ValueChanged += TransmitterOnValueChanged;
        }

        private void TransmitterOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => Value); 
        }

        private void TransmitterOnIrrelevantChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => IsItemIrrelevant);
        }

        public override string DisplayName
        {
            get
            {
                // With a prefix, the name is the prefix, one space, then the provider's name. The
                // prefix function is invoked on every read, so it reflects the current state.
                return m_Value.PreFixFunc != null
                    ? m_Value.PreFixFunc.Invoke() + " " + m_ValueProvider.GetName(m_Value.Transmitter)
                    : m_ValueProvider.GetName(m_Value.Transmitter);
            }
        }

        public override string Value
        {
            get { return m_ValueProvider.GetValueText(m_Value.Transmitter); }
        }

        public override ITransmitterValueBase Item
        {
            get { return m_Value.Transmitter; } 
        }

        public override bool IsItemIrrelevant
        {
            // The extra predicate is included here, but notifications for this property are raised
            // only by the transmitter's IrrelevantChanged event.
            get { return m_Value.IsIrrelevant; }
        }

        public override void Unsubscribe()
        {
            m_Value.Transmitter.IrrelevantChanged -= TransmitterOnIrrelevantChanged;
            m_Value.Transmitter.ValueChanged -= TransmitterOnValueChanged;
        }
    }

}
