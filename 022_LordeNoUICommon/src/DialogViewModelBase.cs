/*
 * Base for dialog view models: each subclass names its dialog kind through DialogType, and
 * whatever listens to RequestClose shuts the dialog. IsClosed is a bindable flag that raises a
 * change notice only when its value really changes, and ForceClose is how the view model asks its
 * view to close.
 */
using System;

namespace LordeNo.UI.Common
{
    public abstract class DialogViewModelBase : ViewModelBase
    {
        public enum DialogTypes
        {
            RenderSeriesAttributs,
            OpenFileDialog,
            SaveFileDialog,
            FolderBrowserDialog,
            WaitingDialog,
            RestoreDialog,
            RestoreConflictDialog,
            ThreeChoicesConflictDialog,
            ImportUserFluidsDialog,
            ImportUserMaterialsDialog,
            SetUserFluidDeviceBindingDialog,
            SendSetupBeforeMeasureDialog,
        }

        private bool m_IsClosed;

        public event EventHandler RequestClose;

        /// <summary>
        /// Each concrete dialog returns one fixed member of DialogTypes, which a consumer can use
        /// to tell the dialogs apart.
        /// </summary>
        public abstract DialogTypes DialogType { get; }

        public bool IsClosed
        {
            get { return m_IsClosed; }
            set
            {
                // Skipping equal values keeps bindings from getting a change notice when nothing
                // changed.
                if (value == m_IsClosed)
                {
                    return;
                }
                m_IsClosed = value;
                OnPropertyChanged(() => IsClosed);
            }
        }

        /// <summary>
        /// Does nothing when no one has subscribed to RequestClose, so IsClosed stays as it was in
        /// that case.
        /// </summary>
        public void ForceClose()
        {
            if (RequestClose != null)
            {
                RequestClose(this, EventArgs.Empty);
                IsClosed = false;
            }
        }

        /// <summary>
        /// Dialogs get an empty display name, so ToString falls back to the base implementation.
        /// </summary>
        protected DialogViewModelBase()
            : base("")
        {
        }
    }
}
