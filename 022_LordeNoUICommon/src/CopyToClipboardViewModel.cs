/*
 * Backs a copy-to-clipboard panel with six fixed export sizes and three caption toggles. They all
 * read and write the shared image export configuration reached through CurrentConfig.GlobalConfig
 * and hold no state of their own. An ExportSizeViewModel reports itself active when the configured
 * width and height equal its own, and selecting it writes its size into the configuration. Because
 * the state lives in the configuration, RaiseAllPropertiesChanged is how bindings are refreshed
 * after the configuration changes. The copy command comes from the caller.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using LordeNo.Configuration.Contracts;

namespace LordeNo.UI.Common
{
    public class CopyToClipBoardViewModel : ViewModelBase
    {
        public CopyToClipBoardViewModel(ICommand copyToClipboardCommand, bool isImageContextVisible = true):base("")
        {
            this.ExportToClipboardCommand = copyToClipboardCommand;
            // Sizes with ratios 4:1, 2:1 and 4:3 at two widths. If the configured size matches
            // none of them, no entry is active.
            this.ExportSizes = new List<ExportSizeViewModel>
                                       {
                                           new ExportSizeViewModel(1280, 320, ExportConfig),
                                           new ExportSizeViewModel(1280, 640, ExportConfig),
                                           new ExportSizeViewModel(1280, 960, ExportConfig),
                                           new ExportSizeViewModel(2560, 640, ExportConfig),
                                           new ExportSizeViewModel(2560, 1280, ExportConfig),
                                           new ExportSizeViewModel(2560, 1920, ExportConfig)
                                       };
            this.IsImageContextVisible = isImageContextVisible;
        }

        #region Command

        public ICommand ExportToClipboardCommand { get; private set; }

        #endregion

        #region View

        public List<ExportSizeViewModel> ExportSizes { get; private set; }

        /// <summary>
        /// Built fresh from the configuration on every read.
        /// </summary>
        public Size ExportSize
        {
            get
            {
                return new Size(ExportConfig.Width, ExportConfig.Height);
            }
        }

        public void RaiseAllPropertiesChanged()
        {
            OnPropertyChanged(() => ShowNameOfDataSource);
            OnPropertyChanged(() => ShowNoOfMeasSeries);
            OnPropertyChanged(() => ShowDateOfMeasurement);
            OnPropertyChanged(() => IsImageContextVisible);
            
            foreach (var size in this.ExportSizes)
            {
                // Assigning Active to itself raises its notification. A true value rewrites the
                // same size into the configuration, and a false value writes nothing.
                size.Active = size.Active;
            }
        }

        public bool IsImageContextVisible { get; private set; }

        #region DeviceProperties

        public bool ShowNameOfDataSource 
        {
            get
            {
                return ExportConfig.ShowDataSourceName;
            }
            // Writes straight into the configuration and notifies on every set, with no equality
            // check; the two toggles below behave the same way.
            set
            {
                ExportConfig.ShowDataSourceName = value;
                OnPropertyChanged(()=> ShowNameOfDataSource);
            }
        }
        
        public bool ShowNoOfMeasSeries 
        {
            get
            {
                return ExportConfig.ShowNoOfMeasSeries;
            }
            set
            {
                ExportConfig.ShowNoOfMeasSeries = value;
                OnPropertyChanged(() => ShowNoOfMeasSeries);
            }
        }
        
        public bool ShowDateOfMeasurement 
        {
            get
            {
                return ExportConfig.ShowDateOfMeasurement;
            }
            set
            {
                ExportConfig.ShowDateOfMeasurement = value;
                OnPropertyChanged(() => ShowDateOfMeasurement);
            }
        }
        
        #endregion Device Props

        #endregion

        /// <summary>
        /// Looked up on every access, so a replaced configuration object is picked up.
        /// </summary>
        IImageExportConfig ExportConfig
        {
            get
            {
                return CurrentConfig.GlobalConfig.ImageExportConfig;
            }
        }
    }

    public class ExportSizeViewModel : ViewModelBase
    {
        readonly int m_Width;
        readonly int m_Height;

        public ExportSizeViewModel(int width, int height, IImageExportConfig exportConfig)
            : base("")
        {
            m_Width = width;
            m_Height = height;
            // A true result writes back the size that already matches, and a false result only
            // notifies, so construction never changes the configuration.
            this.Active = exportConfig.Height == height && exportConfig.Width == width;
        }

        #region Properties

        public int Width
        {
            get
            {
                return m_Width;
            }
        }

        public int Height
        {
            get
            {
                return m_Height;
            }
        }
        
        public bool Active
        {
            get
            {
                // Computed, not stored: selecting another entry makes this getter return false,
                // but this entry raises no notification for it.
                return this.ExportConfig.Width == this.m_Width && this.ExportConfig.Height == this.m_Height;
            }
            set
            {
                // Setting false leaves the configuration unchanged, so the chosen size changes
                // only when another entry is set to true.
                if (value)
                {
                    this.ExportConfig.Width = this.Width;
                    this.ExportConfig.Height = this.Height;
                }
                OnPropertyChanged(() => this.Active);
            }
        }

        #endregion

        IImageExportConfig ExportConfig
        {
            get
            {
                return CurrentConfig.GlobalConfig.ImageExportConfig;
            }
        }
    }
}
