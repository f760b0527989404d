/*
 * Backs a tab that shows the active data set's measurement series as a paged grid, with one column
 * per series the channel filter leaves visible. SetTableData rebuilds the columns, the items
 * provider and the virtualizing collection. It runs on every channel change, on lazy
 * initialization, on re-initialization after a deferred range change, and from a debounce timer
 * after a range change while the tab is active. CSV export and clipboard copy run on separate STA
 * threads and report back on the dispatcher, with IsExporting true until they finish.
 */
namespace LordeNo.UI.DataView {
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using System.Windows;
	using System.Linq;
	using System.Windows.Input;
	using System.Windows.Threading;

	using LordeNo.Localization;
	using LordeNo.UI.Common;

	public class DataViewModel : TabViewModelBase, IDisposable {
		/// <summary>
		/// Rows per page handed to the VirtualizingCollection built in SetTableData.
		/// </summary>
		private const int PageSize = 50;

		private readonly ChannelSelectionViewModel m_ChannelFilter;
		private bool m_IsConfigurationExpanded;
		private bool m_IsExportExpanded;

		private VirtualizingCollection<GridRowViewModel> m_MeasurementData;
		private bool m_IsExporting;

		/// <summary>
		/// Stays 0 unless the resource dictionary supplies a double, in which case
		/// VariableColumnsWidth is 0 too.
		/// </summary>
		private readonly double m_QuantityColumnWidth;
		private ItemsProvider m_ItemsProvider;

		private Timer m_TriggerUpdateTimer;
		/// <summary>
		/// Set when the range changes while the tab is inactive; ReInitialize consumes and clears
		/// it.
		/// </summary>
		private bool m_UpdatePending;


		public DataViewModel(ChannelSelectionViewModel channelFilter)
			: base(TabTypes.MeasurementData, TabUpdateType.DataSet, () => LordeNo.Localization.UI.UI.DataView, true, false, false) {
			m_ChannelFilter = channelFilter;
			// The rebuild runs immediately on every channel change, whether or not the tab is
			// active.
			m_ChannelFilter.ChannelChanged += (sender, args) => SetTableData();
			m_UpdatePending = false;
			Application app = Application.Current;

			Console.WriteLine(app);

			var dictionary = new ResourceDictionary {Source = new Uri("/LordeNo.UI.DataView;component/DataViewDictionary.xaml", UriKind.RelativeOrAbsolute)};
			var value = dictionary["QuantityColumnWidth"];
			// A missing key or a non-double value leaves the width at its default.
			if (value is double)
				m_QuantityColumnWidth = (double)value;

			DataExport = new DataExportViewModel();
			DataExport.ExportData += DataExport_Export;

			CopyDataToClipboardCommand = new RelayCommand(OnCopyDataToClipboard, Logic.ApplicationReportManager);
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) {
			if (disposing) {
				if (m_TriggerUpdateTimer != null)
					m_TriggerUpdateTimer.Dispose();
			}
		}


		public bool IsConfigurationExpanded {
			get { return m_IsConfigurationExpanded; }
			set {
				if (value != m_IsConfigurationExpanded) {
					m_IsConfigurationExpanded = value;
					OnPropertyChanged(() => IsConfigurationExpanded);
				}
			}
		}

		public bool IsExportExpanded {
			get => m_IsExportExpanded;
            set {
				if (value == m_IsExportExpanded)
					return;
				m_IsExportExpanded = value;
				OnPropertyChanged(() => IsExportExpanded);
			}
		}

		public VirtualizingCollection<GridRowViewModel> MeasurementData {
			get { return m_MeasurementData; }
			private set {
				if (m_MeasurementData == value) return;
				m_MeasurementData = value;
				OnPropertyChanged(() => MeasurementData);
			}
		}

		public bool IsExporting {
			get { return m_IsExporting; }
			private set {
				if (value == m_IsExporting) return;
				m_IsExporting = value;
				OnPropertyChanged(() => IsExporting);
			}
		}

		/// <summary>
		/// Depends on the filter installed by SetTableData; SetTableData raises its change
		/// notification right after replacing that filter.
		/// </summary>
		public bool IsAnyChannelActive {
			get { return ActiveDataSet.MeasurementSeriesView.OfType<SeriesOfMeasurementViewModel>().Any(); }
		}

		public int VariableColumnsWidth { get; private set; }

		public List<GridHeaderQuantityViewModel> VariableColumns { get; private set; }

		public DataExportViewModel DataExport { get; private set; }

		public ICommand CopyDataToClipboardCommand { get; private set; }

		#region [UserInterfaceMethods]
		public override void WriteConfiguration() {
			// Returns early unless the tab has reached the LazyInitialized state.
			if (InitializationState != InitializeState.LazyInitialized)
				return;

			var current = CurrentConfig.DataView;

			current.IsConfigurationExpanded = IsConfigurationExpanded;
			current.IsExportDataExpanded = IsExportExpanded;
		}
		#endregion [UserInterfaceMethods]

		#region [TabViewModelBaseImplementation]
		protected override void Reset() {
			// Assigns the fields directly, so no PropertyChanged is raised for MeasurementData
			// here.
			m_ItemsProvider = null;
			m_MeasurementData = null;
		}

		protected override void LazyInitialize() {
			var config = CurrentConfig.DataView;

			IsConfigurationExpanded = config.IsConfigurationExpanded;
			IsExportExpanded = config.IsExportDataExpanded;

			SetTableData();
		}

