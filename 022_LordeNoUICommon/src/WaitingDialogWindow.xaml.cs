/*
 * Closes the waiting window when the dialog view model in its data context raises RequestClose.
 */
using System;
using System.Windows;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Shown while a long operation runs; closes when its dialog view model asks (ForceClose).
    /// </summary>
    public partial class WaitingDialogWindow : Window
    {
        public WaitingDialogWindow()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// The old model is unsubscribed before the new one is subscribed, so a replaced view model
        /// can no longer close this window and no longer holds a reference to it.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldModel = e.OldValue as DialogViewModelBase;
            if (oldModel != null)
                oldModel.RequestClose -= ViewModel_RequestClose;

            var newModel = e.NewValue as DialogViewModelBase;
            if (newModel != null)
                newModel.RequestClose += ViewModel_RequestClose;
        }

        private void ViewModel_RequestClose(object sender, EventArgs e)
        {
            Close();
        }
    }
}
