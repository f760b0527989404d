/*
 * Closes this import dialog when its ImportUserMaterialsDialogViewModel raises CloseAction. It
 * keeps the handler attached only to the current view model and detaches it on close.
 */
using System.Windows;
using LordeNo.UI.Common;

namespace LordeNo.UI.Host.View
{
  /// <summary>
  /// Interaction logic for ImportUserMaterialsWindow.xaml
  /// </summary>
  public partial class ImportUserMaterialsWindow : Window
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ImportUserMaterialsWindow"/> class.
    /// </summary>
    public ImportUserMaterialsWindow()
    {
      InitializeComponent();
      // A view model assigned in XAML already exists after InitializeComponent, so it is
      // subscribed here.
      if (DataContext != null)
      {
        var viewModel = DataContext as ImportUserMaterialsDialogViewModel;
        if (viewModel != null)
        {
          viewModel.CloseAction += CloseWindow;
        }
      }
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      var oldViewModel = e.OldValue as ImportUserMaterialsDialogViewModel;
      var newViewModel = e.NewValue as ImportUserMaterialsDialogViewModel;
      // Removing the handler from the outgoing view model stops it from closing a window it no
      // longer backs.
      if (oldViewModel != null)
      {
        oldViewModel.CloseAction -= CloseWindow;
      }
      if (newViewModel != null)
      {
        newViewModel.CloseAction += CloseWindow;
      }
    }

    private void CloseWindow()
    {
      // Returns without closing when DataContext holds some other type. With a null DataContext,
      // it simply closes.
      if (DataContext != null)
      {
        var viewModel = DataContext as ImportUserMaterialsDialogViewModel;
        if (viewModel == null)
        {
          return;
        }
        viewModel.CloseAction -= CloseWindow;
      }
      Close();
    }
  }
}
