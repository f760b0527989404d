/*
 * Base for facades that present one transmitter value as an item inside a container. State is read
 * straight from the wrapped value, and the constructor hooks nine of its change events. Each
 * handler re-raises the matching facade event with the facade as sender and, except for error
 * messages, also tells the container, which can then aggregate changed, difference and
 * default-value state. DestroyItems calls Unsubscribe, which has to undo exactly what Subscribe
 * attached; derived classes extend Unsubscribe and chain to it. Apply, Undo, the rule hooks,
 * Synchronized and UpdateUnits are empty virtuals here, left for subclasses to fill.
 */
namespace LordeNo.Logic
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LordeNo.Logic.Contracts;
    using LordeNo.Contracts.Logic;

    public abstract class TransmitterValueFacadeBase : TransmitterValueSetterBase, ITransmitterValueBase, ITransmitterItem, IEditState
    {
        private event EventHandler m_ErrorMessagesChanged;

        /// <summary>
        /// The container is both the parent in the edit-state tree and the receiver of every
        /// notification below.
        /// </summary>
        readonly ITransmitterItemContainer m_Container;
        readonly TransmitterValueBase m_TransmitterValue;

        protected TransmitterValueFacadeBase(ITransmitterItemContainer container, TransmitterValueBase transmitterValue)
        {
            m_Container = container;
            m_TransmitterValue = transmitterValue;
            Subscribe();
        }

        /// <summary>
        /// Returns false for every index, so a single value reports no compare items.
        /// </summary>
        public bool ExistsCompareItem(int compareIndex)
        {
            return false;
        }

        public IEditState Parent
        {
            get { return m_Container; }
        }

        public string LocalizedDescription
        {
            get { return m_TransmitterValue.LocalizedDescription; }
        }

        public string LocalizedName
        {
            get { return m_TransmitterValue.LocalizedName; }
        }

        public bool IsChanged
        {
            get { return m_TransmitterValue.IsChanged; }
        }

        public bool HasErrorMessages
        {
            // Enumerates ErrorMessages once; an empty sequence gives false.
            get { return ErrorMessages.Any(); }
        }

        public IEnumerable<string> ErrorMessages
        {
            get { return m_TransmitterValue.ErrorMessages; }
        }

        public event EventHandler ErrorMessagesChanged
        {
            add { m_ErrorMessagesChanged += value; }
            remove { m_ErrorMessagesChanged -= value; }
        }

        public bool HasDifferences
        {
            get { return m_TransmitterValue.HasDifferences; }
        }

        public IEnumerable<IComparisonEntry> ComparisonResults
        {
            // Lazy: each enumeration reads the wrapped results again and translates every entry
            // against the container.
            get { return TranslateComparisonEntries(m_TransmitterValue.ComparisonResults); }
        }

        public IEnumerable<IComparisonEntry> Differences
        {
            get { return TranslateComparisonEntries(m_TransmitterValue.Differences); }
        }

        public IDifferencesTable CalculateDifferences()
        {
            // Builds a new table from this facade on each call; nothing is cached.
            return new DifferencesTable(this);
        }

        /// <summary>
        /// These events are raised only from the private handlers further down.
        /// </summary>
        public event EventHandler IsChangedChanged;
        public event EventHandler DiffersFromDefaultValueChanged;
        public event EventHandler HasDifferencesChanged;
        public event EventHandler DifferencesChanged;

        public Type ValueType
        {
            get { return m_TransmitterValue.ValueType; }
        }

        public override bool IsReadOnly
        {
            get { return m_TransmitterValue.IsReadOnly; }
            internal set
            {
                // Skips the write when the state already matches, so the wrapped value is only set
                // on a real change; the other two internal setters follow the same rule.
                if (IsReadOnly == value)
                {
                    return;
                }
                m_TransmitterValue.IsReadOnly = value;
            }
        }

        public override bool IsIrrelevant
        {
            get { return m_TransmitterValue.IsIrrelevant; }
            internal set
            {
                if (IsIrrelevant == value)
                {
                    return;
                }
                m_TransmitterValue.IsIrrelevant = value;
            }
        }

        public override bool IsNotEquipped
        {
            get { return m_TransmitterValue.IsNotEquipped; }
            internal set
            {
                if (IsNotEquipped == value)
                {
                    return;
                }
                m_TransmitterValue.IsNotEquipped = value;
            }
        }

        public bool IsEquipped
        {
            // Derived by negation, so it has no event of its own; listeners use
            // NotEquippedChanged.
            get { return !IsNotEquipped; }
        }

        public bool HasDefaultValue
        {
            get { return m_TransmitterValue.HasDefaultValue; }
        }

        public bool DiffersFromDefaultValue
        {
            get { return m_TransmitterValue.DiffersFromDefaultValue; }
        }

        public bool HasMinMaxValues
        {
            get { return m_TransmitterValue.HasMinMaxValues; }
        }

        public event EventHandler ReadOnlyChanged;
        public event EventHandler IrrelevantChanged;
        public event EventHandler NotEquippedChanged;
        public event EventHandler ValueChanged;

        public virtual void Apply()
        {
        }

        public virtual void Undo()
        {
        }

        public virtual void AddRules()
        {
        }

        public virtual void RemoveRules()
        {
        }

        public virtual void Synchronized()
        {
        }

        public virtual void UpdateUnits()
        {
        }

        public void SetIsReadOnly(bool isReadOnly)
        {
            // Unlike the internal IsReadOnly setter, this is public and passes the flag on with no
            // equality check.
            m_TransmitterValue.SetIsReadOnly(isReadOnly);
        }

        public bool Contains(ITransmitterValueBase value)
        {
            // Reference equality: only this exact facade matches, and another facade over the same
            // wrapped value gives false.
            return ReferenceEquals(value, this);
        }

        public virtual void DestroyItems()
        {
            // After this, changes of the wrapped value no longer reach this facade's listeners or
            // its container.
            Unsubscribe();
        }

        private void OnIsChangedChanged(object sender, EventArgs args)
        {
            Helpers.FireEvent(IsChangedChanged, this);
            // The facade event fires first, then the container is told, receiving the current
            // IsChanged value.
            m_Container.ItemIsChangedChanged(this, IsChanged);
        }

        private void OnReadOnlyChanged(object sender, EventArgs args)
        {
            Helpers.FireEvent(ReadOnlyChanged, this);
            // Read-only, irrelevant, not-equipped and value changes all reach the container
            // through the same TransmitterValueChanged call.
            m_Container.TransmitterValueChanged(this);
        }

        private void OnIrrelevantChanged(object sender, EventArgs args)
        {
            Helpers.FireEvent(IrrelevantChanged, this);
            m_Container.TransmitterValueChanged(this);
        }

        private void OnNotEquippedChanged(object sender, EventArgs args)
        {
            Helpers.FireEvent(NotEquippedChanged, this);
            m_Container.TransmitterValueChanged(this);
        }

        private void OnValueChanged(object sender, EventArgs args)
        {
            Helpers.FireEvent(ValueChanged, this);
            m_Container.TransmitterValueChanged(this);
        }

        private void OnErrorMessagesChanged(object sender, EventArgs e)
        {
            // Error-message changes go only to facade listeners; the container is not notified.
            Helpers.FireEvent(m_ErrorMessagesChanged, this);
        }

        private void OnDifferencesChanged(object sender, EventArgs e)
        {
            Helpers.FireEvent(DifferencesChanged, this);
            // Both difference handlers report to the container, the other one passing the current
            // HasDifferences flag.
            m_Container.ItemDifferencesChanged(this);
        }

        private void OnHasDifferencesChanged(object sender, EventArgs e)
        {
            Helpers.FireEvent(HasDifferencesChanged, this);
            m_Container.ItemHasDifferencesChanged(this, HasDifferences);
        }

        private void OnDiffersFromDefaultChanged(object sender, EventArgs e)
        {
            Helpers.FireEvent(DiffersFromDefaultValueChanged, this);
            m_Container.ItemDiffersFromDefaultValueChanged(this, DiffersFromDefaultValue);
        }

        internal virtual void Unsubscribe()
        {
            // Has to mirror Subscribe handler for handler; any handler left attached keeps the
            // wrapped value holding a reference to this facade.
            m_TransmitterValue.IrrelevantChanged -= OnIrrelevantChanged;
            m_TransmitterValue.IsChangedChanged -= OnIsChangedChanged;
            m_TransmitterValue.NotEquippedChanged -= OnNotEquippedChanged;
            m_TransmitterValue.ReadOnlyChanged -= OnReadOnlyChanged;
            m_TransmitterValue.ValueChanged -= OnValueChanged;
            m_TransmitterValue.ErrorMessagesChanged -= OnErrorMessagesChanged;
            m_TransmitterValue.DiffersFromDefaultValueChanged -= OnDiffersFromDefaultChanged;
            m_TransmitterValue.HasDifferencesChanged -= OnHasDifferencesChanged;
            m_TransmitterValue.DifferencesChanged -= OnDifferencesChanged;
        }

        private void Subscribe()
        {
            // Called once from the constructor; calling it again would attach each handler twice
            // and fire every event twice.
            m_TransmitterValue.IrrelevantChanged += OnIrrelevantChanged;
            m_TransmitterValue.IsChangedChanged += OnIsChangedChanged;
            m_TransmitterValue.NotEquippedChanged += OnNotEquippedChanged;
            m_TransmitterValue.ReadOnlyChanged += OnReadOnlyChanged;
            m_TransmitterValue.ValueChanged += OnValueChanged;
            m_TransmitterValue.ErrorMessagesChanged += OnErrorMessagesChanged;
            m_TransmitterValue.DiffersFromDefaultValueChanged += OnDiffersFromDefaultChanged;
            m_TransmitterValue.HasDifferencesChanged += OnHasDifferencesChanged;
            m_TransmitterValue.DifferencesChanged += OnDifferencesChanged;
        }
        
        private IEnumerable<IComparisonEntry> TranslateComparisonEntries(IEnumerable<IComparisonEntry> proxyEntries)
        {
            // Iterator method: nothing is translated until the caller enumerates, and an empty
            // source yields an empty sequence.
            foreach (var proxyEntry in proxyEntries)
            {
                yield return ComparisonEntry.Translate(m_Container, proxyEntry);
            }
        }
    }
}
