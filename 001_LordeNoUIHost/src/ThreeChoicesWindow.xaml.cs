/*
 * Closes this dialog when its ThreeChoicesDialogViewModel raises CloseAction, moving the
 * subscription whenever the data context is replaced and removing it before closing.
 */
using System.Windows;
using LordeNo.UI.Common;

namespace LordeNo.UI.Host
{
   /// <summary>
   /// Interaction logic for ThreeChoicesWindow.xaml
   /// </summary>
   public partial class ThreeChoicesWindow : Window
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="ThreeChoicesWindow"/> class.
      /// </summary>
      public ThreeChoicesWindow()
      {
         InitializeComponent();
         // Picks up a view model that InitializeComponent may already have assigned from the XAML,
         // since that assignment happens before any handler here could see it.
         if (DataContext != null)
         {
            var viewModel = DataContext as ThreeChoicesDialogViewModel;
            if (viewModel != null)
            {
               viewModel.CloseAction += CloseWindow;
            }
         }
      }

      private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         // Both casts yield null for anything that is not the expected view model, so either side
         // may be skipped.
         var oldViewModel = e.OldValue as ThreeChoicesDialogViewModel;
         var newViewModel = e.NewValue as ThreeChoicesDialogViewModel;
         if (oldViewModel != null)
         {
            // Unsubscribing the old view model means it can no longer close this window after
            // being swapped out.
            oldViewModel.CloseAction -= CloseWindow;
         }
         if (newViewModel != null)
         {
            newViewModel.CloseAction += CloseWindow;
         }
      }

      private void CloseWindow()
      {
         // If DataContext is set but is not the expected view model, the window stays open. If
         // DataContext is null, it closes without unsubscribing anything.
         if (DataContext != null)
         {
            var viewModel = DataContext as ThreeChoicesDialogViewModel;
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
