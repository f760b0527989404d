using System;
using System.Windows;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Shows a crash report and lets the user copy or send it; closes when the view model asks.
    /// </summary>
    public partial class ErrorWindow : Window
    {
        public ErrorWindow(ErrorWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.ClosingRequest += ViewModel_ClosingRequest;
        }

        private void ViewModel_ClosingRequest(object sender, EventArgs e)
        {
            ((ErrorWindowViewModel)sender).ClosingRequest -= ViewModel_ClosingRequest;
            Close();
        }
    }
}
