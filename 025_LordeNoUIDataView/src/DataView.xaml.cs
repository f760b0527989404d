/*
 * Keeps a DataGrid's horizontal scroll position fixed while Up, Down, PageUp or PageDown move
 * through rows, and stops mouse presses inside the rows from scrolling the clicked cell into view.
 * The Loaded handler wires everything up. It clears the selection whenever the grid's default
 * collection view reports a change, restyles the first Button on the first-child chain and
 * swallows its left press, and hooks the scroll content presenter and scroll viewer. A navigation
 * key records the current horizontal offset. ScrollChanged pushes the offset back to that value
 * until a 500 ms one-shot timer, restarted by each further key press, clears it.
 */
using System;
using System.Collections.Specialized;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace LordeNo.UI.DataView
{
	/// <summary>
	/// Interaction logic for DataView.xaml
	/// </summary>
	public partial class DataView : UserControl, IDisposable
	{
		private DataGrid m_Grid;
		private ScrollViewer m_GridScrollViewer;
		/// <summary>
		/// One-shot timer whose callback clears the recorded offset; it is replaced, not reused, on
		/// every restart.
		/// </summary>
		private Timer m_KeyNavigationResetTimer;
		/// <summary>
		/// Horizontal offset to hold during key navigation; null means no navigation is in progress
		/// and scrolling is free.
		/// </summary>
		private double? m_KeyNavigationOldHorizontalOffset;
		/// <summary>
		/// Set by a mouse press and consumed by the next bring-into-view request, so each press
		/// cancels at most one request.
		/// </summary>
		private bool m_SkipNextBringIntoView;

		public DataView()
		{
			InitializeComponent();
		}

		public void Dispose()
		{ 
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Only the timer needs releasing; the event subscriptions made in Loaded are left in
			// place.
			if (disposing && m_KeyNavigationResetTimer != null)
			{
				m_KeyNavigationResetTimer.Dispose();
			}
		}

		private void m_DataTable_Loaded(object sender, RoutedEventArgs e)
		{
			m_Grid = sender as DataGrid;
			UnselectAll();
			if (m_Grid != null)
			{
				// The default view is shared for the grid's Items, so regrouping or reloading
				// raises CollectionChanged here.
				var CollectionView = ((CollectionView)CollectionViewSource.GetDefaultView(m_Grid.Items));
				((INotifyCollectionChanged)CollectionView).CollectionChanged += DataView_CollectionChanged;
			}

			// Find SelectAll button and edit to our prefered template
			var depObj = sender as DependencyObject;
			// Descends through child 0 at each level until a Button is reached; if a null child
			// turns up, the whole handler returns and the hooks below are not attached.
			while (!(depObj is Button))
			{
				depObj = VisualTreeHelper.GetChild(depObj, 0);
				if (depObj == null) { return; }
			}
			var btnSelectButton = depObj as Button;
			if (btnSelectButton != null)
			{
				var template = Resources["SelectAllButtonTemplate"];
				btnSelectButton.Template = template as ControlTemplate;
				btnSelectButton.PreviewMouseLeftButtonDown += SelectAllButton_PreviewMouseLeftButtonDown;
			}
			

			// Find ScrollContentPresenter
			var scrollContentPresenter = this.FindVisualChild<ScrollContentPresenter>(sender as DependencyObject);
			scrollContentPresenter.PreviewMouseLeftButtonDown += ScrollContentPresenter_PreviewMouseLeftButtonDown;
			scrollContentPresenter.PreviewMouseRightButtonDown += ScrollContentPresenter_PreviewMouseRightButtonDown;
			scrollContentPresenter.PreviewKeyDown += ScrollContentPresenter_PreviewKeyDown;
			scrollContentPresenter.RequestBringIntoView += ScrollContentPresenter_RequestBringIntoView;

			// Find ScrollViewer
			m_GridScrollViewer = this.FindVisualChild<ScrollViewer>(sender as DependencyObject);
			if (m_GridScrollViewer == null)
			{
				return;
			}
			m_GridScrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
			// Starts with no held offset, so ordinary scrolling is not reverted.
			m_KeyNavigationOldHorizontalOffset = null;
		}

		private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if (!m_KeyNavigationOldHorizontalOffset.HasValue)
			{
				return;
			}

			// Restoring the offset raises ScrollChanged again; this equality check stops that
			// second event from scrolling once more.
			if (m_GridScrollViewer.HorizontalOffset == m_KeyNavigationOldHorizontalOffset.Value)
			{
				return;
			}
			
			m_GridScrollViewer.ScrollToHorizontalOffset(m_KeyNavigationOldHorizontalOffset.Value);
		}

		// Datagrid grouping changed (or reload collection)
		private void DataView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UnselectAll();
		}

		private void SelectAllButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			e.Handled = true;
		}

		private void ScrollContentPresenter_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			m_SkipNextBringIntoView = true;
		}

		private void ScrollContentPresenter_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			m_SkipNextBringIntoView = true;
		}

		private void ScrollContentPresenter_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// While an offset is held, any key only extends the hold, so the first recorded offset
			// is kept through a burst of key presses.
			if (m_KeyNavigationOldHorizontalOffset.HasValue)
			{
				ResetKeyNavigationTimer();
				return;
			}

			if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Next || e.Key == Key.Prior/* PageUp or PageDown */)
			{
				m_KeyNavigationOldHorizontalOffset = m_GridScrollViewer.HorizontalOffset;
				ResetKeyNavigationTimer();
			}
		}

		private void ScrollContentPresenter_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
		{
			if (!m_SkipNextBringIntoView)
			{
				return;
			}
			// Marking the request handled stops the presenter from scrolling the pressed cell into
			// view.
			e.Handled = true;
			m_SkipNextBringIntoView = false;
		}

		private void UnselectAll()
		{
			if (m_Grid == null)
			{
				return;
			}
			m_Grid.UnselectAll();
		}

		private T FindVisualChild<T>(DependencyObject depObj) where T : DependencyObject
		{
			if (depObj != null)
			{
				for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
				{
					var child = VisualTreeHelper.GetChild(depObj, i);

					// Depth-first search: it returns the first match in child order, checking a
					// node before its descendants.
					if (child != null && child is T)
						return (T)child;

					var childOfChild = FindVisualChild<T>(child);
					if (childOfChild != null) { return childOfChild; }
				}
			}
			return null;
		}

		private void ResetKeyNavigationTimer()
		{
			if (m_KeyNavigationResetTimer != null)
			{
				m_KeyNavigationResetTimer.Dispose();
			}

			// A due time of 500 ms with an infinite period fires once; after that the held offset
			// is released.
			m_KeyNavigationResetTimer = new Timer(KeyNavigationTimerCallback, null, 500, Timeout.Infinite);
		}

		private void KeyNavigationTimerCallback(object state)
		{
			// System.Threading.Timer runs this on a thread-pool thread, not the UI dispatcher.
			m_KeyNavigationOldHorizontalOffset = null;
		}
	}
}
