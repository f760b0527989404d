/*
 * Maintains a node in a tree of transmitter items: it tracks which of its items are changed or
 * differ, aggregates those flags, and reports them upward to the parent container it was
 * constructed with. Items enter and leave through AddItem and RemoveItem. These also index
 * matchable values and child containers by CompareId and tell a bound IContainerMatch about each
 * change. Bind attaches a match, builds this container's own comparison entry and the entries for
 * items missing here, then computes HasDifferences; Unbind discards all of that. ComparisonResults
 * and Differences walk the tree recursively in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup;
using LordeNo.Logic.Models.Setup.Common;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Logic
{
	/// <summary>
	/// Implements ITransmitterItemContainer, so an instance is both a parent that receives the
	/// Item*Changed callbacks from its items and an item that reports to its own parent. The only
	/// constructor is protected, so instances come from derived types.
	/// </summary>
	public class TransmitterItemContainerBase : ITransmitterItemContainer
	{
        /// <summary>
        /// RemoveRules clears this collection; AddRules only forwards to the items and adds nothing
        /// here.
        /// </summary>
        internal readonly Rules Rule = new Rules();

        /// <summary>
        /// Cached per-item flags, written by ItemIsChangedChanged and ItemHasDifferencesChanged, so
        /// aggregates can be recomputed without querying the items again.
        /// </summary>
        protected class ItemState
        {
            public bool IsChanged { get; set; }
            public bool HasDifferences { get; set; }
        }

        private LocalizationInfo m_NameLocalizationInfo;
        /// <summary>
        /// Serves as CompareId and therefore as the key under which the parent indexes this
        /// container in its m_ChildContainers.
        /// </summary>
        private string m_Id;
        private bool m_IsChanged;
        private bool m_HasDifferences;
        /// <summary>
        /// Parent container; the constructor rejects null, so upward notifications can call it
        /// without checks.
        /// </summary>
        private readonly ITransmitterItemContainer m_Container;
        /// <summary>
        /// Holds every added item, keyed by reference, including items whose CompareId was rejected
        /// as a duplicate in AddItem.
        /// </summary>
        private readonly Dictionary<ITransmitterItem, ItemState> m_TransmitterItems;
        /// <summary>
        /// Holds only matchable values, keyed by CompareId; every value here is also a key of
        /// m_TransmitterItems.
        /// </summary>
        private readonly Dictionary<string, IMatchableTransmitterValue> m_Values;
        private readonly Dictionary<string, ITransmitterItemContainer> m_ChildContainers;
        /// <summary>
        /// Non-null only between Bind and Unbind; the other methods use it as the "is bound" test.
        /// </summary>
        private IContainerMatch<IMatchableTransmitterValue> m_ContainerMatch;
        /// <summary>
        /// Length of the bound compare set, passed on when missing-item entries are created.
        /// </summary>
        private int m_CompareSetLength;
        /// <summary>
        /// Null while unbound; UpdateHasDifferences does nothing until Bind sets it.
        /// </summary>
        private ContainerComparisonEntry m_ComparisonEntry;
        /// <summary>
        /// Entries for values that exist in the compare set but not in this container, keyed by
        /// CompareId. AddItem removes an entry when a value with that id arrives.
        /// </summary>
        private readonly Dictionary<string, ValueComparisonEntry> m_MissingValues;
        private readonly Dictionary<string, ContainerComparisonEntry> m_MissingChildContainers;
        /// <summary>
        /// Set by AddItem and RemoveItem while bound; read and then reset by OnDifferencesChanged.
        /// </summary>
        private bool m_PendingItemChange;
        /// <summary>
        /// Invisible containers report no comparison results and never change HasDifferences; per
        /// the comments in OnDifferencesChanged, their parents track their difference state.
        /// </summary>
        private readonly bool m_IsVisible;

        internal static readonly ITransmitterItemContainer Root = new RootTransmitterItemContainer();
        private static readonly Source s_Log = new Source("Logic.TransmitterItemContainerBase");

        /// <summary>
        /// Requires a parent. The id comes from the localization's UniqueValue, or from the runtime
        /// type's full name when no localization is given.
        /// </summary>
        protected TransmitterItemContainerBase(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo = null, bool isVisible = true)
        {
            if (null == container)
            {
                throw new ArgumentNullException("container");
            }

            m_Container = container;
            m_NameLocalizationInfo = nameLocalizationInfo;
            m_IsVisible = isVisible;
            if (null != m_NameLocalizationInfo)
            {
                m_Id = m_NameLocalizationInfo.UniqueValue;
            }
            else
            {
                // With this fallback, two unlocalized children of the same type under one parent
                // share a CompareId, and the parent's AddItem rejects the second one from its
                // child index.
                m_Id = GetType().FullName;
                // Log warning if: no localization information and the container is visible to the user.
                if (isVisible)
                {
                    s_Log.LogWarning(string.Format("ctor: No localization information for type {0} provided - most likely comparison will not work properly!", m_Id));
                }
            }
            m_TransmitterItems = new Dictionary<ITransmitterItem, ItemState>();
            m_Values = new Dictionary<string, IMatchableTransmitterValue>();
            m_ChildContainers = new Dictionary<string, ITransmitterItemContainer>();
            m_MissingValues = new Dictionary<string, ValueComparisonEntry>();
            m_MissingChildContainers = new Dictionary<string, ContainerComparisonEntry>();
            m_IsChanged = false;
        }


		public bool IsChanged
		{
			get { return m_IsChanged; }
		    // IsChangedChanged fires only on a real transition, but the parent is told on every
		    // assignment, so its cached ItemState is rewritten and its own aggregate recomputed
		    // each time.
		    protected set
		    {
                if (m_IsChanged != value)
                {
                    m_IsChanged = value;
                    IsChangedChanged.FireEvent(this);
                }
                m_Container.ItemIsChangedChanged(this, value);
		    }
		}

	    /// <summary>
	    /// Computed live on every read as "any item differs"; nothing is cached, unlike IsChanged.
	    /// </summary>
	    public virtual bool DiffersFromDefaultValue
	    {
            get
            {
                return m_TransmitterItems.Any(item => item.Key.DiffersFromDefaultValue);
            }
	    }

	    public bool HasErrorMessages
	    {
	        // Enumerates ErrorMessages, so the cost grows with the whole subtree.
	        get { return ErrorMessages.Any(); } 
	    }

        public virtual IEnumerable<string> ErrorMessages
        {
            // Flattens the messages of all items in dictionary order; child containers contribute
            // their own flattened messages recursively.
            get { return from transmitteritem in m_TransmitterItems.Keys from error in transmitteritem.ErrorMessages select error; }
        }

	    /// <summary>
	    /// Raised through FireErrorMessagesChanged with the originating item as sender.
	    /// </summary>
	    public event EventHandler ErrorMessagesChanged;


	    public bool HasDifferences
	    {
	        get { return m_HasDifferences; }
	        // Events fire and the parent is notified only when the value actually changes.
	        private set
	        {
                // An invisible container keeps HasDifferences false permanently, so it never
                // contributes to its parent's aggregate through this setter.
                if (!m_IsVisible)
                {
                    return;
                }
                if (m_HasDifferences == value)
	            {
	                return;
	            }

	            m_HasDifferences = value;
	            HasDifferencesChanged.FireEvent(this);
	            m_Container.ItemHasDifferencesChanged(this, value);
	        }
	    }

	    public string LocalizedDescription
	    {
	        get
	        {
	            if (null != m_NameLocalizationInfo)
	            {
	                return m_NameLocalizationInfo.LocalizedDescription;
	            }
	            return string.Empty;
	        }
	    }

	    public string LocalizedName
	    {
	        get
	        {
	            // Without localization the name falls back to the id, which is then the type's
	            // full name.
	            if (null == m_NameLocalizationInfo)
	            {
	                return m_Id;
	            }
	            return m_NameLocalizationInfo.LocalizedString;
	        }
	    }

        public virtual void AddRules()
        {
            foreach (var transmitteritem in m_TransmitterItems.Keys)
            {
                transmitteritem.AddRules();
            }
        }

        /// <summary>
        /// Clears this container's own rules before recursing, so each level clears its own rules.
        /// </summary>
        public virtual void RemoveRules()
        {
            Rule.RemoveAllRules();
            foreach (var transmitteritem in m_TransmitterItems.Keys)
            {
                transmitteritem.RemoveRules();
            }
        }
	    /// <summary>
	    /// False while unbound, or when the index is past the compare set. For example, with two
	    /// compare-set containers, index 2 gives false, and index 1 gives false if that slot is
	    /// null.
	    /// </summary>
	    public bool ExistsCompareItem(int compareIndex)
	    {
	        if (null == m_ComparisonEntry)
	        {
	            return false;
	        }
	        if (compareIndex >= m_ComparisonEntry.CompareSetContainers.Length)
	        {
	            return false;
	        }

	        return ReferenceEquals(null, m_ComparisonEntry.CompareSetContainers[compareIndex]) == false;
	    }

        #region IEditState Members

        public IEditState Parent
        {
            get { return m_Container; }
        }

        /// <summary>
        /// The loops run when the getter is called, but the concatenation is lazy. The order is:
        /// own entry, then plain items, then missing values, then child containers recursively,
        /// then missing child containers. Child containers are taken from m_ChildContainers, so one
        /// rejected as a duplicate id contributes nothing.
        /// </summary>
        public IEnumerable<IComparisonEntry> ComparisonResults
        {
            get
            {
                IEnumerable<IComparisonEntry> result = new IComparisonEntry[] { }; 
                if (!m_IsVisible)
                {
                    return result;
                }
                if (null != m_ComparisonEntry)
                {
                    // Add comparison entry of this container itself.
                    result = result.Concat(new[] { m_ComparisonEntry });
                }
                // Add transmitter items that are not child containers.
                // They will add their comparison entries in the recursive call to
                // to ComparisonResults itself. 
                foreach (var transmitterItem in m_TransmitterItems.Keys.Where(i => !(i is ITransmitterItemContainer)))
                {
                    result = result.Concat(transmitterItem.ComparisonResults);
                }
                // Add value comparison entries for missing values.
                result = result.Concat(m_MissingValues.Values);
                // Add transmitter items that are child containers.
                foreach (var container in m_ChildContainers.Values)
                {
                    result = result.Concat(container.ComparisonResults);
                }
                // Add container comparison entries for missing child containers.
                result = result.Concat(m_MissingChildContainers.Values);
                return result;
            }
        }

	    /// <summary>
	    /// Same order as ComparisonResults. The container's own entry is included only when it has
	    /// differences; missing-item entries are always included because each one is itself a
	    /// difference.
	    /// </summary>
	    public IEnumerable<IComparisonEntry> Differences
	    {
	        get
	        {
                IEnumerable<IComparisonEntry> result = new IComparisonEntry[] { }; 
                if (!m_IsVisible)
                {
                    return result;
                }
                if (null != m_ComparisonEntry && m_ComparisonEntry.HasDifferences)
	            {
	                result = result.Concat(new[] {m_ComparisonEntry});
	            }
	            foreach (var transmitterItem in m_TransmitterItems.Keys.Where(i => !(i is ITransmitterItemContainer)))
	            {
	                result = result.Concat(transmitterItem.Differences);
	            }
	            result = result.Concat(m_MissingValues.Values);
	            foreach (var container in m_ChildContainers.Values)
	            {
	                result = result.Concat(container.Differences);
	            }
	            result = result.Concat(m_MissingChildContainers.Values);
	            return result;
	        }
	    }

        public event EventHandler IsChangedChanged;
        public event EventHandler DiffersFromDefaultValueChanged;
        public event EventHandler HasDifferencesChanged;
        public event EventHandler DifferencesChanged;

        #endregion IEditState Members

        #region Public Methods

        /// <summary>
        /// Builds a new table on each call, rooted at this container.
        /// </summary>
        public IDifferencesTable CalculateDifferences()
	    {
	         return new DifferencesTable(this);
	    }

	    /// <summary>
	    /// Resets IsChanged after the items apply, which also notifies the parent through the
	    /// setter.
	    /// </summary>
	    public virtual void Apply()
	    {
            Helpers.ApplyChanges(m_TransmitterItems.Keys);
			IsChanged = false;
		}

        public virtual void Undo()
        {
            Helpers.UndoChanges(m_TransmitterItems.Keys);
            IsChanged = false;
		}

		public void SetIsReadOnly(bool isReadOnly)
		{
            Helpers.SetIsReadOnly(m_TransmitterItems.Keys, isReadOnly);
		}
        
        /// <summary>
        /// True if any item reports containing the value, so the search reaches into child
        /// containers through their own Contains.
        /// </summary>
        public bool Contains(ITransmitterValueBase value)
        {
           var item = m_TransmitterItems.Keys.FirstOrDefault(i => i.Contains(value));
           return (null != item);
        }
        
        /// <summary>
        /// Items are destroyed recursively first, then the collections are emptied and a bound
        /// match is told through ClearItems.
        /// </summary>
        public virtual void DestroyItems()
        {
            foreach (var transmitteritem in m_TransmitterItems.Keys)
            {
                transmitteritem.DestroyItems();
            }
            ClearItems();
        }

        public virtual void Synchronized()
        {
            foreach (var transmitteritem in m_TransmitterItems.Keys)
            {
                transmitteritem.Synchronized();
            }
        }
     
        public virtual void UpdateUnits()
        {
            foreach (var transmitteritem in m_TransmitterItems.Keys)
            {
                transmitteritem.UpdateUnits();
            }
        }

        #endregion Public Methods

        #region ITransmitterItemContainer Methods
        /// <summary>
        /// Forwards the value unchanged, so value changes bubble up the parent chain.
        /// </summary>
        public virtual void TransmitterValueChanged(ITransmitterValueBase value)
	    {
	        m_Container.TransmitterValueChanged(value);
        }

	    /// <summary>
	    /// Ignores items not registered here. Example: if A is changed and B is not, IsChanged is
	    /// true; when A reports false, UpdateIsChanged yields false, fires IsChangedChanged and
	    /// notifies the parent.
	    /// </summary>
	    public virtual void ItemIsChangedChanged(IEditState item, bool isChanged)
	    {
	        var transmitterItem = item as ITransmitterItem;
	        if (!m_TransmitterItems.Keys.Contains(transmitterItem))
	        {
	            return;
	        }
	        var itemState = m_TransmitterItems[transmitterItem];
	        itemState.IsChanged = isChanged;
	        UpdateIsChanged();
        }

	    /// <summary>
	    /// Fires the event and forwards the live aggregate on every call, even when the aggregate
	    /// is unchanged.
	    /// </summary>
	    public virtual void ItemDiffersFromDefaultValueChanged(IEditState item, bool differsFromDefault)
	    {
	        var transmitterItem = item as ITransmitterItem;
	        if (!m_TransmitterItems.Keys.Contains(transmitterItem))
	        {
	            return;
	        }

	        // No per-item state is kept here; the aggregate over all items is forwarded to the
	        // parent.
	        DiffersFromDefaultValueChanged.FireEvent(this);
	        m_Container.ItemDiffersFromDefaultValueChanged(this, DiffersFromDefaultValue);
        }

	    /// <summary>
	    /// The cached flag is stored even while unbound; UpdateHasDifferences ignores it until Bind
	    /// supplies a comparison entry, then includes it.
	    /// </summary>
	    public void ItemHasDifferencesChanged(IEditState item, bool hasDifferences)
	    {
	        var transmitterItem = item as ITransmitterItem;
	        if (!m_TransmitterItems.Keys.Contains(transmitterItem))
	        {
	            return;
	        }
	        var itemState = m_TransmitterItems[transmitterItem];
            itemState.HasDifferences = hasDifferences;
	        UpdateHasDifferences();
        }

	    /// <summary>
	    /// Any registered item's difference change is re-raised as this container's own
	    /// DifferencesChanged and passed to the parent, so it ripples to the top.
	    /// </summary>
	    public void ItemDifferencesChanged(IEditState item)
	    {
	        var transmitterItem = item as ITransmitterItem;
	        if (!m_TransmitterItems.Keys.Contains(transmitterItem))
	        {
	            return;
	        }
	        OnItemDifferencesChanged();
        }

	    #endregion ITransmitterItemContainer Methods

        #region IMatchableContainer Methods

        #region IItemMatch Methods

        /// <summary>
        /// Drops all match state. Events are raised only if differences were reported before; an
        /// invisible container never reaches that branch because its HasDifferences stays false.
        /// </summary>
        public void Unbind()
        {
            m_ContainerMatch = null;
            m_CompareSetLength = 0;
            m_ComparisonEntry = null;
            m_MissingValues.Clear();
            m_MissingChildContainers.Clear();
            if (HasDifferences)
            {
                HasDifferences = false;
                OnItemDifferencesChanged();
            }
        }

	    public void OnDifferingChanged(bool newValue)
	    {
            // no-op
        }
        public void OnDifferencesChanged()
        {
            // Do not call UpdateMissingItems or UpdateHasDifferences if the container is not bound,
            // for example if an ITransmitterItem has been added, but the container is not bound yet.
            // In this case the update methods will be called at bind time.
            // Furthermore, do not update differences if this container is invisible.
            // The difference state of invisible containers will be updated by their parent containers.
            if (null == m_ContainerMatch || false == m_IsVisible)
            {
                return;
            }
            // First update missing values items. This will also update m_PendingItemChange.
            var differencesChanged = UpdateMissingItems();
            // If a missing item has been updated (future differences) or there are pending item changes
            // (mostly missing items that have now been added), we'll have to update the difference state
            // and fire the differences changed event.
            if (differencesChanged || m_PendingItemChange)
            {
                // HasDifferences fires only on a transition, but OnItemDifferencesChanged always
                // fires here, so listeners re-read Differences even when the flag stays the same.
                UpdateHasDifferences();
                OnItemDifferencesChanged();
            }
            // Ensure that we reset m_PendingItemChange after each call of OnDifferencesChanged!
            m_PendingItemChange = false;
        }

        #endregion IItemMatch Methods

        #region IMatchableContainer<IMatchableTransmitterValue> Members

        /// <summary>
        /// Changes after Rename, which affects how a parent keys this container.
        /// </summary>
        public string CompareId
        {
            get { return m_Id; }
        }

        public IMatchableContainer<IMatchableTransmitterValue> Container
        {
            get { return m_Container; }
        }

        /// <summary>
        /// The order matters. m_CompareSetLength must be set before UpdateMissingItems creates
        /// entries with it, and m_ComparisonEntry must be set before UpdateHasDifferences, which
        /// returns early while it is null. Unlike OnDifferencesChanged, this runs for invisible
        /// containers too.
        /// </summary>
        public void Bind(IContainerMatch<IMatchableTransmitterValue> sink)
        {
            m_ContainerMatch = sink;
            m_CompareSetLength = sink.CompareSet.Length;
            m_ComparisonEntry = ContainerComparisonEntry.FromMatch(sink);
            UpdateMissingItems();
            UpdateHasDifferences();
            if (HasDifferences)
            {
                OnItemDifferencesChanged();
            }
        }

        /// <summary>
        /// Live view of the dictionary's values; later AddItem and RemoveItem calls show through.
        /// </summary>
        public IEnumerable<IMatchableContainer<IMatchableTransmitterValue>> ChildContainers
        {
            get { return m_ChildContainers.Values; }
        }

        /// <summary>
        /// Returns null when no child has that id, because TryGetValue leaves the out value at its
        /// default.
        /// </summary>
        public IMatchableContainer<IMatchableTransmitterValue> GetChildContainerById(string id)
        {
            ITransmitterItemContainer childContainer;
            m_ChildContainers.TryGetValue(id, out childContainer);
            return childContainer;
        }

        public IEnumerable<IMatchableTransmitterValue> Values
        {
            get { return m_Values.Values; }
        }

        /// <summary>
        /// Returns null when no value has that id.
        /// </summary>
        public IMatchableTransmitterValue GetValueById(string id)
        {
            IMatchableTransmitterValue value;
            m_Values.TryGetValue(id, out value);
            return value;
        }

        #endregion IMatchableContainer<IMatchableTransmitterValue> Members

        #endregion IMatchableContainer<IMatchableTransmitterValue> Methods

        #region Protected Methods (don't inline these methods!)

        /// <summary>
        /// Undoes the items without resetting IsChanged, unlike Undo.
        /// </summary>
        protected void UndoChanges()
	    {
            Helpers.UndoChanges(m_TransmitterItems.Keys);
        }

        /// <summary>
        /// The item is always recorded and subscribed. Its CompareId only decides whether it is
        /// also indexed. ItemState starts with the item's IsChanged but HasDifferences false, so
        /// existing differences count only after the item reports them. An item that is both a
        /// value and a container goes through both branches, but a duplicate value id returns
        /// before the container branch.
        /// </summary>
        protected void AddItem(ITransmitterItem item)
        {
            //////////////////////////////////////////////////////////////
            // Add item to m_TransmitterItems list in all cases.
            //////////////////////////////////////////////////////////////

            var itemState = new ItemState { IsChanged = item.IsChanged };
            m_TransmitterItems.Add(item, itemState);
            item.ErrorMessagesChanged += FireErrorMessagesChanged;
            UpdateIsChanged();

            //////////////////////////////////////////////////////////////
            // Handle missing items and matching policy model if item
            // is a transmitter value or a child container.
            //////////////////////////////////////////////////////////////

            var value = item as IMatchableTransmitterValue;
            if (null != value)
            {
                var compareId = value.CompareId;
                if (m_Values.Keys.Contains(compareId))
                {
                    s_Log.LogError(string.Format("AddItem: There is already a value with id {0} registered in container {1}!", compareId, m_Id));
                    return;
                }
                // A value whose id was listed as missing replaces that missing entry.
                if (m_MissingValues.Keys.Contains(compareId))
                {
                    m_MissingValues.Remove(compareId);
                    // Signal that we have to update the container state later.
                    if (null != m_ContainerMatch)
                    {
                        m_PendingItemChange = true;
                    }
                }
                m_Values.Add(value.CompareId, value);
                if (null != m_ContainerMatch)
                {
                    // Lets the bound match pair the new value against the compare set.
                    m_ContainerMatch.ValueAdded(this, value);
                }
            }
            var childContainer = item as ITransmitterItemContainer;
            if (null != childContainer)
            {
                var compareId = childContainer.CompareId;
                if (m_ChildContainers.Keys.Contains(compareId))
                {
                    s_Log.LogError(string.Format("AddItem: There is already a child container with id {0} registered in container {1}!", compareId, m_Id));
                    return;
                }
                // Same handling as for values: an arriving child with a missing id drops its
                // missing entry and, while bound, defers the state update.
                if (m_MissingChildContainers.Keys.Contains(compareId))
                {
                    m_MissingChildContainers.Remove(compareId);
                    // Signal that we have to update the container state later.
                    if (null != m_ContainerMatch)
                    {
                        m_PendingItemChange = true;
                    }
                }
                m_ChildContainers.Add(compareId, childContainer);
                if (null != m_ContainerMatch)
                {
                    m_ContainerMatch.ChildContainerAdded(this, childContainer);
                }
            }
        }

        /// <summary>
        /// For child containers held through their contract interface; they must be transmitter
        /// items.
        /// </summary>
        protected void AddItem(IEditState item)
        {
            // The cast is direct, so an argument that is not an ITransmitterItem throws
            // InvalidCastException.
            AddItem((ITransmitterItem)item);
        }

        /// <summary>
        /// Passes the item's sender and args through unchanged, so subscribers see the item that
        /// raised the change, not this container.
        /// </summary>
        protected void FireErrorMessagesChanged(object sender, EventArgs eventArgs)
        {
            EventHandler handler = ErrorMessagesChanged;
            if (null != handler)
            {
                handler(sender, eventArgs);
            }
        }

        /// <summary>
        /// The item leaves m_TransmitterItems and its ItemState even if it was never registered. No
        /// missing entry is created here; one is created when a later OnDifferencesChanged runs
        /// UpdateMissingItems against the match's differences.
        /// </summary>
        protected void RemoveItem(ITransmitterItem item)
        {
            //////////////////////////////////////////////////////////////
            // Remove item from m_TransmitterItems list in all cases.
            //////////////////////////////////////////////////////////////

            m_TransmitterItems.Remove(item);
            item.ErrorMessagesChanged -= FireErrorMessagesChanged;
            UpdateIsChanged();

            //////////////////////////////////////////////////////////////
            // Handle missing items and matching policy model if item
            // is a transmitter value or a child container.
            //////////////////////////////////////////////////////////////

            var value = item as IMatchableTransmitterValue;
            if (null != value)
            {
                var compareId = value.CompareId;
                // Membership is checked by reference, not by id, so a different value that shares
                // the id is not removed.
                if (m_Values.Values.Contains(value) == false)
                {
                    s_Log.LogError(string.Format("RemoveItem: Attempt to remove non-registered value with id {0} from container {1}!", compareId, m_Id));
                    return;
                }
                m_Values.Remove(compareId);
                if (null != m_ContainerMatch)
                {
                    // The flag is set before the match is notified, so an OnDifferencesChanged
                    // that the match triggers synchronously already sees it.
                    m_PendingItemChange = true;
                    m_ContainerMatch.ValueRemoved(this, value);
                }
            }
            var childContainer = item as ITransmitterItemContainer;
            if (null != childContainer)
            {
                var compareId = childContainer.CompareId;
                if (m_ChildContainers.Values.Contains(childContainer) == false)
                {
                    s_Log.LogError(string.Format("RemoveItem: Attempt to remove non-registered child container with id {0} from container {1}!", compareId, m_Id));
                    return;
                }
                m_ChildContainers.Remove(compareId);
                if (null != m_ContainerMatch)
                {
                    m_PendingItemChange = true;
                    m_ContainerMatch.ChildContainerRemoved(this, childContainer);
                }
            }
        }

        /// <summary>
        /// Only the item collections are emptied; the missing-item entries and the comparison entry
        /// stay until Unbind.
        /// </summary>
        protected void ClearItems()
        {
            m_TransmitterItems.Clear();
            m_Values.Clear();
            m_ChildContainers.Clear();
            if (null != m_ContainerMatch)
            {
                m_ContainerMatch.Cleared(this);
            }
        }

        /// <summary>
        /// The child is keyed by CompareId, which renameAction changes, so it is removed under the
        /// old id, renamed, then added under the new id. A bound match sees a removal followed by
        /// an addition. If the new id collides, the child stays out of the index, while the match
        /// has seen only the removal.
        /// </summary>
        protected void RenameContainerItem(ITransmitterItemContainer item, Action renameAction)
        {
            if (false == m_ChildContainers.ContainsKey(item.CompareId))
            {
                s_Log.LogWarning(string.Format("RenameContainerItem - Container {0} does not contain child container {1}", m_Id, item.CompareId));
                return;
            }
            m_ChildContainers.Remove(item.CompareId);
            if (null != m_ContainerMatch)
            {
                m_ContainerMatch.ChildContainerRemoved(this, item);
            }

            renameAction();

            if (m_ChildContainers.Keys.Contains(item.CompareId))
            {
                s_Log.LogError(string.Format("AddItem: There is already a child container with id {0} registered in container {1}!", item.CompareId, m_Id));
                return;
            }
            m_ChildContainers.Add(item.CompareId, item);
            if (null == m_ContainerMatch)
            {
                return;
            }
            m_ContainerMatch.ChildContainerAdded(this, item);
        }

        #endregion Protected Methods (don't inline these methods!)

        #region Internal Methods

        internal LocalizationInfo GetLocalizationInfo()
        {
            return m_NameLocalizationInfo;
        }

        /// <summary>
        /// Goes through the setter, so events and the parent notification happen as usual.
        /// </summary>
        internal void SetIsChanged(bool isChanged)
        {
	        IsChanged = isChanged;
        }

        /// <summary>
        /// Requires a non-null localization. A parent indexes this container by its old id, so a
        /// registered child should be renamed inside its parent's RenameContainerItem action.
        /// </summary>
        internal void Rename(LocalizationInfo localization)
        {
            m_NameLocalizationInfo = localization;
            m_Id = localization.UniqueValue;
        }

        #endregion Internal Members

        #region Private Methods

        private void UpdateIsChanged()
        {
            // Assigns on every call, so the parent is notified every time even if nothing changed.
            IsChanged = m_TransmitterItems.Keys.Any(i => m_TransmitterItems[i].IsChanged);
        }

        private void OnItemDifferencesChanged()
        {
            DifferencesChanged.FireEvent(this);
            m_Container.ItemDifferencesChanged(this);
        }
        
        private void UpdateHasDifferences()
        {
            // While unbound the flag keeps its last value, which is false after Unbind.
            if (null == m_ComparisonEntry)
            {
                return;
            }

            // The flag is the OR of four sources. For example, an own entry without differences
            // plus one missing value gives true.
            var hasDifferences = m_ComparisonEntry.HasDifferences;
            hasDifferences = hasDifferences || (0 != m_MissingValues.Count);
            hasDifferences = hasDifferences || (0 != m_MissingChildContainers.Count);
            hasDifferences = hasDifferences || m_TransmitterItems.Keys.Any(i => m_TransmitterItems[i].HasDifferences);
            HasDifferences = hasDifferences;
        }

        /// <summary>
        /// The match's Differences are filtered to missing-item differences whose
        /// ReferenceContainer is this instance; differences that name another container are
        /// skipped. Entries are only created or updated here, never removed. Returns true if any
        /// entry was touched.
        /// </summary>
        private bool UpdateMissingItems()
        {
            bool result = false;
            // Handle missing values.
            var differences1 = m_ContainerMatch.Differences.Where(d => DifferenceType.MissingValue == d.DifferenceType);
            // The casts rely on each DifferenceType matching its interface: MissingValue for value
            // differences, MissingChildContainer for container differences.
            var differences2 = differences1.Where(d => ReferenceEquals(this, ((IMissingValueDifference<IMatchableTransmitterValue>)d).ReferenceContainer));
            foreach (var difference in differences2)
            {
                var missingValueDifference = (IMissingValueDifference<IMatchableTransmitterValue>)difference;
                // The update runs before the OR, so every difference is processed even after
                // result is already true.
                var result2 = UpdateMissingReferenceValue(missingValueDifference);
                result = result || result2;
            }
            // Handle missing containers.
            var differences3 = m_ContainerMatch.Differences.Where(d => DifferenceType.MissingChildContainer == d.DifferenceType);
            var differences4 = differences3.Where(d => ReferenceEquals(this, ((IMissingChildContainerDifference<IMatchableTransmitterValue>)d).ReferenceContainer));
            foreach (var difference in differences4)
            {
                var missingChildContainerDifference = (IMissingChildContainerDifference<IMatchableTransmitterValue>)difference;
                var result2 = UpdateMissingReferenceChildContainer(missingChildContainerDifference);
                result = result || result2;
            }
            return result;
        }

        /// <summary>
        /// One entry per missing CompareId collects that value from each compare-set member, at its
        /// MatchIndex. Example: with m_CompareSetLength 3 and value X present in members 0 and 2,
        /// the first difference creates the entry and the second updates slot 2. If a slot already
        /// holds the same reference, the method returns false.
        /// </summary>
        private bool UpdateMissingReferenceValue(IMissingValueDifference<IMatchableTransmitterValue> difference)
        {
            var missingValue = difference.MissingValue;
            var compareId = missingValue.CompareId;
            ValueComparisonEntry entry;
            var found = m_MissingValues.TryGetValue(compareId, out entry);
            if (found)
            {
                if (ReferenceEquals(entry.CompareSetValues[difference.MatchIndex], missingValue))
                {
                    return false;
                }
                entry.Update(difference);
            }
            else
            {
                entry = ValueComparisonEntry.FromMissingValue(difference, m_CompareSetLength);
                m_MissingValues.Add(compareId, entry);
            }
            return true;
        }

        /// <summary>
        /// Mirrors UpdateMissingReferenceValue for child containers: entries are keyed by
        /// CompareId, a slot that already holds the same reference gives false, and any other case
        /// creates or updates the entry and returns true.
        /// </summary>
        private bool UpdateMissingReferenceChildContainer(IMissingChildContainerDifference<IMatchableTransmitterValue> difference)
        {
            var missingChildContainer = difference.MissingChildContainer;
            var compareId = missingChildContainer.CompareId;
            ContainerComparisonEntry entry;
            var found = m_MissingChildContainers.TryGetValue(compareId, out entry);
            if (found)
            {
                if (ReferenceEquals(entry.CompareSetContainers[difference.MatchIndex], missingChildContainer))
                {
                    return false;
                }
                entry.Update(difference);
            }
            else
            {
                entry = ContainerComparisonEntry.FromMissingValue(difference, m_CompareSetLength);
                m_MissingChildContainers.Add(compareId, entry);
            }
            return true;
        }

        #endregion Private Methods
    }
}
