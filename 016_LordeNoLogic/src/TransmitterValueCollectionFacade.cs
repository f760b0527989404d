/*
 * Presents a collection of proxies as one transmitter value of type T. Each proxy yields its own
 * TransmitterValue<T> through the delegate passed to the constructor, and reads are answered from
 * the first proxy or from flags cached at construction. Writes to Value and to the read-only,
 * irrelevant and not-equipped flags go to every proxy's value, while the cached flags follow the
 * events those values raise. Handlers are attached to each value and the proxy collection is
 * watched, so added proxies are subscribed and given the cached value, and removed ones are
 * detached; DestroyItems releases these subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
	public partial class TransmitterValueCollectionFacade<P, T> : TransmitterValueSetterBase, ITransmitterItem, ITransmitterValue<T> where P : class, ITransmitterItemContainer where T : IComparable
	{
		#region constructors
		/// <summary>
		/// The proxy collection must hold at least one item, since the first proxy supplies the
		/// starting Value and DefaultValue and First throws on an empty sequence. Each flag starts
		/// true if any proxy's value has it set; for example, two values where only one is
		/// read-only give a read-only facade.
		/// </summary>
		public TransmitterValueCollectionFacade(ITransmitterItemContainer container, ObservableCollection<P> proxies, Func<P, TransmitterValue<T>> getTransmitterValue)
		{
			m_Container = container;
			m_Proxies = proxies;
			m_GetTransmitterValue = getTransmitterValue;

			var transmitterValues = GetTransmitterValues().ToArray();
			m_IsChanged = transmitterValues.Any(t => t.IsChanged);
			m_IsReadonly = transmitterValues.Any(t => t.IsReadOnly);
			m_IsIrrelevant = transmitterValues.Any(t => t.IsIrrelevant);
			m_IsNotEquipped = transmitterValues.Any(t => t.IsNotEquipped);
			m_HasDefaultValue = transmitterValues.Any(t => t.HasDefaultValue);
			m_HasMinMaxValues = transmitterValues.Any(t => t.HasMinMaxValues);
			m_HasDifferences = transmitterValues.Any(t => t.HasDifferences);

			m_Value = getTransmitterValue(proxies.First()).Value;
			m_DefaultValue = getTransmitterValue(proxies.First()).DefaultValue;

			// Changes to the facade's own Errors are reported through the same
			// ErrorMessagesChanged event that forwards changes of the values' messages.
			Errors.CollectionChanged += (sender, notifyCollectionChangedEventArgs) => { if (ErrorMessagesChanged != null) ErrorMessagesChanged(this, EventArgs.Empty);};

			SubscribeGeneric();
		}
		#endregion

		/// <summary>
		/// Answers false for every index.
		/// </summary>
		public bool ExistsCompareItem( int compareIndex)
        {
            return false;
        }

		#region ITransmitterValue implementation

		public IEditState Parent
		{
			get { return m_Container; }
		}

		/// <summary>
		/// Name and description come from the first proxy's value; with no proxies both are empty
		/// strings.
		/// </summary>
		public string LocalizedDescription
		{
			get
			{
				var values = GetTransmitterValues();
				if (!values.Any())
					return string.Empty;
				return values.First().LocalizedDescription;
			}
		}

		public string LocalizedName
		{
			get
			{
				var values = GetTransmitterValues();
				if (!values.Any())
					return string.Empty;
				return values.First().LocalizedName;
			}
		}

		public bool IsChanged
		{
			get { return m_IsChanged; }
			private set
			{
				if (m_IsChanged == value)
					return;

				m_IsChanged = value;

				// The container is told before IsChangedChanged listeners run, and the early
				// return keeps both from being notified when nothing changed.
				Container.ItemIsChangedChanged(this, value);
				Helpers.FireEvent(IsChangedChanged, this);
			}
		}

		public bool HasErrorMessages
		{
			get { return ErrorMessages.Any(); }
		}

		public IEnumerable<string> ErrorMessages
		{
			get
			{
				// Only the first value's messages are merged with the facade's own Errors, and
				// this throws when there are no proxies.
				return GetTransmitterValues().First().ErrorMessages.Concat(Errors.Select(e => e.Message));
			}
		}

		public event EventHandler ErrorMessagesChanged;

		public bool HasDifferences
		{
			get
			{
				return m_HasDifferences;
			}
			private set
			{
				if (m_HasDifferences == value)
					return;

				m_HasDifferences = value;
				Helpers.FireEvent(HasDifferencesChanged, this);
                // Unlike IsChanged, listeners of HasDifferencesChanged run before the container is
                // told.
                Container.ItemHasDifferencesChanged(this, HasDifferences);
			}
		}

		public IEnumerable<IComparisonEntry> ComparisonResults
		{
			get
			{
				// Entries are produced lazily, so they reflect the proxies present when the
				// sequence is enumerated.
				return TranslateComparisonEntries(v => v.ComparisonResults);
			}
		}

		public IEnumerable<IComparisonEntry> Differences
		{
			get
			{
				return TranslateComparisonEntries(v => v.Differences);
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
		#endregion

		#region ITransmitterValueBase Members
        public override bool IsReadOnly
		{
			get
			{
				return m_IsReadonly;
			}
			// The cache is not written here; it changes only when a value raises ReadOnlyChanged
			// and OnReadonlyChanged copies that value's flag. The early return compares against
			// the cache, so writing the current aggregate does nothing even if some values differ.
			internal set
			{
				if (IsReadOnly == value)
					return;

				var transmitterValues = GetTransmitterValues();
				foreach (var p in transmitterValues)
					p.IsReadOnly = value;
			}
		}

        public override bool IsIrrelevant
		{
			get
			{
				return m_IsIrrelevant;
			}
			// Same pattern as IsReadOnly: every value is written and the cache follows their
			// IrrelevantChanged events.
			internal set
			{
				if (IsIrrelevant == value) 
					return;

				var transmitterValues = GetTransmitterValues();
				foreach (var p in transmitterValues)
					p.IsIrrelevant = value;
			}
		}

        public override bool IsNotEquipped
		{
			get
			{
				return m_IsNotEquipped;
			}
			// Same pattern as IsReadOnly: every value is written and the cache follows their
			// NotEquippedChanged events.
			internal set
			{
				if (IsNotEquipped == value)
					return;

				var transmitterValues = GetTransmitterValues();
				foreach (var p in transmitterValues)
					p.IsNotEquipped = value;
			}
		}

		public bool IsEquipped
		{
			get { return !IsNotEquipped; }
		}

		public bool HasDefaultValue
		{
			get
			{
				return m_HasDefaultValue;
			}
		}

		public bool DiffersFromDefaultValue
		{
			// Read live from the first proxy rather than cached.
			get { return m_GetTransmitterValue(m_Proxies.First()).DiffersFromDefaultValue; }
		}

		public bool HasMinMaxValues
		{
			get
			{
				return m_HasMinMaxValues;
			}
		}
		#endregion

		#region INotifyTransmitterValueBase Members

		public event EventHandler ReadOnlyChanged;

		public event EventHandler IrrelevantChanged;

		public event EventHandler NotEquippedChanged;

		public event EventHandler ValueChanged;
		#endregion

		#region TransmitterValue Members
		public Type ValueType
		{
			get { return typeof(T); }
		}

		public virtual T Value
		{
			get
			{
				// When the first proxy's value is virtual its live value is returned, otherwise
				// the cached one; an empty collection also falls back to the cache.
				if (m_Proxies.Any()
					&& m_GetTransmitterValue(m_Proxies.First()).IsVirtual)
					return m_GetTransmitterValue(m_Proxies.First()).Value;

				return m_Value;
			}
			set
			{
				// Equality is checked against the cached value, which this setter does not itself
				// change; UpdateCachedValue refreshes it from the first proxy.
				if (m_Value.Equals(value))
					return;

				var transmitterValues = GetTransmitterValues();
				foreach (var p in transmitterValues)
					p.Value = value;
			}
		}

		public virtual T DefaultValue
		{
			// Fixed at construction from the first proxy.
			get { return m_DefaultValue; }
		}

		/// <summary>
		/// Min, max, supported and localized values are all read live from the first proxy, and
		/// each throws when there are no proxies.
		/// </summary>
		public virtual T MinValue
		{
			get
			{
				return m_GetTransmitterValue(m_Proxies.First()).MinValue;
			}
		}

		public virtual T MaxValue
		{
			get
			{
				return m_GetTransmitterValue(m_Proxies.First()).MaxValue;
			}
		}

		public virtual IEnumerable<T> SupportedValues
		{
			get { return m_GetTransmitterValue(m_Proxies.First()).SupportedValues; }
		}

		public virtual string LocalizedValue
		{
			get { return m_GetTransmitterValue(m_Proxies.First()).LocalizedValue; }
		}

		public virtual string LocalizedDefaultValue
		{
			get { return m_GetTransmitterValue(m_Proxies.First()).LocalizedDefaultValue; }
		}
		#endregion

		#region ITransmitterItem Members
		/// <summary>
		/// Apply and Undo only clear the changed flag; if it was set, the container is notified and
		/// IsChangedChanged is raised.
		/// </summary>
		public virtual void Apply()
		{
			IsChanged = false;
		}

		public virtual void Undo()
		{
			IsChanged = false;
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
		#endregion

		/// <summary>
		/// Unlike the IsReadOnly setter, this writes the cache first and then every value without
		/// an early return. Any ReadOnlyChanged a value then raises finds the cache equal, so
		/// OnReadonlyChanged neither raises ReadOnlyChanged nor notifies the container.
		/// </summary>
		public void SetIsReadOnly(bool isReadOnly)
		{
			m_IsReadonly = isReadOnly;
			foreach(var value in GetTransmitterValues())
			{
				value.IsReadOnly = isReadOnly;
			}
		}

		public bool Contains(ITransmitterValueBase value)
		{
			// True only for this same instance; the wrapped values are not searched.
			return value == this;
		}

		public virtual void DestroyItems()
		{
			// Releases the handlers on the values and the collection, which otherwise keep
			// references to this facade.
			Unsubscribe();
		}

		public virtual void UpdateUnits()
		{
		}

		private void Unsubscribe()
		{
			// Detaches from the values of the proxies present now, then stops watching the
			// collection.
			var transmitterValues = GetTransmitterValues();
			foreach (var transmitterValue in transmitterValues)
				UnsubscribeValue(transmitterValue);
			m_Proxies.CollectionChanged -= OnProxiesChanged;
		}

		private void OnReadonlyChanged(object sender, EventArgs args)
		{
			// The aggregate takes the flag of whichever value changed last instead of recomputing
			// it over all values; senders that are not TransmitterValueBase are ignored.
			var val = sender as TransmitterValueBase;
			if (val == null)
				return;

			if (m_IsReadonly == val.IsReadOnly)
				return;

			m_IsReadonly = val.IsReadOnly;
			Helpers.FireEvent(ReadOnlyChanged, this);
			m_Container.TransmitterValueChanged(this);
		}

		private void OnIrrelevantChanged(object sender, EventArgs args)
		{
			var val = sender as TransmitterValueBase;
			if (val == null)
				return;

			if (m_IsIrrelevant == val.IsIrrelevant)
				return;

			m_IsIrrelevant = val.IsIrrelevant;
			Helpers.FireEvent(IrrelevantChanged, this);
			m_Container.TransmitterValueChanged(this);
		}


		private void OnNotEquippedChanged(object sender, EventArgs args)
		{
			var val = sender as TransmitterValueBase;
			if (val == null)
				return;

			if (m_IsNotEquipped == val.IsNotEquipped)
				return;

			m_IsNotEquipped = val.IsNotEquipped;
			Helpers.FireEvent(NotEquippedChanged, this);
			m_Container.TransmitterValueChanged(this);
		}

		private void OnProxiesChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Move leaves subscriptions as they were.
			if (sender != m_Proxies)
				return;

			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					HandleAddedProxies(e.NewItems);
					break;
				case NotifyCollectionChangedAction.Remove:
					HandleRemovedProxies(e.OldItems);
					break;
				// Replace is handled as a removal followed by an addition, so the incoming proxy
				// also receives the cached value.
				case NotifyCollectionChangedAction.Replace:
					HandleRemovedProxies(e.OldItems);
					HandleAddedProxies(e.NewItems);
					break;
				// A Reset carries no old items, so the proxies recorded in m_SubscribedProxies are
				// detached and the whole current collection is subscribed again.
				case NotifyCollectionChangedAction.Reset:
					HandleRemovedProxies(m_SubscribedProxies.ToArray());
					HandleAddedProxies(m_Proxies.ToArray());
					break;
			}
		}

		private void OnDiffersFromDefaultValueChanged(object sender, EventArgs args)
		{
			Helpers.FireEvent(DiffersFromDefaultValueChanged, this);
		    // Reports the first proxy's flag, whichever value raised the event.
		    Container.ItemDiffersFromDefaultValueChanged(this, DiffersFromDefaultValue);
		}

		private void HandleAddedProxies(IList newProxies)
		{
			foreach (var newProxy in newProxies)
			{
				// Items that are not P are skipped. Each new proxy is subscribed, recorded for
				// later Reset handling and then given the facade's cached value.
				var proxy = newProxy as P;
				if (proxy != null)
				{
					SubscribeValue(GetTransmitterValue(proxy));
					m_SubscribedProxies.Add(proxy);
					SynchronizeValue(proxy);
				}
			}
		}

		private void HandleRemovedProxies(IList removedProxies)
		{
			foreach (var removedProxy in removedProxies)
			{
				var proxy = removedProxy as P;
				if (proxy != null)
				{
					// The value is detached before the proxy is dropped from the record.
					UnsubscribeValue(GetTransmitterValue(proxy));
					m_SubscribedProxies.Remove(proxy);
				}
			}
		}

		private void OnDifferencesChanged(object sender, EventArgs e)
		{
			Helpers.FireEvent(DifferencesChanged, this);
			Container.ItemDifferencesChanged(this);
		}

		private void OnHasDifferencesChanged(object sender, EventArgs e)
		{
			var transmitterValues = GetTransmitterValues();
			// Recomputed over all values, so it stays true while any value still has differences;
			// the setter only notifies on a real change.
			HasDifferences = transmitterValues.Any(v => v.HasDifferences);
		}

		private ITransmitterItemContainer Container { get { return m_Container; } }

		protected IEnumerable<P> Proxies { get { return m_Proxies; } }

		private void FireValueChanged(object sender) { Helpers.FireEvent(ValueChanged, sender); }

		private TransmitterValue<T> GetTransmitterValue(P proxy) { return m_GetTransmitterValue(proxy); }

		#region virtual methods
		/// <summary>
		/// The constructor subscribes through SubscribeValueGeneric directly, so an override here
		/// runs only for proxies added later, while UnsubscribeValue overrides run both on removal
		/// and in DestroyItems.
		/// </summary>
		protected virtual void SubscribeValue(TransmitterValue<T> value)
		{
			SubscribeValueGeneric(value);
		}

		/// <summary>
		/// Must detach exactly the handlers SubscribeValueGeneric attaches, or removed values keep
		/// calling into this facade.
		/// </summary>
		protected virtual void UnsubscribeValue(TransmitterValue<T> value)
		{
			value.IrrelevantChanged -= OnIrrelevantChanged;
			value.NotEquippedChanged -= OnNotEquippedChanged;
			value.ReadOnlyChanged -= OnReadonlyChanged;
			value.ValueChanged -= OnValueChanged;
			value.ErrorMessagesChanged -= OnErrorMessagesChanged;
			value.DiffersFromDefaultValueChanged -= OnDiffersFromDefaultValueChanged;
			value.HasDifferencesChanged -= OnHasDifferencesChanged;
			value.DifferencesChanged -= OnDifferencesChanged;
		}

		private void SynchronizeValue(P proxy)
		{
			var prox = m_GetTransmitterValue(proxy);
			// Pushes the cached value, not the first proxy's live value, into the new proxy's
			// value.
			prox.Value = m_Value;
		}

		protected void UpdateCachedValue()
		{
			// Throws if there are no proxies.
			m_Value = m_GetTransmitterValue(m_Proxies.First()).Value;
		}
		#endregion

		private void SubscribeValueGeneric(TransmitterValue<T> value)
		{
			value.IrrelevantChanged += OnIrrelevantChanged;
			value.NotEquippedChanged += OnNotEquippedChanged;
			value.ReadOnlyChanged += OnReadonlyChanged;
			value.ValueChanged += OnValueChanged;
			value.ErrorMessagesChanged += OnErrorMessagesChanged;
			value.DiffersFromDefaultValueChanged += OnDiffersFromDefaultValueChanged;
			value.HasDifferencesChanged += OnHasDifferencesChanged;
			value.DifferencesChanged += OnDifferencesChanged;
		}

		private void OnErrorMessagesChanged(object sender, EventArgs e)
		{
			if (ErrorMessagesChanged != null) ErrorMessagesChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Returns a snapshot array, so loops that write to values iterate a fixed set even if the
		/// collection changes meanwhile.
		/// </summary>
		private TransmitterValue<T>[] GetTransmitterValues()
		{
			return Proxies.Select(m_GetTransmitterValue).ToArray();
		}

		private void SubscribeGeneric()
		{
			var transmitterValues = GetTransmitterValues();
			foreach (var t in transmitterValues)
				SubscribeValueGeneric(t);
			// Records the proxies subscribed here so a later Reset knows which ones to detach.
			m_SubscribedProxies.AddRange(m_Proxies);
			m_Proxies.CollectionChanged += OnProxiesChanged;
		}

		private IEnumerable<IComparisonEntry> TranslateComparisonEntries(Func<TransmitterValue<T>, IEnumerable<IComparisonEntry>> getComparisonEntries)
		{
			foreach(var proxy in Proxies)
			{
				// Each entry is translated together with the name of the proxy it came from.
				var packageName = proxy.LocalizedName;
				var val = GetTransmitterValue(proxy);
				var comparisons = getComparisonEntries(val);
				foreach (var c in comparisons)
					yield return ComparisonEntry.Translate(Container, packageName, c);
			}
		}

		#region members
		private readonly ITransmitterItemContainer m_Container;
		private readonly ObservableCollection<P> m_Proxies;
		/// <summary>
		/// Proxies whose values currently carry this facade's handlers; needed because a Reset
		/// event carries no old items.
		/// </summary>
		private readonly List<P> m_SubscribedProxies = new List<P>();
		private bool m_IsChanged;
		private bool m_IsReadonly;
		private bool m_IsIrrelevant;
		private bool m_IsNotEquipped;
		private readonly bool m_HasDefaultValue;
		private readonly bool m_HasMinMaxValues;
		private bool m_HasDifferences;
	    private readonly Func<P, TransmitterValue<T>> m_GetTransmitterValue;
		#endregion

		#region explicit members
		/// <summary>
		/// Set from the first proxy at construction and by UpdateCachedValue; returned by Value
		/// unless the first value is virtual.
		/// </summary>
		private T m_Value;
		private readonly T m_DefaultValue;
		#endregion
	}
}
