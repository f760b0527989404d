/*
 * Backs a fluid setup page with two lists, built-in ("other") fluids and user fluids, plus
 * commands to remove a user fluid, bind one to a device, and import user fluids from a chosen file
 * or the default file. Each list is rebuilt from the logic layer rather than edited in place, so
 * every change to the user fluid store ends in CreateUserFluidViewModels. The selection is a plain
 * index matched against the Index stored in each UserFluidViewModel. The read-only setup flag
 * turns off every command through the Is...Supported properties, which the commands use as their
 * can-execute checks.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.UI;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
	using UI = global::LordeNo.Localization.UI.UI;

	public class OtherFluidsViewModel : ViewModelBase
	{
		private readonly IEnumerable<ILogicOtherFluid> m_OtherFluids;
		private readonly ILogicUserFluids m_UserFluids;
		private readonly bool m_IsSetupReadOnly;
	    private readonly string m_DeviceSerialNumber;
		/// <summary>
		/// Starts at -1, which means nothing is selected. It is compared with
		/// UserFluidViewModel.Index, not used to index the collection directly.
		/// </summary>
		private int m_SelectedUserFluidIndex;

        public OtherFluidsViewModel(IFluidDefinitions fluidDefinitions, bool isSetupReadOnly, string deviceSerialNumber)
			:base(string.Empty)
		{
			m_IsSetupReadOnly = isSetupReadOnly;
		    m_DeviceSerialNumber = deviceSerialNumber;
			m_UserFluids = fluidDefinitions.UserFluids;
			m_OtherFluids = fluidDefinitions.OtherFluids;

			m_SelectedUserFluidIndex = -1;
			// Each import source pairs a localized label with the command that runs that import
			// path.
			var importSourceFile = new CommonValue(UI.SetupViewImportUserFromFile, new RelayCommand(OnImportUserFluidFromFileCommandExecuted, Logic.ApplicationReportManager));
			var importSourceDefault = new CommonValue(UI.SetupViewImportUserFromDefault, new RelayCommand(OnImportUserFluidFromDefaultCommandExecuted, Logic.ApplicationReportManager));
			ImportSources = new ObservableCollection<CommonValue>(new[] { importSourceFile, importSourceDefault });

			UserFluids = new ObservableCollection<UserFluidViewModel>();
			OtherFluids = new ObservableCollection<OtherFluidViewModel>();

			CreateUserFluidViewModels();
			CreateOtherFluidViewModels();

			// The can-execute delegates read the Is...Supported properties, so the read-only flag
			// and the selection decide whether the commands run.
			RemoveUserFluidCommand = new RelayCommand(OnRemoveUserFluidCommandExecuted, () => IsRemoveUserFluidSupported, Logic.ApplicationReportManager);
			SetDeviceBindingUserFluidCommand = new RelayCommand(OnSetDeviceBindingUserFluidCommandExecuted, () => IsSetDeviceBindingUserFluidSupported, Logic.ApplicationReportManager);
            ImportUserFluidCommand = new RelayCommand(() => { }, () => IsImportUserFluidSupported, Logic.ApplicationReportManager);
		}

		public ObservableCollection<OtherFluidViewModel> OtherFluids { get; private set; }

		public ObservableCollection<UserFluidViewModel> UserFluids { get; private set; }

		public ObservableCollection<CommonValue> ImportSources { get; private set; }

		public ICommand RemoveUserFluidCommand { get; private set; }

		public ICommand SetDeviceBindingUserFluidCommand { get; private set; }

        public ICommand ImportUserFluidCommand { get; private set; }

		/// <summary>
		/// The setter does not range-check the index. A value with no matching view model makes
		/// GetSelectedUserFluid return null, and the commands then do nothing.
		/// </summary>
		public int SelectedUserFluidIndex
		{
			get
			{
				return m_SelectedUserFluidIndex;
			}
			set
			{
				m_SelectedUserFluidIndex = value;
				OnPropertyChanged(() => IsRemoveUserFluidSupported);
			}
		}

		public bool IsAddUserFluidSupported
		{
			get
			{
				return !m_IsSetupReadOnly;
			}
		}

		public bool IsRemoveUserFluidSupported
		{
			get
			{
				if (m_IsSetupReadOnly)
				{
					return false;
				}

				return m_SelectedUserFluidIndex >= 0;
			}
		}

		/// <summary>
		/// True only when the setup is editable, the selected index resolves to a user fluid, and
		/// the user fluid store reports that this fluid supports a device binding.
		/// </summary>
		public bool IsSetDeviceBindingUserFluidSupported
		{
			get
			{
				if (m_IsSetupReadOnly)
				{
					return false;
				}

				var userFluid = GetSelectedUserFluid();

				if (userFluid == null)
				{
					return false;
				}

				var hasPreferredDevice = m_UserFluids.IsSetDataBindingSupported(userFluid);

				return hasPreferredDevice;
			}
		}

        public bool IsImportUserFluidSupported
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
		/// Detaches the existing other-fluid view models from their events before both lists are
		/// cleared and recreated. This keeps the discarded view models from reacting to later
		/// changes.
		/// </summary>
		public void Update()
		{
			UnsubscribeEvents();

			CreateUserFluidViewModels();
			CreateOtherFluidViewModels();
		}

		public void UnsubscribeEvents()
		{
			foreach (var otherFluid in OtherFluids)
			{
				otherFluid.UnsubscribeEvents();
			}
		}

		/// <summary>
		/// On InUse or Failed, the matching message is shown. In every case where a fluid was
		/// selected, the list is rebuilt afterwards, which renumbers the remaining fluids from
		/// zero.
		/// </summary>
		private void OnRemoveUserFluidCommandExecuted()
		{
			var userFluid = GetSelectedUserFluid();
			if (userFluid == null)
			{
				return;
			}

			var result = m_UserFluids.Remove(userFluid);

			if (result != ERemoveUserSubstanceResult.Success)
			{
				var message = string.Empty;

				if (ERemoveUserSubstanceResult.InUse == result)
				{
					message = UI.SetupViewUserFluidRemoveFluidInUseMessage;
				}
				else if (ERemoveUserSubstanceResult.Failed == result)
				{
					message = UI.SetupViewUserFluidRemoveErrorMessage;
				}

				var style = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
				MessageBoxHelper.ShowMessageBox(message, UI.SetupViewUserFluidRemove, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand, style, System.Windows.MessageBoxResult.None);
			}

			CreateUserFluidViewModels();
		}

		/// <summary>
		/// The work is queued on the dispatcher at Normal priority, so the selected fluid is read
		/// when the action runs, not when the command fires. IsSuccess is checked right after
		/// OpenDialog returns, and only a successful dialog triggers a rebuild.
		/// </summary>
		private void OnSetDeviceBindingUserFluidCommandExecuted()
		{
		    BeginInvoke(new System.Action(() =>
		    {
                var userFluid = GetSelectedUserFluid();

                if (userFluid == null)
                {
                    return;
                }

                var dialog = new SetUserFluidDeviceBindingDialogViewModel(m_UserFluids, userFluid, m_DeviceSerialNumber,
                    userFluid.Id, userFluid.IdType);
                OpenDialog(dialog);

                if (dialog.IsSuccess)
                {
                    CreateUserFluidViewModels();
                }
		    }), System.Windows.Threading.DispatcherPriority.Normal, null);
		}

		/// <summary>
		/// The dialog offers five filters: all files, all supported files, and one each for the
		/// .fluxus, .flx and .flxlib extensions. If the dialog does not report IsClosed, nothing is
		/// loaded. The chosen folder is stored as the last data directory before loading, so it is
		/// kept even when the file yields no fluids.
		/// </summary>
		private void OnImportUserFluidFromFileCommandExecuted()
		{
			var d = new FileOpenDialogViewModel
				        {
					        Title = UI.CommonImportFluxusSubstances,
					        InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles,
					        Filter = UI.CommonFilesAllFiles + " (*.*)|*.*"
				        };
			d.Filter += "|" + UI.CommonFilesAllFluxusFiles + " (*.fluxus;*.flx;*.flxlib)|*.fluxus;*.flx;*.flxlib";
			d.Filter += "|" + UI.CommonFilesNewBinaryFiles + " (*.fluxus)|*.fluxus";
			d.Filter += "|" + UI.CommonFilesOldBinaryFiles + " (*.flx)|*.flx";
			d.Filter += "|" + UI.CommonFilesFluxusSubstances + " (*.flxlib)|*.flxlib";
			d.FilterIndex = 2;

			OpenDialog(d);

			if (!d.IsClosed)
			{
				return;
			}

			var path = d.FileName;
            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles = Path.GetDirectoryName(path);
			var userFluids = m_UserFluids.LoadFromFile(path);

			OpenImportDialog(userFluids);
		}

		private void OnImportUserFluidFromDefaultCommandExecuted()
		{
			var userFluids = m_UserFluids.LoadFromDefaultFile();
			OpenImportDialog(userFluids);
		}

		/// <summary>
		/// Indices follow the store's enumeration order. For example, three fluids get 0, 1 and 2.
		/// After the fluid at 1 is removed, the rebuild gives 0 and 1, so an old selection index
		/// may now match a different fluid or none.
		/// </summary>
		private void CreateUserFluidViewModels()
		{
			UserFluids.Clear();

			int i = 0;

			foreach (var userFluid in m_UserFluids.UserFluids)
			{
				var viewModel = new UserFluidViewModel(userFluid, i);
				UserFluids.Add(viewModel);
				i++;
			}

			OnPropertyChanged(() => UserFluids);
		}

		/// <summary>
		/// The flag is true only for the first view model created, because OtherFluids is empty
		/// only before the first add.
		/// </summary>
		private void CreateOtherFluidViewModels()
		{
			OtherFluids.Clear();

			foreach (var otherFluid in m_OtherFluids)
			{
				var otherFluidViewModel = new OtherFluidViewModel(otherFluid, !OtherFluids.Any());

				OtherFluids.Add(otherFluidViewModel);
			}

			OnPropertyChanged(() => OtherFluids);
		}

		/// <summary>
		/// A null or empty load result shows an import error and stops. Otherwise the dialog lets
		/// the user pick which fluids to import, and nothing happens unless it sets
		/// HaveToImportUserFluids. The list is rebuilt whether or not Import succeeds, and the
		/// failure message comes after that rebuild.
		/// </summary>
		private void OpenImportDialog(IEnumerable<ILogicUserFluid> userFluids)
		{
			if (userFluids == null || !userFluids.Any())
			{
				var style = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
				MessageBoxHelper.ShowMessageBox(UI.SetupViewUserFluidImportErrorMessage, UI.SetupViewUserFluidImport, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand, style, System.Windows.MessageBoxResult.None);
				return;
			}

			var dialog = new ImportUserFluidsDialogViewModel(userFluids, m_UserFluids);
			OpenDialog(dialog);

			var haveToImportUserFluids = dialog.HaveToImportUserFluids;
			if (!haveToImportUserFluids)
			{
				return;
			}

			var userFluidsToImport = dialog.ImportUserFluids;

			var result = m_UserFluids.Import(userFluidsToImport);
			CreateUserFluidViewModels();

			if (!result)
			{
				var message = UI.SetupViewUserFluidImportFailed;
				MessageBoxHelper.ShowMessageBox(message, UI.SetupViewUserFluidImport, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand, MessageBoxStyle.OKYesNoCancelMessageBoxStyle, System.Windows.MessageBoxResult.None);
			}
		}

		/// <summary>
		/// Resolves the selection by searching for the view model whose Index equals the stored
		/// index. Returns null for a negative index or when no view model matches.
		/// </summary>
		private ILogicUserFluid GetSelectedUserFluid()
		{
			if (m_SelectedUserFluidIndex < 0)
			{
				return null;
			}

			var userFluidViewModel = UserFluids.FirstOrDefault(uf => uf.Index == m_SelectedUserFluidIndex);
			if (userFluidViewModel == null)
			{
				return null;
			}

			var userFluid = userFluidViewModel.UserFluid;

			return userFluid;
		}
	}
}
