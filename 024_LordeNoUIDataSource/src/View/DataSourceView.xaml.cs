using System.Windows;
using System.Windows.Controls;
using LordeNo.UI.Common;

namespace LordeNo.UI.DataSource
{
    /// <summary>
    /// The view of DataSourceViewModel.
    /// </summary>
    public partial class DataSourceView : UserControl
    {
        public DataSourceView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Asks the connection of the tab to close; it closes only if its data may be discarded.
        /// </summary>
        private void CloseConnection_Click(object sender, RoutedEventArgs e)
        {
            var connection = ((FrameworkElement)sender).DataContext as ConnectionViewModel;
            if (connection == null)
                return;

            connection.TryClose();
        }
    }
}
