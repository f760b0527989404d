using System;
using System.Collections;
using System.Collections.Generic;

namespace LordeNo.UI.DataView
{
	/// <summary>
	/// Serves the items of a virtualized list: the total count and one page of items at a time.
	/// </summary>
	public interface IItemsProvider<T>
	{
		int FetchCount();

		IList<T> FetchRange(int startIndex, int count);
	}

	/// <summary>
	/// Read-only list over an IItemsProvider that fetches the count once and the items page by page
	/// (PageSize items) when a row is first read, so a grid only builds the rows it shows. Fetched
	/// pages are kept.
	/// </summary>
	public class VirtualizingCollection<T> : IList<T>, IList
	{
		private readonly Dictionary<int, IList<T>> m_Pages = new Dictionary<int, IList<T>>();
		private int m_Count = -1;

		public VirtualizingCollection(IItemsProvider<T> itemsProvider, int pageSize)
		{
			ItemsProvider = itemsProvider;
			PageSize = pageSize;
		}

		public IItemsProvider<T> ItemsProvider { get; private set; }

		public int PageSize { get; private set; }

		public int Count
		{
			get
			{
				if (m_Count < 0)
				{
					m_Count = ItemsProvider.FetchCount();
				}
				return m_Count;
			}
		}

		public T this[int index]
		{
			get
			{
				int pageIndex = index / PageSize;
				int pageOffset = index % PageSize;
				IList<T> page;
				if (!m_Pages.TryGetValue(pageIndex, out page))
				{
					page = ItemsProvider.FetchRange(pageIndex * PageSize, PageSize);
					m_Pages[pageIndex] = page;
				}
				// A short page (the provider stopped early) gives the default value.
				return pageOffset < page.Count ? page[pageOffset] : default(T);
			}
			set { throw new NotSupportedException(); }
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}

		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
			{
				yield return this[i];
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		// Items are not compared: the grid only needs the count and the indexer.
		public int IndexOf(T item)
		{
			return -1;
		}

		int IList.IndexOf(object value)
		{
			return -1;
		}

		public bool Contains(T item)
		{
			return false;
		}

		bool IList.Contains(object value)
		{
			return false;
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			throw new NotSupportedException();
		}

		void ICollection.CopyTo(Array array, int index)
		{
			throw new NotSupportedException();
		}

		public bool IsReadOnly { get { return true; } }

		bool IList.IsFixedSize { get { return false; } }

		object ICollection.SyncRoot { get { return this; } }

		bool ICollection.IsSynchronized { get { return false; } }

		public void Add(T item) { throw new NotSupportedException(); }

		int IList.Add(object value) { throw new NotSupportedException(); }

		public void Insert(int index, T item) { throw new NotSupportedException(); }

		void IList.Insert(int index, object value) { throw new NotSupportedException(); }

		public bool Remove(T item) { throw new NotSupportedException(); }

		void IList.Remove(object value) { throw new NotSupportedException(); }

		public void RemoveAt(int index) { throw new NotSupportedException(); }

		public void Clear() { throw new NotSupportedException(); }
	}
}
