/*
 * Code-behind for a data grid of selectable data sets, handling scrolling, edit commits and cell
 * selection. Changing ActiveSet, loading the grid, or replacing the grid's ItemsSource each scroll
 * the row of the active data set into view. When a cell edit ends, the whole row is committed at
 * once. Selecting a cell activates that row's data set, and the grid's cell selection is then
 * cleared, so a selected cell does not show as a lasting highlight. Clicks on checkbox, comment
 * and trailing columns are ignored for activation. Two flags guard against the handlers
 * re-entering themselves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LordeNo.Localization;

namespace LordeNo.UI.Common
{
  /// <summary>
  /// Interaction logic for DataSetGridControl.xaml
  /// </summary>
  public partial class DataSetGridControl : UserControl
  {

    public static readonly DependencyProperty IsVirtualConnectionProperty =
      DependencyProperty.Register("IsVirtualConnection",typeof(bool), typeof(DataSetGridControl),new PropertyMetadata(false));
    public static readonly DependencyProperty IsSetupCollectionProperty =
      DependencyProperty.Register("IsSetupCollection", typeof(bool), typeof(DataSetGridControl), new UIPropertyMetadata(false));
    public static readonly DependencyProperty IsRestoreContextProperty =
      DependencyProperty.Register("IsRestoreContext", typeof(bool), typeof(DataSetGridControl), new UIPropertyMetadata(false));
    public static readonly DependencyProperty IsLoadSetupContextProperty =
      DependencyProperty.Register("IsLoadSetupContext", typeof(bool), typeof(DataSetGridControl), new UIPropertyMetadata(false));
    public static readonly DependencyProperty IsSendSetupContextProperty =
      DependencyProperty.Register("IsSendSetupContext", typeof(bool), typeof(DataSetGridControl), new UIPropertyMetadata(false));
    public static readonly DependencyProperty AreAllEnabledProperty =
      DependencyProperty.Register("AreAllEnabled", typeof(Boolean?), typeof(DataSetGridControl), new UIPropertyMetadata(false));

    /// <summary>
    /// Unlike the boolean flags, this property has a change callback that forwards the old and new
    /// values to OnActiveSetPropertyChanged, which scrolls the new set into view.
    /// </summary>
    public static readonly DependencyProperty ActiveSetProperty =
      DependencyProperty.Register("ActiveSet", typeof(DataSetViewModel), typeof(DataSetGridControl), new PropertyMetadata(null, new PropertyChangedCallback(ActiveSetPropertyChanged)));

    public static readonly DependencyProperty AvailableChannelsProperty =
      DependencyProperty.Register("AvailableChannels", typeof(DeviceDataSetsCollectionChannelViewModel), typeof(DataSetGridControl), new PropertyMetadata(null));

    #region PROPERTIES

    /// <summary>
    /// When grid is populated withh virtual dataset representing Channel list per connection.
    /// </summary>
    public bool IsVirtualConnection
    {
      get { return ((bool)GetValue(IsVirtualConnectionProperty)); }
      set { SetValue(IsVirtualConnectionProperty, value); }
    }

    public bool IsSetupCollection
    {
      get { return ((bool)GetValue(IsSetupCollectionProperty)); }
      set { SetValue(IsSetupCollectionProperty, value); }
    }

    public bool IsRestoreContext
    {
      get { return ((bool)GetValue(IsRestoreContextProperty)); }
      set { SetValue(IsRestoreContextProperty, value); }
    }

    public bool IsLoadSetupContext
    {
      get { return ((bool)GetValue(IsLoadSetupContextProperty)); }
      set { SetValue(IsLoadSetupContextProperty, value); }
    }


    public bool IsSendSetupContext
    {
      get { return ((bool)GetValue(IsSendSetupContextProperty)); }
      set { SetValue(IsSendSetupContextProperty, value); }
    }

    public bool? AreAllEnabled
    {
      get { return ((bool?)GetValue(AreAllEnabledProperty)); }
      set { SetValue(AreAllEnabledProperty, value); }
    }


    public DataSetViewModel ActiveSet
    {
      get { return (DataSetViewModel)GetValue(ActiveSetProperty); }
      set { SetValue(ActiveSetProperty, value); }
    }

    public DeviceDataSetsCollectionChannelViewModel AvailableChannels
    {
      get { return (DeviceDataSetsCollectionChannelViewModel)GetValue(AvailableChannelsProperty); }
      set { SetValue(AvailableChannelsProperty, value); }
    }
    #endregion

    /// <summary>
    /// Re-entrancy guards: the first marks a row commit that this control started itself, and the
    /// second marks a programmatic select-all/unselect-all, so that the events those calls raise
    /// are ignored.
    /// </summary>
    private bool                   m_IsManualEditCommit = false;
    private bool                   m_SelectionChangeInProgress = false;
  
    private static void ActiveSetPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
    {
       ((DataSetGridControl)o).OnActiveSetPropertyChanged((DataSetViewModel)(args.OldValue), (DataSetViewModel)(args.NewValue));
    }

    public DataSetGridControl()
    {
      InitializeComponent();
      DataContextChanged += OnDataContextChanged;

     
    }

    void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
    {
      
    }

    /// <summary>
    /// Watches the DataGrid ItemsSource property through a property descriptor, so that a newly
    /// bound item list scrolls back to the active set. If no descriptor is found, nothing is
    /// hooked.
    /// </summary>
    private void ControlLoaded(object sender, RoutedEventArgs e)
    {
      System.ComponentModel.DependencyPropertyDescriptor pdList = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(
                   System.Windows.Controls.ItemsControl.ItemsSourceProperty, typeof(System.Windows.Controls.DataGrid));

      if (pdList == null)
        return;

      pdList.AddValueChanged(DataSetsGrid, DataSetsGridItemSourceChanged);

    }

    private void DataSetsGridItemSourceChanged(object sender, EventArgs e)
    {
      ScrollToActive(ActiveSet);
    }

    private void OnActiveSetPropertyChanged(DataSetViewModel oldValue,
                                                DataSetViewModel newValue)
    {
      ScrollToActive(newValue);
    }

    /// <summary>
    /// Ending a cell edit commits the whole row straight away. CommitEdit raises CellEditEnding
    /// again, and the flag makes that nested call return at once instead of recursing.
    /// </summary>
    void OnDataSetsGridCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
      if (m_IsManualEditCommit)
        return;

      m_IsManualEditCommit = true;
      DataGrid grid = (DataGrid)sender;
      grid.CommitEdit(DataGridEditingUnit.Row, true);
      m_IsManualEditCommit = false;
    }

    #region SELECTION HANDLING 

    void OnDataSetsGridSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
    {
      if (m_SelectionChangeInProgress)
        return;

      DataGrid dataGrid = sender as DataGrid;
      if (dataGrid == null)
        return;

      // Only the first selected cell is checked. Selection is cleared with no activation when that
      // cell is in a column whose header contains "CheckBox", in the localized comment column, or
      // in one of the trailing columns. For a grid of 10 columns, display indexes 6 to 9 are
      // excluded when IsSetupCollection is false, and only 7 and 8 when it is true.
      if (dataGrid.SelectedCells != null && dataGrid.SelectedCells.Count >= 1)
      {

        DataGridCellInfo dataGridCellInfo = dataGrid.SelectedCells[0];
        DataGridColumn   dataGridColumn   = dataGridCellInfo.Column;
        bool isCheckBoxCol   = false;
        string headerColTitle = string.Empty;
        if (dataGridColumn.Header != null)
        {
          headerColTitle = dataGridColumn.Header.ToString();
          isCheckBoxCol      = headerColTitle.Contains("CheckBox");
        }
        int dispIndex = dataGridColumn.DisplayIndex;
        if (isCheckBoxCol ||
            headerColTitle == LordeNo.Localization.UI.UI.DataSourceViewDataSeriesComment ||
          (!IsSetupCollection && (dispIndex == (dataGrid.Columns.Count - 4))  ||
          (!IsSetupCollection && (dispIndex == (dataGrid.Columns.Count - 3))) ||
          (!IsSetupCollection && (dispIndex == (dataGrid.Columns.Count - 2))) ||
          (!IsSetupCollection && (dispIndex == (dataGrid.Columns.Count - 1))) ||
          ( IsSetupCollection && ((dispIndex == (dataGrid.Columns.Count - 3))) ||
          ( IsSetupCollection && (dispIndex == (dataGrid.Columns.Count - 2))))))
        {
          DataSetsGrid.UnselectAllCells();
          return;
        }
      }

     // While a context is being restored, no data set is activated. Otherwise the row item of the
     // first added cell is activated.
     if (!IsRestoreContext && e.AddedCells.Count > 0)
     {
       var selectableSetVM = e.AddedCells[0].Item as SelectableDataSetViewModel;
       selectableSetVM.Activate();
     }

     // No removed cells means this selection started from an empty one. Selecting and then
     // unselecting all cells leaves the grid with no selection, and the flag makes the
     // SelectedCellsChanged events raised by those two calls return early.
     if (e.RemovedCells.Count == 0)
     {
       m_SelectionChangeInProgress = true;

       DataSetsGrid.SelectAllCells();
       DataSetsGrid.UnselectAllCells();

       m_SelectionChangeInProgress = false;
     }
    }

    private void DataSetsGrid_Loaded(object sender, RoutedEventArgs e)
    {
      //When ctrl loaded, try center back on newly assigned config set
      ScrollToActive(ActiveSet);
    }

    /// <summary>
    /// Scrolls to each row whose SelectableDataSetViewModel wraps the given data set. Nothing
    /// happens for a null set or for a setup collection, and any exception thrown while walking the
    /// items is ignored.
    /// </summary>
    private void ScrollToActive(DataSetViewModel dataSet)
    {
      if (dataSet == null)
        return;

      //Avoid for setup collection
      if (IsSetupCollection)
        return;

      try
      {
        foreach (var rowItem in DataSetsGrid.Items)
        {
          SelectableDataSetViewModel row = rowItem as SelectableDataSetViewModel;
          if (row != null && row.DataSet == dataSet)
            DataSetsGrid.ScrollIntoView(rowItem);
        }
      }
      catch (Exception)
      {}
     }

    /// <summary>
    /// A single left click focuses and selects the cell unless it is already being edited, so
    /// selection and activation do not wait for a second click.
    /// </summary>
    private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      var cell = sender as DataGridCell;

      if (cell == null)
        return;

      if (cell.IsEditing)
        return;

      if (!cell.IsFocused)
        cell.Focus();
      
      if (!cell.IsSelected)
        cell.IsSelected = true;
    }
    #endregion
  }


  public class DataSetGridControlBindingProxy : GenericBindingProxy<DataSetGridControl> { }
}
