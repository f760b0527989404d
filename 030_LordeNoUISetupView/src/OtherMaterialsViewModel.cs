/*
 * Backs the materials part of the setup view with two lists: user materials, which can be removed
 * or imported, and other materials, each shown through an OtherMaterialViewModel. Both lists are
 * rebuilt from the logic collections rather than edited item by item. Removal and import first
 * change the logic-side user material store and then rebuild the user list. The selected index
 * decides whether removal is offered, and a read-only setup disables add, remove and import.
 * Import has two steps: a source (a chosen file or the default file) yields candidate materials,
 * then an import dialog decides which of them are stored.
 */
namespace LordeNo.UI.SetupView
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Contracts.Logic;
    using UI.Common;


    public class OtherMaterialsViewModel : ViewModelBase
    {
        readonly ILogicMeasurementTasks m_Tasks;
        readonly ILogicUserMaterials m_UserMaterials;
        readonly IEnumerable<ILogicOtherMaterial> m_OtherMaterials;
        readonly bool m_IsSetupReadOnly;
        /// <summary>
        /// Index of the selected user material, or -1 when none is selected; on removal it is
        /// compared with each UserMaterialViewModel.Index.
        /// </summary>
        int m_SelectedUserMaterialIndex;

        public OtherMaterialsViewModel(
            IMaterialDefinitions materialDefinitions,
            ILogicMeasurementTasks measurementTasks,
            bool isSetupReadOnly)
            : base(String.Empty)
        {
            m_IsSetupReadOnly = isSetupReadOnly;

            m_Tasks = measurementTasks;
            m_UserMaterials = materialDefinitions.UserMaterials;
            m_OtherMaterials = materialDefinitions.OtherMaterials;
            // Starts with no selection, so IsRemoveUserMaterialSupported stays false until the
            // view sets an index.
            m_SelectedUserMaterialIndex = -1;

            UserMaterials = new ObservableCollection<UserMaterialViewModel>();
            OtherMaterials = new ObservableCollection<OtherMaterialViewModel>();

            // Both collections must already exist here, because these methods clear and then fill
            // them.
            CreateUserMaterialViewModels();
            CreateOtherMaterialViewModels();

            // Each import source pairs a localized caption with a command, so the view can list
            // the sources and run the one chosen.
            var importUserFromFile = new CommonValue(LordeNo.Localization.UI.UI.SetupViewImportUserFromFile, new RelayCommand(OnImportUserMaterialFromFileCommandExecuted, Logic.ApplicationReportManager));
            var importUserFromDefault = new CommonValue(LordeNo.Localization.UI.UI.SetupViewImportUserFromDefault, new RelayCommand(OnImportUserMaterialFromDefaultCommandExecuted, Logic.ApplicationReportManager));

            ImportSources = new ObservableCollection<CommonValue>(new[]
                {
                    importUserFromFile, importUserFromDefault
                });

            // Removal is enabled only through IsRemoveUserMaterialSupported, which needs a
            // writable setup and a selection.
            RemoveUserMaterialCommand = new RelayCommand(OnRemoveUserMaterialCommandExecuted, () => IsRemoveUserMaterialSupported, Logic.ApplicationReportManager);
            ImportUserMaterialCommand = new RelayCommand(() => { }, () => IsImportUserMaterialSupported, Logic.ApplicationReportManager);
        }

        public ObservableCollection<UserMaterialViewModel> UserMaterials
        {
            get;
            private set;
        }

        public ObservableCollection<OtherMaterialViewModel> OtherMaterials
        {
            get;
            private set;
        }

        public ObservableCollection<CommonValue> ImportSources
        {
            get;
            private set;
        }

        public ICommand RemoveUserMaterialCommand
        {
            get;
            private set;
        }

        public ICommand ImportUserMaterialCommand
        {
            get;
            private set;
        }

        public int SelectedUserMaterialIndex
        {
            get
            {
                return m_SelectedUserMaterialIndex;
            }

            set
            {
                m_SelectedUserMaterialIndex = value;

                // The removal flag depends on the index and is recomputed here; for example, going
                // from -1 to 0 in a writable setup turns removal on.
                OnPropertyChanged(() => IsRemoveUserMaterialSupported);
            }
        }

        /// <summary>
        /// Offered whenever the setup is writable.
        /// </summary>
        public bool IsAddUserMaterialSupported
        {
            get
            {
                if (m_IsSetupReadOnly)
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsRemoveUserMaterialSupported
        {
            get
            {
                if (m_IsSetupReadOnly)
                {
                    return false;
                }

                // Any index of zero or more counts as a selection; -1 means none.
                return m_SelectedUserMaterialIndex >= 0;
            }
        }

        public bool IsImportUserMaterialSupported
        {
            get
            {
                if (m_IsSetupReadOnly)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Rebuilds only the other-material list and leaves user materials as they are. The old
        /// items are detached first so they stop listening to their logic values.
        /// </summary>
        public void Update()
        {
            UnsubscribeEvents();
            CreateOtherMaterialViewModels();
        }

        /// <summary>
        /// Detaches only the items in OtherMaterials.
        /// </summary>
        public void UnsubscribeEvents()
        {
            foreach (var otherMaterial in OtherMaterials)
            {
                otherMaterial.UnsubscribeEvents();
            }
        }

        void OnRemoveUserMaterialCommandExecuted()
        {
            // With nothing selected the command does nothing.
            if (m_SelectedUserMaterialIndex < 0)
            {
                return;
            }

            // Finds the item by its Index. Because CreateUserMaterialViewModels numbers items 0,
            // 1, 2… in order, index 1 finds the second entry.
            UserMaterialViewModel userMaterialViewModel = UserMaterials.FirstOrDefault(um => um.Index == m_SelectedUserMaterialIndex);
            if (userMaterialViewModel == null)
            {
                return;
            }

            // The logic store decides whether the material can be removed; InUse and Failed each
            // map to their own localized message.
            var result = m_UserMaterials.Remove(userMaterialViewModel.UserMaterial);
            if (result != ERemoveUserSubstanceResult.Success)
            {
                string message = String.Empty;
                if (ERemoveUserSubstanceResult.InUse == result)
                {
                    message = LordeNo.Localization.UI.UI.SetupViewUserMaterialRemoveMaterialInUseMessage;
                }
                else if (ERemoveUserSubstanceResult.Failed == result)
                {
                    message = LordeNo.Localization.UI.UI.SetupViewUserMaterialRemoveErrorMessage;
                }

                Style style = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;

                MessageBoxHelper.ShowMessageBox(
                message,
                LordeNo.Localization.UI.UI.SetupViewUserMaterialRemove,
                MessageBoxButton.OK,
                MessageBoxImage.Hand,
                style,
                MessageBoxResult.None);
            }

            // The list is rebuilt whether or not removal succeeded, which renumbers the remaining
            // items from 0. For example, removing index 1 of three leaves indexes 0 and 1.
            CreateUserMaterialViewModels();
        }

        void OnImportUserMaterialFromFileCommandExecuted()
        {
            var dialog = new FileOpenDialogViewModel()
            {
                Title = LordeNo.Localization.UI.UI.CommonImportFluxusSubstances,
                InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles,
                Filter = LordeNo.Localization.UI.UI.CommonFilesAllFiles + " (*.*)|*.*"
            };

            // The Filter string alternates descriptions and patterns separated by '|'. After these
            // appends it holds five pairs: all files, the group of all three extensions, then each
            // extension on its own.
            dialog.Filter += "|" + LordeNo.Localization.UI.UI.CommonFilesAllFluxusFiles + " (*.fluxus;*.flx;*.flxlib)|*.fluxus;*.flx;*.flxlib";
            dialog.Filter += "|" + LordeNo.Localization.UI.UI.CommonFilesNewBinaryFiles + " (*.fluxus)|*.fluxus";
            dialog.Filter += "|" + LordeNo.Localization.UI.UI.CommonFilesOldBinaryFiles + " (*.flx)|*.flx";
            dialog.Filter += "|" + LordeNo.Localization.UI.UI.CommonFilesFluxusSubstances + " (*.flxlib)|*.flxlib";
            dialog.FilterIndex = 2;

            OpenDialog(dialog);
            // Continues only when the dialog reports IsClosed; otherwise no file is read and the
            // stored directory stays unchanged.
            if (!dialog.IsClosed)
            {
                return;
            }

            string fileName = dialog.FileName;

            // Stores the chosen file's folder as the start folder for the next data-file dialog,
            // before the file is loaded.
            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles = System.IO.Path.GetDirectoryName(fileName);

            IEnumerable<ILogicUserMaterial> userMaterials = m_UserMaterials.LoadFromFile(fileName);
            OpenImportDialog(userMaterials);
        }

        void OnImportUserMaterialFromDefaultCommandExecuted()
        {
            // Candidates from the default file go through the same import dialog as those from a
            // chosen file.
            IEnumerable<ILogicUserMaterial> userMaterials = m_UserMaterials.LoadFromDefaultFile();
            OpenImportDialog(userMaterials);
        }

        /// <summary>
        /// Replaces the whole user list from the logic store, numbering items from 0 in enumeration
        /// order; for example, three stored materials get indexes 0, 1 and 2.
        /// </summary>
        void CreateUserMaterialViewModels()
        {
            UserMaterials.Clear();

            int index = 0;
            foreach (ILogicUserMaterial userMaterial in m_UserMaterials.UserMaterials)
            {
                var userMaterialViewModel = new UserMaterialViewModel(userMaterial, index);
                UserMaterials.Add(userMaterialViewModel);

                index++;
            }

            OnPropertyChanged(() => UserMaterials);
        }

        void CreateOtherMaterialViewModels()
        {
            OtherMaterials.Clear();

            foreach (ILogicOtherMaterial other in m_OtherMaterials)
            {
                // isFirst is true only for the first item, because the collection is still empty
                // when that item is built.
                var otherMaterialViewModel = new OtherMaterialViewModel(other, !OtherMaterials.Any(), m_Tasks);
                OtherMaterials.Add(otherMaterialViewModel);
            }

            OnPropertyChanged(() => OtherMaterials);
        }

        void OpenImportDialog(IEnumerable<ILogicUserMaterial> userMaterials)
        {
            // A null or empty result means nothing was loaded: an error box is shown and no import
            // dialog opens.
            if (userMaterials == null || !userMaterials.Any())
            {
                var style = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;

                MessageBoxHelper.ShowMessageBox(
                LordeNo.Localization.UI.UI.SetupViewUserMaterialImportErrorMessage,
                LordeNo.Localization.UI.UI.SetupViewUserMaterialImport,
                MessageBoxButton.OK,
                MessageBoxImage.Hand,
                style,
                MessageBoxResult.None);

                return;
            }

            var importMaterialsDialogViewModel = new ImportUserMaterialsDialogViewModel(userMaterials, m_UserMaterials);
            OpenDialog(importMaterialsDialogViewModel);

            // The dialog's answer decides whether anything is stored; declining leaves both the
            // store and the list untouched.
            bool haveToImportUserMaterials = importMaterialsDialogViewModel.HaveToImportUserMaterials;
            if (!haveToImportUserMaterials)
            {
                return;
            }

            var importUserMaterials = importMaterialsDialogViewModel.ImportUserMaterials;
            var result = m_UserMaterials.Import(importUserMaterials);

            // The list is rebuilt before the failure check, so it matches the store even when
            // Import returns false.
            CreateUserMaterialViewModels();

            if (!result)
            {
                string message = LordeNo.Localization.UI.UI.SetupViewUserMaterialImportFailed;

                MessageBoxHelper.ShowMessageBox(
                    message,
                    LordeNo.Localization.UI.UI.SetupViewUserMaterialImport,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand,
                    MessageBoxStyle.OKYesNoCancelMessageBoxStyle,
                    MessageBoxResult.None);
            }
        }
    }
}