		protected override void ReInitialize() {
			// Rebuilds only if SelectedRangeChanged recorded a change while the tab was inactive.
			if (!m_UpdatePending)
				return;

			SetTableData();
			m_UpdatePending = false;
		}

		public override void SelectedRangeChanged() {
			// An inactive tab only marks the update as pending; ReInitialize performs it later.
			if (!IsActive) {
				m_UpdatePending = true;
				return;
			}

			UpdateTableDataLazy();
		}
		#endregion [TabViewModelBaseImplementation]

		#region [DataExportHandling]
		private void DataExport_Export(object sender, ExportDataEventArgs e) {
			IsExporting = true;
			// IsExporting is set before the thread starts, and the write runs off the UI thread.
			var t = new Thread(() => DataExportAsync(e.FileName));
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
		}

		private void DataExportAsync(string fileName) {
			bool success = ActiveDataSet.DataSet.Statistics.WriteCSVData(fileName);

			// BeginInvoke returns the result to the dispatcher asynchronously, so IsExporting and
			// the error box are handled there.
			BeginInvoke(new System.Action(() => {
				IsExporting = false;
				if (!success) {
					string message = LordeNo.Localization.UI.UI.CommonCSVExportFailed;
					Style errorStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
					MessageBoxHelper.ShowMessageBox(message, LordeNo.Localization.UI.UI.CommonLordeNo, MessageBoxButton.OK, MessageBoxImage.Hand, errorStyle, MessageBoxResult.None);
				}
			}), DispatcherPriority.Normal, null);
		}
		#endregion [DataExportHandling]

		#region [Clipboard handling]
		private void OnCopyDataToClipboard() {
			IsExporting = true;
			// Clipboard access needs an STA thread, hence the explicit apartment state.
			var t = new Thread(CopyToClipboardAsync);
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
		}

		private void CopyToClipboardAsync() {
			bool success = ActiveDataSet.DataSet.Statistics.CopyCSVDataToClipboard();

			BeginInvoke(new System.Action(() => {
				IsExporting = false;
				if (!success) {
					string message = LordeNo.Localization.UI.UI.CommonClipboardExportFailed;
					Style errorStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
					MessageBoxHelper.ShowMessageBox(message, LordeNo.Localization.UI.UI.CommonLordeNo, MessageBoxButton.OK, MessageBoxImage.Hand, errorStyle, MessageBoxResult.None);
				}
			}), DispatcherPriority.Normal, null);
		}
		#endregion [Clipboard handling]

		#region [UpdateTable]
		private void UpdateTableDataLazy() {
			// Debounce: each call disposes the pending timer and starts a new one, so a burst of
			// range changes triggers a single rebuild 300 ms after the last one.
			if (m_TriggerUpdateTimer != null)
				m_TriggerUpdateTimer.Dispose();

			// Das nachgerüstete UpdateTable() erst auslösen, wenn ein bischen Zeit vergangen ist
			m_TriggerUpdateTimer = new Timer(TriggerUpdate_TimerCallback, null, 300, Timeout.Infinite);
		}

		private void TriggerUpdate_TimerCallback(object state) {
			// The timer callback runs on a thread-pool thread, so SetTableData is marshalled
			// synchronously onto the dispatcher.
			Invoke(new System.Action(SetTableData), DispatcherPriority.Normal, null);
		}

		private void SetTableData() {
			// the filter
			ActiveDataSet.MeasurementSeriesView.Filter = o => {
				// retrieve the channel information
				var series = (SeriesOfMeasurementViewModel) o;
				// A series whose channel is absent from the filter list stays visible; only
				// channels listed and inactive are hidden.
				SelectedChannelViewModel channel = m_ChannelFilter.Channels.FirstOrDefault(c => c.ChannelId == series.Channel.ChannelId);
				return channel == null || channel.IsActive;
			};
			OnPropertyChanged(() => IsAnyChannelActive);

			var channelsOfCompleteInterval = ActiveDataSet.MeasurementSeriesView.OfType<SeriesOfMeasurementViewModel>();
			// Sorting by ChannelId fixes the column order, and the same ordered list feeds both
			// the headers and the ItemsProvider.
			List<SeriesOfMeasurementViewModel> channels = channelsOfCompleteInterval.OrderBy(oneElem => oneElem.Channel.ChannelId).ToList();

			// Die SeriesViewModels für jedes einzelne Variablenview erzeugen
			VariableColumns = new List<GridHeaderQuantityViewModel>();
			foreach (SeriesOfMeasurementViewModel series in channels) {
				var oneModel = new GridHeaderQuantityViewModel(
					series.Channel.ChannelId,
					series.SeriesName,
					series.LongSeriesName,
					Localizator.GetGPPUnit(series.Unit)
				);
				VariableColumns.Add(oneModel);
			}
			// The width is truncated before multiplying, so 3 channels at 80.6 give 3 * 80 = 240.
			VariableColumnsWidth = channels.Count * (int)m_QuantityColumnWidth;
			OnPropertyChanged(() => VariableColumns);
			OnPropertyChanged(() => VariableColumnsWidth);

			m_ItemsProvider = new ItemsProvider(ActiveDataSet, channels, ActiveDataSet.DataSetTimeSpansWithoutData);

			// A new collection each time means the setter sees a different reference and always
			// raises MeasurementData.
			MeasurementData = new VirtualizingCollection<GridRowViewModel>(m_ItemsProvider, PageSize);
		}
		#endregion [UpdateTable]
	}
}
