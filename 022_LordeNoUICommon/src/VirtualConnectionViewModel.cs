namespace LordeNo.UI.Common
{
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Linq;
    using LordeNo.Contracts.Logic;
    using System.Windows.Input;
    using System;
    using System.Windows;
    using LordeNo.Localization.UI;
    using System.IO;
    using LordeNo.Contracts.Common;

    [GeneratedCode("LordeNo.AutoGeneratorLibrary.Contracts.ViewModel", null)]
    public class VirtualConnectionViewModel : ConnectionViewModel
    {
        public VirtualConnectionViewModel(IVirtualConnection logicConnection)
            : base(logicConnection)
        {
            Connections = new List<ConnectionViewModel>();
            VirtualDeviceData = new VirtualDeviceDataViewModel(this, logicConnection.VirtualDeviceData, DeviceControl);
            SaveCommand = new RelayCommand(OnSaveDataSeries, Logic.ApplicationReportManager);
        }

        void OnSaveDataSeries()
        {
            // save data series which are enabled and have the supported data format
            var selectedDataSets = VirtualDeviceData.VirtualDataSets.Where(s => s.IsEnabled).Where(s => !s.DataSet.IsSetup).ToArray();

            var savableFluxusDataSets = selectedDataSets.Where(s => s.DataSet.DataSet.AvailableDataFormats.Contains(FluxusDataFormat.FluxusFormat)).ToArray();

            var notSavableFluxusDataSets = selectedDataSets.Where(s => !s.DataSet.DataSet.AvailableDataFormats.Contains(FluxusDataFormat.FluxusFormat)).ToArray();
            if (notSavableFluxusDataSets.Any())
            {
                // show user a list of not savable data series and ask him to cancel the operation
                var list = string.Join(Environment.NewLine, notSavableFluxusDataSets.Select(s => string.Format("{0} No. {1}", s.Connection.ActiveDeviceDataName, s.DataSet.Infos.Index)));
                var message = UI.DataSourceViewSaveDataSeriesNotSavedSeriesMessage + Environment.NewLine + Environment.NewLine + list;
                if (MessageBoxResult.OK != MessageBoxHelper.ShowMessageBox(message, UI.CommonAttention, MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxStyle.CommonMessageBoxStyle))
                    return;
            }

            var fileSaveDialog = GetFileSaveDialog();

            OpenDialog(fileSaveDialog);
            if (fileSaveDialog.IsClosed == false)
                return;

            // remember new save directory
            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles = Path.GetDirectoryName(fileSaveDialog.FileName);

            using (var fileStream = File.Create(fileSaveDialog.FileName))
            {
                foreach (var selectedDataSet in savableFluxusDataSets)
                {
                    selectedDataSet.DataSet.DataSet.ToStream(FluxusDataFormat.FluxusFormat, fileStream);
                }
            }
        }

        private static FileSaveDialogViewModel GetFileSaveDialog()
        {
            return new FileSaveDialogViewModel
                   {
                       Title = UI.CommonSaveFile,
                       InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles,
                       FileName = "AllSources " + string.Format("{0:yyyy_MM_dd_HH_mm_} ", DateTime.Now), 
                       Filter = UI.CommonFilesNewBinaryFiles + " (*.fluxus)|*.fluxus",
                       DefaultExt = ".fluxus"
                   };
        }

        #region properties

        public List<ConnectionViewModel> Connections { get; private set; }

        public VirtualDeviceDataViewModel VirtualDeviceData { get; private set; }


        public ICommand SaveCommand { get; private set; }
        #endregion
        #region overrides

        public override DeviceDataViewModel DeviceData
        {
            get { 
                return VirtualDeviceData; 
            }
        }

        public override bool HasDeviceData
        {
            get { 
                return VirtualDeviceData != null; 
            }
        }

        #endregion

        public void AddConnection(ConnectionViewModel connection)
        {
            Connections.Add(connection);
        }

        public void RemoveConnection(ConnectionViewModel connection)
        {
            Connections.Remove(connection);
        }
    }
}
