/*
 * Provides the shared state machine for a single transmitter value: edit flags (changed,
 * read-only, irrelevant, not equipped), validation errors, whether the value differs from its
 * default, and comparison results against a bound match. Each property setter ignores no-op
 * assignments, then raises its own event and reports the change to the owning container, so
 * container-level aggregates stay in step. Subclasses supply the value itself, EqualsDefault and
 * DiffersTo, call TriggerValueChanged when the value changes and UpdateDiffersFromDefaultValue
 * when the default comparison may have changed. Comparison state exists only between Bind and
 * Unbind, and only values built with isCompareValue report differences.
 */
using System;
using LordeNo.Localization;
using LordeNo.Contracts.Logic;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// Holds the validation error list and the abstract flag setters that the value base class
    /// implements.
    /// </summary>
    public abstract class TransmitterValueSetterBase
    {
        protected TransmitterValueSetterBase()
        {
            Errors = new ObservableCollection<IValidationRule>();
        }

        public ObservableCollection<IValidationRule> Errors { get; private set; }

        public abstract bool IsReadOnly { get; internal set; }
        public abstract bool IsIrrelevant { get; internal set; }
        public abstract bool IsNotEquipped { get; internal set; }
    }

    public abstract class TransmitterValueBase : TransmitterValueSetterBase, IMatchableTransmitterValue, ITransmitterValueBase, ITransmitterItem, IEditState,
        IMatchableValue<IMatchableTransmitterValue>, IMatchableItem<IMatchableTransmitterValue>
    {
        private readonly LocalizationInfo m_NameLocalizationInfo;
        private bool m_IsChanged;
        private bool m_IsReadonly;
        private bool m_IsIrrelevant;
        private bool m_IsNotEquipped;
        private bool m_HasDifferences;

        private readonly bool m_HasDefaultValue;
        private readonly bool m_IsCompareValue;
        protected IValueMatch<IMatchableTransmitterValue> ValueMatch;
        private ValueComparisonEntry m_ComparisonEntry;
        /// <summary>
        /// Null until the first UpdateDiffersFromDefaultValue call, so that first call always
        /// raises the events.
        /// </summary>
        private bool? m_DiffersFromDefault;




        protected ITransmitterItemContainer Container { get; private set; }

        protected TransmitterValueBase(ITransmitterItemContainer container, LocalizationInfo nameInfo,
            bool hasDefaultValue, bool isIrrelevant, bool isReadOnly, bool isCompareValue)
        {
            Container = container;
            m_NameLocalizationInfo = nameInfo;
            m_HasDefaultValue = hasDefaultValue;
            m_IsCompareValue = isCompareValue;

            m_IsChanged = false;
            m_IsReadonly = isReadOnly;
            m_IsIrrelevant = isIrrelevant;
            m_IsNotEquipped = false;


            // Any add, remove or clear on Errors raises ErrorMessagesChanged; HasErrorMessages and
            // ErrorMessages are recomputed from Errors on each read.
            Errors.CollectionChanged += ErrorsOnCollectionChanged;
        }

        private void ErrorsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            var handler = ErrorMessagesChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns false when unbound or when compareIndex is at or beyond the length of
        /// CompareSetValues; for example, with two compare sets, index 2 gives false.
        /// </summary>
        public bool ExistsCompareItem(int compareIndex)
        {
            if (m_ComparisonEntry == null)
                return false;

            if (compareIndex >= m_ComparisonEntry.CompareSetValues.Length)
                return false;

            return m_ComparisonEntry.CompareSetValues[compareIndex] != null;
        }

        protected abstract bool EqualsDefault();

        public IEditState Parent { get { return Container; } }

        public string LocalizedDescription { get { return m_NameLocalizationInfo == null ? string.Empty : m_NameLocalizationInfo.LocalizedDescription; } }

        public string LocalizedName { get { return m_NameLocalizationInfo == null ? string.Empty : m_NameLocalizationInfo.LocalizedString; } }

        /// <summary>
        /// The getter hides a pending change while the value is irrelevant or read-only, but the
        /// setter still stores it, so the change shows up again once both flags clear.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return m_IsChanged && !m_IsIrrelevant && !m_IsReadonly;
            }
            internal set
            {
                if (m_IsChanged == value)
                    return;

                m_IsChanged = value;

                // Only the m_IsIrrelevant field is checked here, not the IsIrrelevant property, so
                // a not-equipped but otherwise relevant value still raises IsChangedChanged and
                // notifies the container.
                if (m_IsIrrelevant || m_IsReadonly)
                    return;

                Helpers.FireEvent(IsChangedChanged, this);

                Container.ItemIsChangedChanged(this, value);
            }
        }

        public bool DiffersFromDefaultValue
        {
            get
            {
                // IsIrrelevant already includes the not-equipped state, so an unequipped value
                // never counts as differing from its default.
                return HasDefaultValue && !IsIrrelevant && IsEquipped && !EqualsDefault();
            }
        }

        protected void UpdateDiffersFromDefaultValue()
        {
            var differsFromDefault = DiffersFromDefaultValue;
            // change only if different from existing value 
            if (m_DiffersFromDefault.HasValue && m_DiffersFromDefault == differsFromDefault)
                return;

            m_DiffersFromDefault = differsFromDefault;
            Helpers.FireEvent(DiffersFromDefaultValueChanged, this);
            Container.ItemDiffersFromDefaultValueChanged(this, m_DiffersFromDefault.Value);
        }


        public bool HasErrorMessages { get { return ErrorMessages.Any(); } }

        public IEnumerable<string> ErrorMessages { get { return Errors.Select(e => e.Message); } }

        public event EventHandler ErrorMessagesChanged;

        public bool HasDifferences
        {
            get { return m_HasDifferences; }
            // For a value not built as a compare value, the field stays false and no event fires,
            // whatever is assigned.
            private set
            {
                if (m_HasDifferences == value)
                    return;

                if (!m_IsCompareValue)
                    return;

                m_HasDifferences = value;

                Helpers.FireEvent(HasDifferencesChanged, this);

                Container.ItemHasDifferencesChanged(this, value);
            }
        }

        public IEnumerable<IComparisonEntry> ComparisonResults
        {
            get
            {
                // Yields at most one entry: the one built by Bind, and only for compare values.
                if (m_ComparisonEntry == null)
                    return new IComparisonEntry[] { };

                if (!m_IsCompareValue)
                    return new IComparisonEntry[] { };

                return new IComparisonEntry[]
                {
                    m_ComparisonEntry
                };
            }
        }

        public IEnumerable<IComparisonEntry> Differences
        {
            get
            {
                if (!m_IsCompareValue)
                    return new IComparisonEntry[] { };

                // Filters ComparisonResults, so the result is empty or holds the single bound
                // entry when it has differences.
                return ComparisonResults.Where(r => r.HasDifferences);
            }
        }

        public IDifferencesTable CalculateDifferences()
        {
            return new DifferencesTable(this);
        }

        public event EventHandler IsChangedChanged;
        public event EventHandler DiffersFromDefaultValueChanged;
        public event EventHandler HasDifferencesChanged;
        public event EventHandler DifferencesChanged;



        public override bool IsReadOnly
        {
            get { return m_IsReadonly; }
            internal set
            {
                if (m_IsReadonly == value)
                    return;

                m_IsReadonly = value;
                Helpers.FireEvent(ReadOnlyChanged, this);
            }
        }

        public override bool IsIrrelevant
        {
            // Not equipped also counts as irrelevant for readers, while the setter compares and
            // stores only the irrelevant flag.
            get { return m_IsIrrelevant || m_IsNotEquipped; }
            internal set
            {
                if (m_IsIrrelevant == value)
                    return;

                m_IsIrrelevant = value;
                Helpers.FireEvent(IrrelevantChanged, this);

                // Changing relevance can change DiffersFromDefaultValue, so it is recomputed
                // before the container is told.
                UpdateDiffersFromDefaultValue();
                Container.TransmitterValueChanged(this);
            }
        }

        public override bool IsNotEquipped
        {
            get { return m_IsNotEquipped; }
            internal set
            {
                if (m_IsNotEquipped == value)
                    return;

                m_IsNotEquipped = value;
                Helpers.FireEvent(NotEquippedChanged, this);

                // Same sequence as IsIrrelevant: own event, then default-difference recalculation,
                // then container notification.
                UpdateDiffersFromDefaultValue();
                Container.TransmitterValueChanged(this);
            }
        }

        public bool IsEquipped
        {
            get { return !IsNotEquipped; }
        }

        public bool HasDefaultValue { get { return m_HasDefaultValue; } }



        public abstract System.Type ValueType { get; }

        public event EventHandler ReadOnlyChanged;

        public event EventHandler IrrelevantChanged;
        public event EventHandler NotEquippedChanged;
        public event EventHandler ValueChanged;

        public abstract bool HasMinMaxValues { get; }

        public virtual void Apply()
        {
            // Apply and Undo in the base only clear the changed flag; this raises events only if
            // the flag was set and the value is relevant and writable.
            IsChanged = false;
        }

        public virtual void Undo()
        {
            IsChanged = false;
        }

        public void SetIsReadOnly(bool isReadOnly)
        {
            // Writes the field directly, bypassing the IsReadOnly setter, so ReadOnlyChanged is
            // not raised.
            m_IsReadonly = isReadOnly;
        }

        public bool Contains(ITransmitterValueBase value)
        {
            return value == this;
        }

        public virtual void AddRules()
        { }

        public virtual void RemoveRules()
        { }


        public virtual void DestroyItems()
        { }

        public virtual void Synchronized()
        { }

        public virtual void UpdateUnits()
        { }


        /// <summary>
        /// Drops the match and comparison entry; events fire only if differences were being
        /// reported, so unbinding an unchanged value stays silent.
        /// </summary>
        public void Unbind()
        {
            ValueMatch = null;
            m_ComparisonEntry = null;
            if (HasDifferences)
            {
                HasDifferences = false;
                FireDifferencesChanged();
            }
        }

        public void OnDifferingChanged(bool newValue)
        { }

        /// <summary>
        /// Must follow Bind, because m_ComparisonEntry is used here without a null check;
        /// DifferencesChanged fires on every call, even when HasDifferences is unchanged.
        /// </summary>
        public void OnDifferencesChanged()
        {
            if (!m_IsCompareValue)
                return;

            HasDifferences = m_ComparisonEntry.Update(ValueMatch);
            FireDifferencesChanged();
        }

        public string CompareId { get { return m_NameLocalizationInfo == null ? "" : m_NameLocalizationInfo.UniqueValue; } }

        abstract public DifferenceType DiffersTo(IMatchableValue<IMatchableTransmitterValue> other);

        IMatchableContainer<IMatchableTransmitterValue> IMatchableItem<IMatchableTransmitterValue>.Container
        {
            get { return Container; }
        }

        /// <summary>
        /// Builds the comparison entry from the match and raises difference events only when that
        /// entry already has differences.
        /// </summary>
        public void Bind(IValueMatch<IMatchableTransmitterValue> sink)
        {
            ValueMatch = sink;
            m_ComparisonEntry = ValueComparisonEntry.FromMatch(sink);
            var hasDifferences = m_ComparisonEntry.HasDifferences;
            if (hasDifferences)
            {
                HasDifferences = true;
                FireDifferencesChanged();
            }
        }

        /// <summary>
        /// Marks the value changed first, so the match, the container and ValueChanged listeners
        /// all see the updated IsChanged; the match is told only while bound.
        /// </summary>
        internal void TriggerValueChanged()
        {
            IsChanged = true;

            if (ValueMatch != null)
                ValueMatch.ValueChanged(this);

            Container.TransmitterValueChanged(this);

            Helpers.FireEvent(ValueChanged, this);
        }

        /// <summary>
        /// Raises the value's own event before notifying the container, mirroring the other state
        /// setters.
        /// </summary>
        private void FireDifferencesChanged()
        {
            Helpers.FireEvent(DifferencesChanged, this);
            Container.ItemDifferencesChanged(this);
        }
    }
}
