using System;
using System.Collections.Generic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.MatchEngine
{
	/// <summary>
	/// Base class for item matches.
	/// </summary>
	internal abstract class ItemMatch<V> :
		IItemMatch<V>, IDisposable
		where V : class, IMatchableValue<V>
	{
		/// <summary>
		/// Default erstellen.
		/// </summary>
		public ItemMatch(ContainerMatch<V> container, IMatchableItem<V> reference)
		{
			m_Container = container;
			m_Reference = reference;
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~ItemMatch()
		{
			Dispose(false);
		}

		#region IDisposable Members

		/// <summary>
		/// dispose the item
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion IDisposable Members

		#region internals

		/// <summary>
		/// m_Disposed
		/// </summary>
		private bool m_Disposed;
		/// <summary>
		/// worker function for disposing
		/// </summary>
		/// <param name="disposing"></param>
		private void Dispose(bool disposing)
		{
			// The finalizer path stops here, so Destruct runs only from an explicit Dispose and
			// the finalizer never touches the container or the item.
			if (!disposing)
				return;
			if (m_Disposed)
				return;

			// Set before Destruct, so a second or re-entrant Dispose returns early and Unbind runs
			// at most once.
			m_Disposed = true;

			Destruct();
		}

		/// <summary>
		/// disconnect from data objects
		/// </summary>
		protected virtual void Destruct()
		{
			// Container returns null once disposed.
			m_Container = null;

			if (m_Reference != null) {
				m_Reference.Unbind();
				m_Reference = null;
			}
		}

		/// <summary>
		/// m_Container
		/// </summary>
		private ContainerMatch<V> m_Container;

		/// <summary>
		/// m_Reference
		/// </summary>
		private IMatchableItem<V> m_Reference;

		/// <summary>
		/// m_Differing
		/// </summary>
		private bool m_Differing;

		/// <summary>
		/// Update the differjng flag and notify subscribers.
		/// </summary>
		/// <param name="differing"></param>
		protected void UpdateDiffering(bool differing)
		{
			// Notifies only on a real change; the flag starts false, so an initial
			// UpdateDiffering(false) sends nothing.
			if (differing == m_Differing)
				return;

			// Stored before notifying, so handlers reading Differing see the new value.
			m_Differing = differing;

			// After Destruct both fields are null, so later updates change the flag silently.
			IMatchableItem<V> item = m_Reference;
			if (item != null)
				item.OnDifferingChanged(differing);

			ContainerMatch<V> container = m_Container;
			if (container != null)
				container.ChildDifferingChanged(this, differing);
		}

		/// <summary>
		/// The number or type of differences has changed.
		/// </summary>
		protected void DifferencesChanged()
		{
			IMatchableItem<V> item = m_Reference;
			if (item != null)
				item.OnDifferencesChanged();

			ContainerMatch<V> container = m_Container;
			if (container != null)
				container.DifferencesChanged();
		}

		#endregion internals


		#region IItemMatch Members

		/// <summary>
		/// The match is pointless if false
		/// </summary>
		public bool Differing
		{ get { return m_Differing; } }

		/// <summary>
		/// IEnumerable<IDifference> Differences
		/// </summary>
		public abstract IEnumerable<IDifference> Differences
		{ get; }

		/// <summary>
		/// The container this match belongs to
		/// </summary>
		public IContainerMatch<V> Container
		{ get { return m_Container; } }

		#endregion IItemMatch Members
	}
}
