/*
 * Lets the user choose a data set of the given device data whose setup is restored from the named
 * file, or abort. The restore command stores the data set only when its parameter is a
 * SelectableDataSetViewModel, and then always closes. Abort closes with DataSetViewModelForRestore
 * left null, which is how the owner tells an abort apart; any other parameter also closes with
 * null.
 */
using System;
using System.Windows.Input;
using LordeNo.Localization;

namespace LordeNo.UI.Common
{
    public class RestoreDialogViewModel : DialogViewModelBase
    {
        public RestoreDialogViewModel(string fileName, DeviceDataViewModel deviceDataViewModel)
        {
            this.RestoreDataSetSetupCommand = new RelayCommandWithParameter(OnRestoreDataSetSetup, OnCanRestoreDataSetSetup, Logic.ApplicationReportManager);
            this.AbortRestoreCommand = new RelayCommand(OnAbortRestore, Logic.ApplicationReportManager);

            this.DeviceDataForRestore = deviceDataViewModel;
            this.DataSetViewModelForRestore = null;
            // The file name is appended after the localized title text, separated by a space.
            this.WindowTitle = string.Format("{0} {1}", Localizator.GetText(ECategory.UI, "DataSourceViewDeviceRestoreSetup"), fileName);
        }

        public override DialogTypes DialogType
        {
            get { return DialogTypes.RestoreDialog; }
        }

        #region Properties

        // data set used for restore
        public DataSetViewModel DataSetViewModelForRestore { get; private set; }
        
        // device data used for restore
        public DeviceDataViewModel DeviceDataForRestore { get; private set; }        
        
        #endregion

        #region View Members

        public string WindowTitle { get; private set; }

        public ICommand RestoreDataSetSetupCommand { get; private set; }

        public ICommand AbortRestoreCommand { get; private set; }

        public Action CloseAction { get; set; }

        #endregion
        
        void OnRestoreDataSetSetup(object dataSetViewModel)
        {
            // Any parameter of another type leaves the result null, exactly like an abort.
            var dataSet = dataSetViewModel as SelectableDataSetViewModel;
            if (dataSet != null)
            {
                this.DataSetViewModelForRestore = dataSet.DataSet;
            }

            // CloseAction must be assigned before the command runs, or this call throws.
            this.CloseAction.Invoke();
        }

        bool OnCanRestoreDataSetSetup(object dataSetViewModel)
        {
            // Always enabled; an unsuitable parameter is handled in the execute method instead.
            return true;
        }

        void OnAbortRestore()
        {
            this.CloseAction.Invoke();
        }
    }
}
