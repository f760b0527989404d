/*
 * Binds CSV export options to the data view configuration and runs the save-file flow that ends by
 * raising ExportData. The four delimiter flags form one radio group and the two decimal-separator
 * flags another. Each getter tests the shared configured value, and each setter writes only when
 * given true, so unchecking does nothing and checking another option changes the value. The export
 * command proposes a timestamped file name beside the active device file and shows a save dialog.
 * It then hands the chosen path to subscribers, which do the writing.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Input;
using LordeNo.Localization;

namespace LordeNo.UI.Common
{
    public class DataExportViewModel : SelectionViewModelBase
    {
        public bool IsDelimiterTab
        {
            get
            {
                // Tab and space are stored as the tokens TAB and SPACE, while semicolon and comma
                // are stored as the characters themselves.
                return CurrentConfig.DataView.ColumnDelimiter == "TAB";
            }
            set
            {
                // Ignoring false keeps a radio button that is being unchecked from clearing the
                // value. None of the delimiter setters raises change notification.
                if (false == value)
                {
                    return;
                }
                CurrentConfig.DataView.ColumnDelimiter = "TAB";
            }
        }
        public bool IsDelimiterSemicolon
        {
            get
            {
                return CurrentConfig.DataView.ColumnDelimiter == ";";
            }
            set
            {
                if (false == value)
                {
                    return;
                }
                CurrentConfig.DataView.ColumnDelimiter = ";";
            }
        }
        public bool IsDelimiterComma
        {
            get
            {
                return CurrentConfig.DataView.ColumnDelimiter == ",";
            }
            set
            {
                if (false == value)
                {
                    return;
                }
                CurrentConfig.DataView.ColumnDelimiter = ",";
            }
        }
        public bool IsDelimiterSpace
        {
            get
            {
                return CurrentConfig.DataView.ColumnDelimiter == "SPACE";
            }
            set
            {
                if (false == value)
                {
                    return;
                }
                CurrentConfig.DataView.ColumnDelimiter = "SPACE";
            }
        }

        /// <summary>
        /// A null or empty separator means default, and any non-empty one means custom, so the two
        /// flags are always opposites.
        /// </summary>
        public bool IsSeparatorDefault
        {
            get
            {
                return string.IsNullOrEmpty(CurrentConfig.DataView.DecimalSeparator);
            }
            set
            {
                if (value==false)
                {
                    return;
                }
                // Notifies the custom flag and the separator text, not IsSeparatorDefault itself.
                CurrentConfig.DataView.DecimalSeparator = string.Empty;
                OnPropertyChanged(() => this.IsSeparatorCustom);
                OnPropertyChanged(() => this.CustomSeparator);
            }
        }
        public bool IsSeparatorCustom
        {

            get
            {
                return !String.IsNullOrEmpty(CurrentConfig.DataView.DecimalSeparator);
            }
            set
            {
                if (value == false)
                {
                    return;
                }
                // Seeds the custom separator with the current culture's decimal separator (for
                // example "," under a German culture), so the value is not empty right after
                // switching.
                CurrentConfig.DataView.DecimalSeparator = Localizator.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                OnPropertyChanged(() => this.IsSeparatorCustom);
                OnPropertyChanged(() => this.CustomSeparator);
            }
        }

        public string CustomSeparator
        {
            get
            {
                return CurrentConfig.DataView.DecimalSeparator;
            }
            set
            {
                // Setting empty text flips the group back to default, and this setter raises no
                // notification.
                CurrentConfig.DataView.DecimalSeparator = value;
            }
        }

        public event EventHandler<ExportDataEventArgs> ExportData;

        public ICommand ExportCommand{get;private set;}

        public DataExportViewModel() : base("")
        {
            ExportCommand = new RelayCommand(OnExport, Logic.ApplicationReportManager);
        }

        void OnExport()
        {
            var path = ActiveDeviceData.FileName;
            var dir = string.Empty;
            var name = "LordeNo_Data.csv";
            // With no device file name, the folder stays empty and the fixed fallback name is
            // used.
            if (!string.IsNullOrEmpty(path))
            {
                dir = Path.GetDirectoryName(path);
                // Example: a device file C:\data\run1.xyz gives folder C:\data and name run1.csv.
                name = Path.GetFileName(Path.ChangeExtension(path, "csv"));
            }
            // Prefixes the local time down to the minute, in the form yyyy_MM_dd_HH_mm_, so
            // run1.csv becomes that prefix followed by run1.csv.
            name = String.Format("{0:yyyy_MM_dd_HH_mm_}", DateTime.Now) + name;
            var fileSaveVm = new FileSaveDialogViewModel
                                {
                                    DefaultExt = ".csv",
                                    Filter = Localizator.GetText(ECategory.UI, "CommonFilesCSVFiles") + " (*.csv)|*.csv|" +
                                             Localizator.GetText(ECategory.UI, "CommonFilesAllFiles") + " (*.*)|*.*",
                                    Title = Localizator.GetText(ECategory.UI, "DataViewExportSaveAs"),
                                    InitialDirectory = dir,
                                    FileName = name
                                };
            OpenDialog(fileSaveVm);
            // Only a dialog that reports IsClosed continues; otherwise the export stops without
            // raising the event.
            if (!fileSaveVm.IsClosed)
            {
                return;
            }
            // With no subscribers, nothing is exported.
            if (null != ExportData)
            {
                ExportData(this, new ExportDataEventArgs(fileSaveVm.FileName));
            }
        }
    }
}
