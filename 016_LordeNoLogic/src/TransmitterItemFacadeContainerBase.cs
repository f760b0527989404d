/*
 * Keeps a container's items as an observable collection of proxies. Adding or removing a proxy
 * first runs a virtual child hook, then changes the collection, then rebuilds the rules with
 * RemoveRules followed by AddRules, so that they match the new proxy set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Localization;

namespace LordeNo.Logic
{
	/// <summary>
	/// Base class for item containers, that use a collection of proxies, e.g.
	/// CAG, CDG, PAG.
	/// </summary>
	public abstract class TransmitterItemFacadeContainerBase<T> : TransmitterItemContainerBase
	{
		protected ObservableCollection<T> ProxyCollection { get; private set; }

		protected TransmitterItemFacadeContainerBase(LordeNo.Logic.Contracts.ITransmitterItemContainer container,
			IEnumerable<T> proxies, LocalizationInfo nameLocalizationInfo = null)
			: base(container, nameLocalizationInfo, true)
		{
			ProxyCollection = new ObservableCollection<T>(proxies);
		}

		/// <summary>
		/// Child proxies go first, then the proxy itself. The rules are rebuilt even if the proxy
		/// was not in the collection.
		/// </summary>
		public void RemoveProxy(T proxy)
		{
			RemoveChildProxies(proxy);
			ProxyCollection.Remove(proxy);
			RemoveRules();
			AddRules();
		}

		public void AddProxy(T proxy)
		{
			AddChildProxies(proxy);
			ProxyCollection.Add(proxy);
			RemoveRules();
			AddRules();
		}

		/// <summary>
		/// Empty by default; subclasses override it to detach nested proxies.
		/// </summary>
		public virtual void RemoveChildProxies(T proxy)
		{
		}

		public virtual void AddChildProxies(T proxy)
		{
		}

		/// <summary>
		/// The proxies are cleared before the base class destroys its items.
		/// </summary>
		public override void DestroyItems()
		{
			Helpers.ClearProxyCollection(ProxyCollection);
			base.DestroyItems();
		}
	}
}
