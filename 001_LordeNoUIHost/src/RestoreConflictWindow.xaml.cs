/*
 * Closes this dialog window when its RestoreConflictDialogViewModel invokes the CloseAction
 * delegate. The constructor subscribes to a view model already assigned during
 * InitializeComponent. Window_DataContextChanged moves the subscription from the old context to
 * the new one, and CloseWindow unsubscribes before calling Close.
 */
using System.Windows;
using System.Windows.Controls;
using LordeNo.UI.Common;

namespace LordeNo.UI.Host
{
    /// <summary>
    /// Interaction logic for RestoreConflictWindow.xaml
    /// </summary>
    public partial class RestoreConflictWindow : Window
    {
        #region Constructor
        public RestoreConflictWindow()
        {
            InitializeComponent();

            // A context of any other type is left unsubscribed and the constructor ends early.
            if ( DataContext != null )
            {
                RestoreConflictDialogViewModel viewModel = DataContext as RestoreConflictDialogViewModel;
                if ( viewModel == null )
                    return;

                viewModel.CloseAction += CloseWindow;
            }

            return;
        }
        #endregion

        #region Event
        private void Window_DataContextChanged( object sender, DependencyPropertyChangedEventArgs e )
        {
            var oldViewModel = e.OldValue as RestoreConflictDialogViewModel;
            var newViewModel = e.NewValue as RestoreConflictDialogViewModel;

            if ( oldViewModel != null )
                oldViewModel.CloseAction -= CloseWindow;

            if ( newViewModel != null )
                newViewModel.CloseAction += CloseWindow;

            return;
        }

        private void CloseWindow()
        {
            if ( DataContext != null )
            {
                RestoreConflictDialogViewModel viewModel = DataContext as RestoreConflictDialogViewModel;
                if ( viewModel == null )
                    return;

                // Unhooking first stops the view model from holding a delegate into a window that
                // has already closed.
                viewModel.CloseAction -= CloseWindow;
            }
            Close();
            return;
        }
        #endregion
    }
}
