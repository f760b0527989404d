/*
 * Presents a typed transmitter value to callers by reading through to the wrapped TransmitterValue
 * on every access, so the facade holds no value of its own except the string variant's MaxChars.
 * The double-valued variant adds unit handling: it forwards UpdateUnits and ValueInDefaultUnit,
 * and re-raises the wrapped object's UnitChanged with the facade as sender. Its own subscription
 * runs after the base constructor has hooked the shared change events, and its Unsubscribe removes
 * the unit handler before chaining to the base.
 */
namespace LordeNo.Logic
{
    using System;
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;

    public class TransmitterValueFacade<T> : TransmitterValueFacadeBase, ITransmitterValue<T> where T : IComparable
    {
        /// <summary>
        /// Typed reference to the same object the base class keeps as TransmitterValueBase, so
        /// typed members are reached without casting.
        /// </summary>
        private readonly TransmitterValue<T> m_TransmitterValue;

        public TransmitterValueFacade(ITransmitterItemContainer container, TransmitterValue<T> transmitterValue)
            : base(container, transmitterValue)
        {
            m_TransmitterValue = transmitterValue;
        }

        public virtual T Value
        {
            get { return m_TransmitterValue.Value; }
            // Writes straight through; any change notification arrives later through the wrapped
            // value's ValueChanged, which the base class re-raises.
            set { m_TransmitterValue.Value = value; }
        }

        public virtual T DefaultValue
        {
            get { return m_TransmitterValue.DefaultValue; }
        }

        public virtual T MinValue
        {
            get { return m_TransmitterValue.MinValue; }
        }

        public virtual T MaxValue
        {
            get { return m_TransmitterValue.MaxValue; }
        }

        public virtual System.Collections.Generic.IEnumerable<T> SupportedValues
        {
            get { return m_TransmitterValue.SupportedValues; }
        }

        public virtual string LocalizedValue
        {
            get { return m_TransmitterValue.LocalizedValue; }
        }

        public virtual string LocalizedDefaultValue
        {
            get { return m_TransmitterValue.LocalizedDefaultValue; }
        }
    }

    public class TransmitterValueStringFacade : TransmitterValueFacade<string>, ITransmitterValueString
    {
        public TransmitterValueStringFacade(ITransmitterItemContainer container, TransmitterValueString transmitterValue)
            : base(container, transmitterValue)
        {
            // Copied once at construction, so a later change of MaxChars on the wrapped value is
            // not seen through this facade.
            MaxChars = transmitterValue.MaxChars;
        }
        public uint MaxChars { get; private set; }
    }

    public class TransmitterValueFacade : TransmitterValueFacade<double>, ITransmitterValue
    {
        private event EventHandler m_UnitChanged;
        private readonly TransmitterValue m_TransmitterValue;

        public TransmitterValueFacade(ITransmitterItemContainer container, TransmitterValue transmitterValue)
            : base(container, transmitterValue)
        {
            m_TransmitterValue = transmitterValue;
            // The base constructor has already run at this point, so the base events are hooked
            // before UnitChanged.
            Subscribe();
        }

        public override void UpdateUnits()
        {
            m_TransmitterValue.UpdateUnits();
        }

        public double ValueInDefaultUnit
        {
            get { return m_TransmitterValue.ValueInDefaultUnit; }
            set { m_TransmitterValue.ValueInDefaultUnit = value; }
        }

        public LordeNo.Contracts.Common.IUnit Unit
        {
            get { return m_TransmitterValue.Unit; }
        }

        public event EventHandler UnitChanged
        {
            add { m_UnitChanged += value; }
            remove { m_UnitChanged -= value; }
        }

        private void OnUnitChanged(object sender, EventArgs args)
        {
            // Listeners see the facade as sender rather than the wrapped value.
            Helpers.FireEvent(m_UnitChanged, this);
        }

        internal override void Unsubscribe()
        {
            // Removes the unit handler first, then lets the base remove the shared ones, so
            // DestroyItems detaches everything.
            m_TransmitterValue.UnitChanged -= OnUnitChanged;
            base.Unsubscribe();
        }

        private void Subscribe()
        {
            m_TransmitterValue.UnitChanged += OnUnitChanged;
        }
    }
}
