/*
 * Dialog model for choosing which incoming fluids to import. It builds one row per incoming fluid,
 * each checked against the current fluids. Import checks the resulting total against the
 * collection's maximum and closes through CloseAction with HaveToImportUserFluids set; Cancel
 * closes with it cleared. ImportUserFluids then lists the selected fluids.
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

    public class ImportUserFluidsDialogViewModel : DialogViewModelBase
    {
        public ImportUserFluidsDialogViewModel(IEnumerable<ILogicUserFluid> userFluids, ILogicUserFluids currentUserFluids)
        {
            HaveToImportUserFluids = false;
            m_ImportUserFluids = new ObservableCollection<ImportUserFluidViewModel>();
            m_CurrentUserFluids = currentUserFluids;

            foreach (var userFluid in userFluids)
            {
                var fluidViewModel = new ImportUserFluidViewModel(userFluid, m_CurrentUserFluids.UserFluids);
                m_ImportUserFluids.Add(fluidViewModel);
            }
            // An empty input shows the error text as the header instead of the selection prompt.
            SelectUserFluidsHeader = m_ImportUserFluids.Any() ? UI.SetupViewUserFluidImportSelectFluids : UI.SetupViewUserFluidImportErrorMessage;

            ImportCommand = new RelayCommand(OnImport, () => CanImport, Logic.ApplicationReportManager);
            CancelCommand = new RelayCommand(OnCancel, Logic.ApplicationReportManager);
        }

        public override DialogTypes DialogType
        {
            get
            {
                return DialogTypes.ImportUserFluidsDialog;
            }
        }

        public string WindowTitle
        {
            get
            {
                return UI.SetupViewUserFluidImport;
            }
        }

        public string SelectUserFluidsHeader { get; private set; }

        public bool HaveToImportUserFluids { get; private set; }

        public IEnumerable<ILogicUserFluid> ImportUserFluids
        {
            get
            {
                // Includes selected rows that have a conflict; a new list is built on every read.
                return m_ImportUserFluids.Where(userFluid => userFluid.Import)
                                         .Select(userFluid => userFluid.UserFluid)
                                         .ToList();
            }
        }

        public ObservableCollection<ImportUserFluidViewModel> UserFluids
        {
            get
            {
                return m_ImportUserFluids;
            }
        }

        public bool CanImport
        {
            get
            {
                // True whenever at least one row exists, whatever the selection. Import with
                // nothing selected therefore closes with HaveToImportUserFluids true and an empty
                // ImportUserFluids.
                return m_ImportUserFluids.Any();
            }
        }

        public ICommand ImportCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public Action CloseAction { get; set; }

        private void OnImport()
        {
            // Selected rows flagged HasConflict are left out of the count. For example, 8 current
            // fluids, a maximum of 10 and 3 selected rows with 1 conflict gives 8 + 2 = 10, which
            // passes; a third non-conflicting row would make 11 and fail.
            int countOfUserFluidsToImport = m_ImportUserFluids.Count(userFluid => userFluid.Import && !userFluid.HasConflict);
            uint currentMaxUserFluidsCount = m_CurrentUserFluids.MaxUserFluidsCount;
            if (m_CurrentUserFluids.UserFluids.Count() + countOfUserFluidsToImport > currentMaxUserFluidsCount)
            {
                string message = string.Format(UI.SetupViewUserFluidImportToManyMessage, currentMaxUserFluidsCount);
                string title = UI.SetupViewUserFluidImport;
                var messageBoxStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
                // On the error box the dialog stays open and HaveToImportUserFluids keeps its
                // value.
                MessageBoxHelper.ShowMessageBox(message, title, MessageBoxButton.OK, MessageBoxImage.Error, messageBoxStyle);
                return;
            }
            HaveToImportUserFluids = true;
            // CloseAction must be assigned before either command runs; invoking a null delegate
            // throws NullReferenceException.
            CloseAction.Invoke();
        }

        private void OnCancel()
        {
            HaveToImportUserFluids = false;
            CloseAction.Invoke();
        }

        private readonly ObservableCollection<ImportUserFluidViewModel> m_ImportUserFluids;
        private readonly ILogicUserFluids m_CurrentUserFluids;
    }
}
