/*
 * Uses the same close pattern for the restore dialog. RestoreWindow keeps its CloseAction
 * subscription on whichever RestoreDialogViewModel is its current DataContext and closes itself
 * when that delegate fires.
 */
using System.Windows;
using System.Windows.Controls;
using LordeNo.UI.Common;

namespace LordeNo.UI.Host
{
	/// <summary>
	/// Interaction logic for RestoreWindow.xaml
	/// </summary>
	public partial class RestoreWindow : Window
	{
		#region Constructor
		public RestoreWindow()
		{
			InitializeComponent();

			if ( DataContext != null )
			{
				RestoreDialogViewModel viewModel = DataContext as RestoreDialogViewModel;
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
			// The as casts yield null for contexts of other types, so those sides are skipped.
			var oldViewModel = e.OldValue as RestoreDialogViewModel;
			var newViewModel = e.NewValue as RestoreDialogViewModel;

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
				RestoreDialogViewModel viewModel = DataContext as RestoreDialogViewModel;
				// A context that is not a RestoreDialogViewModel makes this return before Close is
				// reached.
				if ( viewModel == null )
					return;

				viewModel.CloseAction -= CloseWindow;
			}
			Close();
			return;
		}
		#endregion
	}
}
