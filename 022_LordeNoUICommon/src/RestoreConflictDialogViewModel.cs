/*
 * Shows the settings conflicts found for a restore and records which of three resolutions the user
 * picked. Each command sets Result and then calls CloseAction, which the owner must assign before
 * a command runs, and the owner reads Result afterwards. Result starts as AbortRestore, so a
 * dialog closed without a command counts as an abort.
 */
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace LordeNo.UI.Common
{
    public class RestoreConflictDialogViewModel : DialogViewModelBase
    {
        ObservableCollection<RestoreConflictViewModel> m_Conflicts;

        public RestoreConflictDialogViewModel(RestoreConflicts conflicts)
        {
            // Abort is the starting value, so it is also the result when no command was run.
            this.Result = ERestoreConflictResolution.AbortRestore;
            this.WindowTitle = Localizator.GetText(ECategory.UI, "DataSourceViewDeviceRestoreSetup");
            this.FullRestoreCommand = new RelayCommand(OnFullRestore, Logic.ApplicationReportManager);
            this.PartialRestoreCommand = new RelayCommand(OnPartialRestore, Logic.ApplicationReportManager);
            this.AbortRestoreCommand = new RelayCommand(OnAbortRestore, Logic.ApplicationReportManager);

            // Must come before the loop, which adds to the backing field; without it the field
            // would be null. Each later Add raises the collection's own notification.
            this.Conflicts = new ObservableCollection<RestoreConflictViewModel>();
            foreach (var conflict in conflicts.Conflicts)
            {
                m_Conflicts.Add(new RestoreConflictViewModel(conflict));
            }
        }

        public override DialogTypes DialogType
        {
            get { return DialogTypes.RestoreConflictDialog; }
        }

        public ObservableCollection<RestoreConflictViewModel> Conflicts
        {
            get
            {
                return this.m_Conflicts;
            }
            private set
            {
                if (value == this.m_Conflicts)
                {
                    return;
                }

                this.m_Conflicts = value;
                this.OnPropertyChanged(() => this.Conflicts);
            }
        }

        public ERestoreConflictResolution Result { get; private set; }

        #region View Members

        public string WindowTitle { get; private set; }

        public ICommand FullRestoreCommand { get; private set; }

        public ICommand PartialRestoreCommand { get; private set; }

        public ICommand AbortRestoreCommand { get; private set; }

        public Action CloseAction { get; set; }

        #endregion

        /// <summary>
        /// Result is set before closing so the owner can read it once CloseAction returns.
        /// </summary>
        void OnFullRestore()
        {
            this.Result = ERestoreConflictResolution.FullRestore;
            // A null CloseAction throws here, so it must be set before the view can run a command.
            this.CloseAction.Invoke();
        }

        void OnPartialRestore()
        {
            this.Result = ERestoreConflictResolution.PartialRestore;
            this.CloseAction.Invoke();
        }

        void OnAbortRestore()
        {
            this.Result = ERestoreConflictResolution.AbortRestore;
            this.CloseAction.Invoke();
        }
    }
}
