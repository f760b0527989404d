/*
 * Dialog model for choosing which incoming materials to import. The constructor wraps every
 * incoming material in a row checked against the current materials. Import compares the resulting
 * total with the collection's maximum and closes through CloseAction with
 * HaveToImportUserMaterials set; Cancel closes with it cleared. ImportUserMaterials then returns
 * the selected materials.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using LordeNo.Contracts.Logic;
using System.Windows.Input;

namespace LordeNo.UI.Common
{
    using LordeNo.Localization.UI;

    public class ImportUserMaterialsDialogViewModel : DialogViewModelBase
    {
        public ImportUserMaterialsDialogViewModel(IEnumerable<ILogicUserMaterial> userMaterials, ILogicUserMaterials currentUserMaterials)
        {
            HaveToImportUserMaterials = false;
            m_ImportUserMaterials = new ObservableCollection<ImportUserMaterialViewModel>();
            m_CurrentUserMaterials = currentUserMaterials;

            foreach (var userMaterial in userMaterials)
            {
                var materialViewModel = new ImportUserMaterialViewModel(userMaterial, m_CurrentUserMaterials.UserMaterials);
                m_ImportUserMaterials.Add(materialViewModel);
            }
            // When no materials came in, the header shows the error text rather than the selection
            // prompt.
            SelectUserMaterialsHeader = m_ImportUserMaterials.Any() ? UI.SetupViewUserMaterialImportSelectMaterials : UI.SetupViewUserMaterialImportErrorMessage;

            ImportCommand = new RelayCommand(OnImport, () => CanImport, Logic.ApplicationReportManager);
            CancelCommand = new RelayCommand(OnCancel, Logic.ApplicationReportManager);
        }

        public override DialogTypes DialogType
        {
            get
            {
                return DialogTypes.ImportUserMaterialsDialog;
            }
        }

        public string WindowTitle
        {
            get
            {
                return UI.SetupViewUserMaterialImport;
            }
        }

        public string SelectUserMaterialsHeader { get; private set; }

        public bool HaveToImportUserMaterials { get; private set; }

        public IEnumerable<ILogicUserMaterial> ImportUserMaterials
        {
            get
            {
                // Selected rows with a conflict are included too; each read builds a fresh list.
                return m_ImportUserMaterials.Where(userMaterial => userMaterial.Import)
                                         .Select(userMaterial => userMaterial.UserMaterial)
                                         .ToList();
            }
        }

        public ObservableCollection<ImportUserMaterialViewModel> UserMaterials
        {
            get
            {
                return m_ImportUserMaterials;
            }
        }

        public bool CanImport
        {
            get
            {
                // Only requires at least one row, not a selection. Importing with none selected
                // closes with HaveToImportUserMaterials true and an empty ImportUserMaterials.
                return m_ImportUserMaterials.Any();
            }
        }

        public ICommand ImportCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public Action CloseAction { get; set; }

        private void OnImport()
        {
            // Conflicting selections are not counted. For example, with 5 current materials and a
            // maximum of 6, selecting one conflicting and one new material gives 5 + 1 = 6 and
            // passes, while two new ones give 7 and fail.
            int countOfUserMaterialsToImport = m_ImportUserMaterials.Count(userMaterial => userMaterial.Import && !userMaterial.HasConflict);
            uint currentMaxUserMaterialsCount = m_CurrentUserMaterials.MaxUserMaterialsCount;
            if (m_CurrentUserMaterials.UserMaterials.Count() + countOfUserMaterialsToImport > currentMaxUserMaterialsCount)
            {
                string message = string.Format(UI.SetupViewUserMaterialImportToManyMessage, currentMaxUserMaterialsCount);
                string title = UI.SetupViewUserMaterialImport;
                var messageBoxStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
                MessageBoxHelper.ShowMessageBox(message, title, MessageBoxButton.OK, MessageBoxImage.Error, messageBoxStyle);
                // After the error box the dialog stays open and HaveToImportUserMaterials is
                // unchanged.
                return;
            }
            HaveToImportUserMaterials = true;
            // CloseAction must be set before the commands run, or invoking it throws
            // NullReferenceException.
            CloseAction.Invoke();
        }

        private void OnCancel()
        {
            HaveToImportUserMaterials = false;
            // Cancel clears the flag even if an earlier path set it.
            CloseAction.Invoke();
        }

        private readonly ObservableCollection<ImportUserMaterialViewModel> m_ImportUserMaterials;
        private readonly ILogicUserMaterials m_CurrentUserMaterials;
    }
}
