/*
 * Shows selectable data sets in a grid and keeps the grid's cell selection in step with a
 * SelectedDataSet dependency property. When that property changes, cells of the previous data set
 * are deselected and the grid scrolls to the new one. When the user selects a cell, that row's
 * view model is activated, except in the compare column or when setup selection is off. Two bool
 * properties, EnableCompareColumn and EnableSetupSelection, are exposed for binding.
 */
using LordeNo.Contracts;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaction logic for SeriesSelectionControl.xaml
    /// </summary>
    public partial class SeriesSelectionControl : UserControl
    {
        

        public SeriesSelectionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered with a change callback, so every new value, whether from a binding or from
        /// code, passes through OnSelectedDataSetPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedDataSetProperty = DependencyProperty.Register(
            "SelectedDataSet", typeof(SelectableDataSetViewModel), typeof(SeriesSelectionControl), new PropertyMetadata(null, SelectedDataSetPropertyChanged));
        public static readonly DependencyProperty EnableCompareColumnProperty = DependencyProperty.Register(
            "EnableCompareColumn", typeof(bool), typeof(SeriesSelectionControl), new PropertyMetadata(false));
        /// <summary>
        /// Defaults to true, so selecting a cell activates its data set unless a binding turns this
        /// off.
        /// </summary>
        public static readonly DependencyProperty EnableSetupSelectionProperty = DependencyProperty.Register(
            "EnableSetupSelection", typeof(bool), typeof(SeriesSelectionControl), new PropertyMetadata(true));

        /// <summary>
        /// Occurs when SelectedDataSet property is changed.
        /// </summary>
        private static void SelectedDataSetPropertyChanged(
                DependencyObject o,
                DependencyPropertyChangedEventArgs args)
        {
            ((SeriesSelectionControl)o).OnSelectedDataSetPropertyChanged((SelectableDataSetViewModel)args.OldValue, (SelectableDataSetViewModel)args.NewValue);
        }

        public SelectableDataSetViewModel SelectedDataSet
        {
            get { return (SelectableDataSetViewModel)GetValue(SelectedDataSetProperty); }
            set { SetValue(SelectedDataSetProperty, value); }
        }

        public bool EnableCompareColumn
        {
            get { return (bool)GetValue(EnableCompareColumnProperty); }
            set { SetValue(EnableCompareColumnProperty, value); }
        }

        public bool EnableSetupSelection
        {
            get { return (bool)GetValue(EnableSetupSelectionProperty); }
            set { SetValue(EnableSetupSelectionProperty, value); }
        }

        private void OnSelectedDataSetPropertyChanged(SelectableDataSetViewModel oldValue, SelectableDataSetViewModel newValue)
        {

            if(DataSetsGrid.SelectedCells != null)
            {
                foreach(DataGridCellInfo cellInfo in DataSetsGrid.SelectedCells)
                {
                    // Only cells whose row item is the previous data set are cleared; because the
                    // right operand is typed object, this is a reference comparison.
                    if(oldValue == cellInfo.Item)
                    {
                        // GetCellContent can return null, for example when the row has not been
                        // generated, so such cells are skipped; the DataGridCell is reached
                        // through the content's parent.
                        FrameworkElement elem = cellInfo.Column.GetCellContent(cellInfo.Item);
                        if(elem != null)
                        {
                            DataGridCell cell = elem.Parent as DataGridCell;
                            if(cell != null)
                            {
                                cell.IsSelected = false;
                            }
                        }
                    }
                }
            }
            // Scrolling happens even when no cell of the old value was selected, and
            // ScrollToActive ignores a null value.
            ScrollToActive(newValue);

        }

        /// <summary>
        /// A click in the compare column, or any click while EnableSetupSelection is false, clears the
        /// selection and activates nothing; any other selection activates the row of the first added cell.
        /// </summary>
        private void OnDataSetsGridSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            DataGrid grid = sender as DataGrid;
            if(grid == null)
            {
                return;
            }

            if(grid.SelectedCells != null)
            {
                if (grid.SelectedCells.Count >= 1)
                {
                    DataGridCellInfo cellInfo = grid.SelectedCells[0];
                    DataGridColumn column = cellInfo.Column;

                    if (column.Equals(CompareColumn) || !EnableSetupSelection)
                    {
                        this.DataSetsGrid.UnselectAllCells();
                        return;
                    }
                }
            }

            // Activation uses AddedCells rather than SelectedCells, so the row of the newly
            // clicked cell wins over older selections.
            if(e.AddedCells.Count > 0)
            {
                SelectableDataSetViewModel vm = e.AddedCells[0].Item as SelectableDataSetViewModel;
                vm.Activate();
            }
        }

        private void DataSetsGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // A SelectedDataSet value that was set before the grid loaded is scrolled to here.
            ScrollToActive(SelectedDataSet);
        }

        private void ScrollToActive(SelectableDataSetViewModel dataSet)
        {
            if (dataSet == null)
            {
                return;
            }
            // IndexOf returns -1 when the data set is not among the grid's items, and then nothing
            // scrolls.
            int index = DataSetsGrid.Items.IndexOf(dataSet);
            if (index < 0)
            {
                return;
            }
            if (index >= DataSetsGrid.Items.Count)
            {
                return;
            }
            DataSetsGrid.ScrollIntoView(DataSetsGrid.Items[index]);
        }
    }
}
