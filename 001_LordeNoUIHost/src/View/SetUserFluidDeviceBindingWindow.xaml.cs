/*
 * Lets a SetUserFluidDeviceBindingDialogViewModel close its window through the CloseAction
 * delegate. The handler subscription follows the DataContext. It is set up in the constructor if
 * XAML supplied a view model, moved between the old and new contexts in OnDataContextChanged, and
 * removed in CloseWindow just before Close.
 */
using System.Windows;
using System.Windows.Controls;
using LordeNo.UI.Common;

namespace LordeNo.UI.Host.View
{
    /// <summary>
    /// Interaction logic for SetUserFluidDeviceBindingWindow.xaml
    /// </summary>
    public partial class SetUserFluidDeviceBindingWindow : Window
    {
        public SetUserFluidDeviceBindingWindow()
        {
            InitializeComponent();

            // InitializeComponent may already have assigned a DataContext; only a view model of
            // this type gets the CloseAction hook.
            if ( DataContext != null )
            {
                SetUserFluidDeviceBindingDialogViewModel viewModel = DataContext as SetUserFluidDeviceBindingDialogViewModel;
                if ( viewModel == null )
                    return;

                viewModel.CloseAction += CloseWindow;
            }

            return;
        }

        #region Event Handler
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldViewModel = e.OldValue as SetUserFluidDeviceBindingDialogViewModel;
            var newViewModel = e.NewValue as SetUserFluidDeviceBindingDialogViewModel;

            if (oldViewModel != null)
                oldViewModel.CloseAction -= CloseWindow;

            if (newViewModel != null)
                newViewModel.CloseAction += CloseWindow;

            return;
        }
        #endregion

        private void CloseWindow()
        {
            if ( DataContext != null )
            {
                SetUserFluidDeviceBindingDialogViewModel viewModel = DataContext as SetUserFluidDeviceBindingDialogViewModel;
                if ( viewModel == null )
                    return;

                // Detaching before Close leaves no reference from the view model back to the
                // closed window.
                viewModel.CloseAction -= CloseWindow;
            }
            Close();
            return;
        }
    }
}
