/*
 * Dialog for binding a user fluid to a device with an unlock code. It shows the device serial
 * number and one of two ids, and the copy command puts them on the clipboard as a single line of
 * text. Unlock passes the code to SetDeviceBinding, and only a true result sets IsSuccess and
 * closes. Otherwise an error box appears and the dialog stays open. Cancel closes with IsSuccess
 * still false.
 */
using System;
using LordeNo.Localization;
using LordeNo.Localization.UI;
using System.Windows;
using System.Windows.Input;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    public class SetUserFluidDeviceBindingDialogViewModel : DialogViewModelBase
    {
        readonly ILogicUserFluids m_UserFluids;
        readonly ILogicUserFluid m_UserFluid;      
        string m_UnlockCode;

        public SetUserFluidDeviceBindingDialogViewModel(
            ILogicUserFluids userFluids, 
            ILogicUserFluid userFluid, 
            string deviceSerialNumber, 
            string id, 
            UserFluidIdType idType)
        {
            this.m_UserFluids = userFluids;
            this.m_UserFluid = userFluid;
            this.m_UnlockCode = string.Empty;
            this.IsSuccess = false;

            this.SerialNumber = deviceSerialNumber;
            // A DataId type fills DataId; every other type fills FlxId. The unused id is empty.
            if (UserFluidIdType.DataId == idType)
            {
                this.IsDataId = true;
                this.DataId = id;
                this.FlxId = string.Empty;
            }
            else
            {
                this.IsDataId = false;
                this.DataId = string.Empty;
                this.FlxId = id;
            }

            // The can-execute lambdas read the current state, so Unlock follows whatever
            // UnlockCode holds when it is queried.
            this.CopyToClipboardCommand = new RelayCommand(OnCopyToClipboard, () => this.CanCopy, Logic.ApplicationReportManager);
            this.UnlockCommand = new RelayCommand(OnUnlock, () => this.CanUnlock, Logic.ApplicationReportManager);
            this.CancelCommand = new RelayCommand(OnCancel, Logic.ApplicationReportManager);
        }

        public override DialogTypes DialogType
        {
            get { return DialogTypes.SetUserFluidDeviceBindingDialog; }
        }

        #region Properties

        public string WindowTitle
        {
            get
            {
                return LordeNo.Localization.UI.UI.SetupViewUserFluidDeviceBindingActivate;
            }
        }

        public string FluidName
        {
            get
            {
                return this.m_UserFluid.Name;
            }
        }

        public string SerialNumber { get; private set; }
        
        public string FlxId { get; private set; }
        
        public string DataId { get; private set; }
        
        public bool IsDataId { get; private set; }

        public bool IsSuccess { get; private set; }

        #endregion

        #region View Members

        /// <summary>
        /// Notifies on every set, with no equality check; CanUnlock reads the field directly.
        /// </summary>
        public string UnlockCode
        {
            get
            {
                return m_UnlockCode;
            }
            set
            {
                m_UnlockCode = value;
                OnPropertyChanged(() => UnlockCode);
            }
        }

        public bool CanCopy
        {
            get
            {
                return true;
            }
        }

        public bool CanUnlock
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.m_UnlockCode);
            }
        }

        public ICommand CopyToClipboardCommand { get; private set; }

        public ICommand UnlockCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public Action CloseAction { get; set; }

        #endregion

        void OnCopyToClipboard()
        {
            // Labels the id with its kind so the receiver can tell a DataID from a FlxID.
            var id = this.IsDataId 
                   ? string.Format("DataID={0}", this.DataId) 
                   : string.Format("FlxID={0}", this.FlxId);

            // Example: serial SN1 with DataId A7 gives "SN1;DataID=A7".
            var text = string.Format("{0};{1}", this.SerialNumber, id);

            Clipboard.SetText(text);
        }

        void OnUnlock()
        {
            // Repeats the CanUnlock test, so a blank code shows the error instead of reaching
            // SetDeviceBinding.
            if (string.IsNullOrWhiteSpace(this.m_UnlockCode))
            {
                ShowErrorMessage();
                return;
            }

            var success = this.m_UserFluids.SetDeviceBinding(this.m_UserFluid, this.m_UnlockCode);
            if (!success)
            {
                ShowErrorMessage();
                return;
            }

            // IsSuccess is set before closing so the owner can read it after CloseAction returns.
            this.IsSuccess = true;
            this.CloseAction.Invoke();
        }

        void OnCancel()
        {
            this.CloseAction.Invoke();
        }

        /// <summary>
        /// The same message covers both a blank code and a rejected binding.
        /// </summary>
        static void ShowErrorMessage()
        {
            var message = LordeNo.Localization.UI.UI.SetupViewUserFluidDeviceBindingFailed;
            MessageBoxHelper.ShowMessageBox(message, LordeNo.Localization.UI.UI.SetupViewUserFluidDeviceBindingUnlockHeader, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxStyle.OKYesNoCancelMessageBoxStyle);            
        }
    }
}
