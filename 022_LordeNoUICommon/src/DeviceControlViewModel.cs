/*
 * Drives a WPF view that loads data files or connects to a measuring device, then reads, writes,
 * restores and sends setups, and runs monitoring, totalizer, snap, logger and simulation
 * operations. Nearly all state comes from the shared ConnectionViewModel: its ConnectionState
 * decides which commands can execute and which Is... flags are true. The owner pushes changes in
 * through the public methods such as ConnectionStateChanged, SelectionChanged and DataSetAdded,
 * which raise PropertyChanged for the derived flags. Device-control events and operation callbacks
 * are handed to BeginInvoke, and their outcome is reported through UserFeedback. Each device
 * operation first resets UserFeedback, then fetches ActiveDevice and returns silently if it is
 * null.
 */
namespace LordeNo.UI.Common
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Windows;
  using System.Windows.Input;

  using LordeNo.Configuration.Contracts;
  using LordeNo.Contracts.Common;
  using LordeNo.Contracts.DataProvider;
  using LordeNo.Contracts.DataSource;
  using LordeNo.Contracts.Logic;
  using LordeNo.Definitions;
  using LordeNo.Localization;
  using GardeVik.Tools.TraceLog;

  using FluxusCommand = LordeNo.Contracts.DataProvider.DeviceCommand;
  using UILocalizable = LordeNo.Localization.UI.UI;

  /// <summary>
  /// Exposes one ICommand per toolbar action plus many read-only flags for binding. Most flags are
  /// computed on demand from m_Connection, so they stay correct only because the public change
  /// methods raise PropertyChanged for them.
  /// </summary>
  public class DeviceControlViewModel : ViewModelBase
  {
    /// <summary>
    /// The connection this view model reads its state, device data and model from. It is assigned
    /// in the constructor and used by almost every member.
    /// </summary>
    private readonly ConnectionViewModel m_Connection;

    /// <summary>
    /// Holds statistics only while monitoring runs. MonitoringModeChanged creates it on Running and
    /// uninitializes and clears it on Stopped.
    /// </summary>
    private MonitoringStatisticsViewModel m_MonitoringStatisticsViewModel;

    /// <summary>
    /// Sign argument sent with ResetTotalizer. It starts as On and must be one of the
    /// TotalizerSigns entries offered to the view.
    /// </summary>
    private EFluxusArgument m_ResetTotalizerSign;

    private double m_SimulationPlaySpeed;

    private double m_SimulationMaxPlaySpeed;

    private string m_SimulationPlayPauseButtonContent;

    /// <summary>
    /// Number of data sets LoadFile reported for the file being loaded. DataSetAdded divides by it
    /// to compute progress, and 0 marks an unknown count.
    /// </summary>
    private int m_DataSetsInFile;

    /// <summary>
    /// Counts data sets that failed to load for lack of memory. It is cleared when a file load
    /// starts and after the warning is shown on reaching TransmitterIdle.
    /// </summary>
    private int m_AddDataSetFailOutOfMemoryCount;

    /// <summary>
    /// Index of the data set to activate once a file opened from the file LRU list has loaded.
    /// OpenFile and OpenStandardSetup set it to null so that no set is preselected.
    /// </summary>
    private int? m_LoadPerLRUSetId;

    /// <summary>
    /// Set when monitoring reaches Running and cleared by Close. While it is set, OnReadLogger
    /// first asks whether unsaved data may be discarded.
    /// </summary>
    private bool m_MonitoringWasRunningAtLeastOnce;


    /// <summary>
    /// Each command gets a CanExecute lambda over the connection-state flags, so the view enables a
    /// button only in the states its handler expects. For example, StartMonitoring needs
    /// TransmitterIdle and no compare mode. The lambdas are evaluated lazily, which is why they may
    /// use m_Connection even though it is assigned further down.
    /// </summary>
    public DeviceControlViewModel(ConnectionViewModel connectionViewModel)
      : base(UILocalizable.DataSourceView)
    {
      OpenFileCommand = new RelayCommand(OnOpenFile, () => IsIdle || IsFileLoaded, Logic.ApplicationReportManager);
      CloseFileCommand = new RelayCommand(OnCloseFile, () => IsFileLoaded, Logic.ApplicationReportManager);
      SaveAllCommand = new RelayCommand(OnSaveAll, CanSaveAllExecuted, Logic.ApplicationReportManager);
      SaveSnapsCommand = new RelayCommand(OnSaveSnaps, () => (IsFileLoaded || IsDeviceIdle || IsOffline || IsMonitoring) && HasSignalSnaps, Logic.ApplicationReportManager);
      DeleteDataSetCommand = new RelayCommandWithParameter(OnDeleteDataSet, o => IsFileLoaded || IsDeviceIdle, Logic.ApplicationReportManager);
      SetDataSetSetupCommand = new RelayCommandWithParameter(OnSetDataSetSetup, o => IsFileLoaded || IsDeviceIdle, Logic.ApplicationReportManager);
      ConnectDeviceCommand = new RelayCommand(OnConnectDevice, () => IsIdle, Logic.ApplicationReportManager);
      DisconnectDeviceCommand = new RelayCommand(OnDisconnectDevice, () => IsDisconnectDeviceEnabled, Logic.ApplicationReportManager);
      ResetDeviceCommand = new RelayCommand(OnResetDevice, () => !IsConnecting && !IsDisconnecting && !IsOffline && !IsDeviceBusy, Logic.ApplicationReportManager);
      FirmwareUpdateCommand = new RelayCommand(OnFirmwareUpdate, () => !IsConnecting && !IsDisconnecting && !IsOffline && !IsDeviceBusy, Logic.ApplicationReportManager);
      SetDeviceTimeCommand = new RelayCommand(OnSetDeviceTime, () => !IsConnecting && !IsDisconnecting && !IsOffline && !IsDeviceBusy, Logic.ApplicationReportManager);
      GetDeviceTimeCommand = new RelayCommand(OnGetDeviceTime, () => !IsConnecting && !IsDisconnecting && !IsOffline && !IsDeviceBusy, Logic.ApplicationReportManager);
      ReadSetupCommand = new RelayCommand(OnReadSetup, () => IsDeviceIdle, Logic.ApplicationReportManager);
      ReadSnapsCommand = new RelayCommand(OnReadSnaps, () => IsDeviceIdle || IsMonitoring, Logic.ApplicationReportManager);
      MakeSnapCommand = new RelayCommand(OnMakeSnap, () => IsDeviceIdle || IsMonitoring, Logic.ApplicationReportManager);
      DeleteSnapsCommand = new RelayCommand(OnDeleteSnaps, () => IsDeviceIdle || IsMonitoring, Logic.ApplicationReportManager);
      ResetTotalizerCommand = new RelayCommand(OnResetTotalizer, () => IsDeviceIdle || IsMonitoring, Logic.ApplicationReportManager);
      StartTotalizerCommand = new RelayCommand(OnStartTotalizer, () => IsDeviceIdle || IsMonitoring, Logic.ApplicationReportManager);
      StopTotalizerCommand = new RelayCommand(OnStopTotalizer, () => IsDeviceIdle || IsMonitoring, Logic.ApplicationReportManager);
      ReadLoggerCommand = new RelayCommand(OnReadLogger, () => IsDeviceIdle, Logic.ApplicationReportManager);
      DeleteSeriesCommand = new RelayCommand(OnDeleteSeries, () => IsDeviceIdle, Logic.ApplicationReportManager);
      StartMonitoringCommand = new RelayCommand(OnStartMonitoring, () => IsDeviceIdle && !IsCompareMode, Logic.ApplicationReportManager);
      StopMonitoringCommand = new RelayCommand(OnStopMonitoring, () => IsMonitoringOrStarting, Logic.ApplicationReportManager);
      RestoreSetupCommand = new RelayCommand(OnRestoreSetup, () => IsDeviceIdle && !ActiveDeviceData.IsDataSeriesActive && IsReadSetupSupported, Logic.ApplicationReportManager);
      WriteSetupCommand = new RelayCommand(OnWriteSetup, () => IsDeviceIdle && ActiveDeviceData.IsCurrentSetupActive && (!Measuring.IsMeasureSupported || Measuring.IsMeasureStopped), Logic.ApplicationReportManager);
      SaveSetupCommand = new RelayCommand(OnSaveSetup, () => HasActiveDataSet && (IsFileLoaded || IsDeviceIdle || IsOffline), Logic.ApplicationReportManager);
      ExtractFLXFileCommand = new RelayCommand(OnExtractFLXFile, () => IsFileLoaded, Logic.ApplicationReportManager);
      CancelCommand = new RelayCommand(OnCancel, () => IsDeviceBusy || IsConnecting || IsDisconnecting, Logic.ApplicationReportManager);
      StartAndPauseSimulationCommand = new RelayCommand(OnStartAndPauseSimulation, () => IsSimulationSupported && !IsCompareMode, Logic.ApplicationReportManager);
      StopSimulationCommand = new RelayCommand(OnStopSimulation, () => IsSimulationSupported && IsSimulationRunningOrPaused, Logic.ApplicationReportManager);

      // UserFeedback has to exist before MeasuringViewModel is created, because the same instance
      // is passed to it.
      UserFeedback = new UserFeedback();
      USBConnectViewModel = new USBConnectListViewModel();
      USBConnectViewModel.USBDeviceSelected += USBConnectViewModel_USBDeviceSelected;

      ConnectionKindViewModel = new ConnectionKindViewModel(connectionViewModel);
      ConnectionKindViewModel.Close += ConnectionKindViewModel_Close;

      ConnectionConfiguration = new DeviceConnectionConfiguration(ConnectionKindViewModel);

      FileLRU = new LeastRecentUsedFileListViewModel();
      FileLRU.LeastRecentlyUsedFileSelected += FileLRU_LeastRecentlyUsedFileSelected;
      FileLRU.LRUChanged += FileOrDeviceLRU_Changed;

      DeviceLRU = new LeastRecentUsedDeviceListViewModel(connectionViewModel, ConnectionKindViewModel);
      DeviceLRU.LeastRecentlyUsedDeviceSelected += DeviceLRU_LeastRecentlyUsedDeviceSelected;
      DeviceLRU.Close += DeviceLRU_Close;
      DeviceLRU.LRUChanged += FileOrDeviceLRU_Changed;

      CommandChannels = new CommandChannelsViewModel(connectionViewModel);
      Measuring = new MeasuringViewModel(connectionViewModel, UserFeedback);
      Measuring.MeasureInfosChanged += Measuring_MeasureInfosChanged;

      // The only sign choices offered for the ResetTotalizer command. ResetTotalizerSign is
      // initialised to the first of them.
      TotalizerSigns = new ObservableCollection<EFluxusArgument>
      {
        EFluxusArgument.On,
        EFluxusArgument.Off,
        EFluxusArgument.All
      };
      m_ResetTotalizerSign = EFluxusArgument.On;

      m_SimulationPlayPauseButtonContent = UILocalizable.CommonSimulationPlay;

      // The connection is stored and subscribed only here, so ConnectedUSBFluxusDevicesChanged and
      // ReadFromConfiguration below can rely on it.
      m_Connection = connectionViewModel;
      m_Connection.Model.ActiveDeviceControlChanged += ActiveDeviceControlChanged;
      m_Connection.Model.ConnectedUSBFluxusDevicesChanged += ConnectedUSBFluxusDevicesChanged;
      // Called once by hand so the USB list shows devices that were already connected before this
      // view model subscribed.
      ConnectedUSBFluxusDevicesChanged(this, EventArgs.Empty);

      // Must be created before GetAvailableFluxusConnectionsForSendSetup runs, because that method
      // clears and refills this collection.
      m_AvailableSendSetupTargets = new ObservableCollection<SendSetupTargetViewModel>();

      // Reads the connection kind and settings, refreshes both LRU lists and sets the play/pause
      // caption from the current state.
      ReadFromConfiguration();

      GetAvailableFluxusConnectionsForSendSetup();
      // Subscribed after the initial fill, so later changes to the targets rebuild the list
      // through OnSendSetupTargetsChanged.
      Logic.SendSetupTargetsManager.SendSetupTargetsChanged += OnSendSetupTargetsChanged;
    }


    private static readonly Source s_Log = new Source("UI.Common.DeviceControlViewModel");

    #region Events

    /// <summary>
    /// Forwarded from MeasuringViewModel.MeasureInfosChanged with this view model as sender.
    /// </summary>
    public event EventHandler<EventArgs> DeviceControlStatusInfosChanged;
    /// <summary>
    /// Raised after a file load ends, whether it succeeded or failed, including the case where
    /// LoadFile rejects the file at once.
    /// </summary>
    public event EventHandler<EventArgs> FileLoadingFinished;
    /// <summary>
    /// Raised when either the file LRU list or the device LRU list reports a change.
    /// </summary>
    public event EventHandler<EventArgs> FileOrDeviceLRUChanged;

    #endregion


    #region Properties

    public ObservableCollection<EFluxusArgument> TotalizerSigns { get; private set; }

    public UserFeedback UserFeedback { get; private set; }

    public LeastRecentUsedFileListViewModel FileLRU { get; private set; }

    public LeastRecentUsedDeviceListViewModel DeviceLRU { get; private set; }

    public USBConnectListViewModel USBConnectViewModel { get; private set; }

    public DeviceConnectionConfiguration ConnectionConfiguration { get; private set; }

    public ConnectionKindViewModel ConnectionKindViewModel { get; private set; }

    public CommandChannelsViewModel CommandChannels { get; private set; }

    public MeasuringViewModel Measuring { get; private set; }

    public MonitoringStatisticsViewModel MonitoringStatisticsViewModel
    {
      get { return m_MonitoringStatisticsViewModel; }
      private set
      {
        if (value == m_MonitoringStatisticsViewModel)
        {
          return;
        }

        m_MonitoringStatisticsViewModel = value;

        OnPropertyChanged(() => MonitoringStatisticsViewModel);
      }
    }

    /// <summary>
    /// Empty when there is no active device or the device is neither starting nor running its
    /// monitoring.
    /// </summary>
    public string MonitoringProgressBarText
    {
      get
      {
        if (!m_Connection.Model.HasActiveDevice)
        {
          return string.Empty;
        }
        switch (m_Connection.Model.ActiveDevice.MonitoringMode)
        {
          case MonitoringMode.Running:
            return UILocalizable.DataSourceViewDeviceMonitorRunning;
          case MonitoringMode.Starting:
            return UILocalizable.DataSourceViewDeviceMonitorStarting;
          default:
            return string.Empty;
        }
      }
    }

    public EFluxusArgument ResetTotalizerSign
    {
      get { return m_ResetTotalizerSign; }
      set
      {
        if (value == m_ResetTotalizerSign)
        {
          return;
        }

        m_ResetTotalizerSign = value;

        OnPropertyChanged(() => ResetTotalizerSign);
      }
    }

    /// <summary>
    /// The value is rounded to one decimal below 100 and to a whole number from 100 up, so 12.34
    /// becomes 12.3 and 150.6 becomes 151. The change is pushed to the simulation only when
    /// simulation is supported, but the property itself is updated in every case.
    /// </summary>
    public double SimulationPlaySpeed
    {
      get { return m_SimulationPlaySpeed; }
      set
      {
        // This compares the unrounded input with the stored rounded value.
        if (m_SimulationPlaySpeed == value)
        {
          return;
        }

        m_SimulationPlaySpeed = Math.Round(value, value < 100.0 ? 1 : 0);

        OnPropertyChanged(() => SimulationPlaySpeed);

        if (!IsSimulationSupported)
        {
          return;
        }

        m_Connection.Model.Simulation.SetSpeed(m_SimulationPlaySpeed);
      }
    }

    /// <summary>
    /// Set by SelectionChanged from the active data set's point distance. It also notifies
    /// SimulationTimeIncrement, because that value is derived from this one.
    /// </summary>
    public double SimulationMaxPlaySpeed
    {
      get { return m_SimulationMaxPlaySpeed; }
      private set
      {
        if (m_SimulationMaxPlaySpeed == value)
        {
          return;
        }

        m_SimulationMaxPlaySpeed = value;

        OnPropertyChanged(() => SimulationMaxPlaySpeed);
        OnPropertyChanged(() => SimulationTimeIncrement);
      }
    }

    /// <summary>
    /// The slider step is the range above speed 1 divided into 30 steps, rounded to two decimals. A
    /// maximum of 31 gives (31 - 1) / 30 = 1.0, and a maximum of 100 gives 99 / 30 = 3.3. Without
    /// an active data set the step is 1.0.
    /// </summary>
    public double SimulationTimeIncrement
    {
      get
      {
        if (m_Connection.DeviceData.ActiveDataSet == null)
        {
          return 1.0;
        }

        return Math.Round((SimulationMaxPlaySpeed - 1) / 30.0, 2);
      }
    }

    public string SimulationPlayPauseButtonContent
    {
      get { return m_SimulationPlayPauseButtonContent; }
      set
      {
        if (m_SimulationPlayPauseButtonContent == value)
        {
          return;
        }

        m_SimulationPlayPauseButtonContent = value;

        OnPropertyChanged(() => SimulationPlayPauseButtonContent);
      }
    }

    /// <summary>
    /// Devices without program protection always report true here, and writes to them are ignored.
    /// With protection present, the value is read from and written to the active device.
    /// </summary>
    public bool IsDeviceConfigurationAllowed
    {
      get
      {
        if (!IsDeviceProtectionSupported)
        {
          return true;
        }

        return m_Connection.Model.ActiveDevice.AllowDeviceConfigurationIfProtected;
      }
      set
      {
        if (!IsDeviceProtectionSupported)
        {
          return;
        }

        m_Connection.Model.ActiveDevice.AllowDeviceConfigurationIfProtected = value;
        OnPropertyChanged(() => IsDeviceConfigurationAllowed);
      }
    }

    /// <summary>
    /// Requires an active device of the level-one kind checked below, and then defers to the
    /// device's own support flag.
    /// </summary>
    public bool IsFirmwareUpdateSupported
    {
      get
      {
        if (!m_Connection.Model.HasActiveDevice)
        {
          return false;
        }

        if (ConnectionKindViewModel.DeviceLevel1Kind != EDeviceConnectionKindLevel1.GalriroX2)
        {
          return false;
        }

        if (m_Connection.Model.ActiveDevice == null)
        {
          return false;
        }

        return m_Connection.Model.ActiveDevice.IsFirmwareUpdateSupported;
      }
    }

    /// <summary>
    /// True only in transmitter-related states such as idle, busy, monitoring, offline, connecting,
    /// disconnecting or loading a restore file. Idle, file and simulation states never qualify. The
    /// reader build and devices that cannot write the current setup are also excluded.
    /// </summary>
    public bool IsLoadSetupSupported
    {
      get
      {
        bool isLoadSetupSupported = IsDeviceIdle || IsDeviceBusy || IsMonitoringOrStarting
          || IsOffline || IsConnecting || IsDisconnecting || IsLoadingRestoreFile;

        return isLoadSetupSupported && IsNotTheReader && IsWriteSetupSupported;
      }
    }

    public bool IsSendSetupSupported
    {
      get { return (IsFileLoaded || IsFileLoading) && IsNotTheReader; }
    }

    /// <summary>
    /// Sending needs a file in the FileActive state, so a running or paused simulation does not
    /// qualify. It also needs a current setup that is a setup and is active, and a data name that
    /// does not end in .flxxml. ToLower makes that suffix test case-insensitive.
    /// </summary>
    public bool IsSendSetupEnabled
    {
      get
      {
        if (ActiveDeviceData == null)
        {
          return false;
        }
        if (m_Connection.ActiveDeviceDataName == null)
        {
          return false;
        }
        return m_Connection.ConnectionState == ELogicConnectionState.FileActive && IsSetup && ActiveDeviceData.IsCurrentSetupActive && !m_Connection.ActiveDeviceDataName.ToLower().EndsWith(".flxxml");
      }
    }

    /// <summary>
    /// The checks run in priority order: an inactive current setup is reported before the .flxxml
    /// case, and the normal tooltip appears only when neither applies.
    /// </summary>
    public string SendSetupToolTip
    {
      get
      {
        if (!ActiveDeviceData.IsCurrentSetupActive)
        {
          return UILocalizable.DataSourceViewDeviceSendSetupDisabledNotActiveToolTip;
        }

        if (m_Connection.HasDeviceData && m_Connection.ActiveDeviceDataName.ToLower().EndsWith(".flxxml"))
        {
          return UILocalizable.DataSourceViewDeviceSendSetupDisabledFlxXmlToolTip;
        }

        return UILocalizable.DataSourceViewDeviceSendSetupToolTip;
      }
    }

    public bool IsReadSetupSupported
    {
      get { return m_Connection.Model.HasActiveDevice && m_Connection.Model.ActiveDevice.IsReadCurrentSetupSupported; }
    }

    public bool IsReadSnapsSupported
    {
      get { return m_Connection.Model.HasActiveDevice && m_Connection.Model.ActiveDevice.IsReadSnapsSupported; }
    }

    public bool IsReadLoggerSupported
    {
      get { return m_Connection.Model.HasActiveDevice && m_Connection.Model.ActiveDevice.IsReadLoggerSupported; }
    }

    public bool IsWriteSetupSupported
    {
      get { return m_Connection.Model.HasActiveDevice && m_Connection.Model.ActiveDevice.IsWriteCurrentSetupSupported; }
    }

    public bool IsMonitoringSupported
    {
      get { return m_Connection.Model.HasActiveDevice; }
    }

    public bool IsSimulationSupported
    {
      get { return m_Connection.Model.IsSimulationSupported; }
    }

    /// <summary>
    /// Each Is...Supported property below follows the same pattern: an active device is required,
    /// and then the command must be in that device's SupportedCommands.
    /// </summary>
    public bool IsResetDeviceSupported
    {
      get
      {
        return m_Connection.Model.HasActiveDevice
            && m_Connection.Model.ActiveDevice.SupportedCommands.Contains(FluxusCommand.RestartDevice);
      }
    }

    public bool IsDeleteSeriesSupported
    {
      get
      {
        return m_Connection.Model.HasActiveDevice
            && m_Connection.Model.ActiveDevice.SupportedCommands.Contains(FluxusCommand.DeleteDataSets);
      }
    }

    public bool IsMakeSnapSupported
    {
      get
      {
        return m_Connection.Model.HasActiveDevice
            && m_Connection.Model.ActiveDevice.SupportedCommands.Contains(FluxusCommand.MakeSnap);
      }
    }

    public bool IsDeleteSnapsSupported
    {
      get
      {
        return m_Connection.Model.HasActiveDevice
            && m_Connection.Model.ActiveDevice.SupportedCommands.Contains(FluxusCommand.DeleteSnaps);
      }
    }

    public bool IsResetTotalizerSupported
    {
      get
      {
        return m_Connection.Model.HasActiveDevice
            && m_Connection.Model.ActiveDevice.SupportedCommands.Contains(FluxusCommand.ResetTotalizer);
      }
    }

    public bool IsStartTotalizerSupported
    {
      get
      {
        return m_Connection.Model.HasActiveDevice
            && m_Connection.Model.ActiveDevice.SupportedCommands.Contains(FluxusCommand.StartTotalizer);
      }
    }

    public bool IsStopTotalizerSupported
    {
      get
      {
        return m_Connection.Model.HasActiveDevice
            && m_Connection.Model.ActiveDevice.SupportedCommands.Contains(FluxusCommand.StopTotalizer);
      }
    }

    public bool IsDeviceTimeOperationSupported
    {
      get
      {
        return m_Connection.Model.HasActiveDevice
            && m_Connection.Model.ActiveDevice.SupportedCommands.Contains(FluxusCommand.DeviceTimeOperations);
      }
    }

    /// <summary>
    /// The state flags below each test m_Connection.ConnectionState directly.
    /// ConnectionStateChanged raises PropertyChanged for all of them, because none stores a value
    /// of its own.
    /// </summary>
    public bool IsIdle
    {
      get { return m_Connection.ConnectionState == ELogicConnectionState.Idle; }
    }

    public bool IsFileLoading
    {
      get { return m_Connection.ConnectionState == ELogicConnectionState.FileLoading; }
    }

    /// <summary>
    /// The two simulation states also count as a loaded file, so file commands stay available while
    /// a simulation plays or is paused.
    /// </summary>
    public bool IsFileLoaded
    {
      get
      {
        return m_Connection.ConnectionState == ELogicConnectionState.FileActive
            || m_Connection.ConnectionState == ELogicConnectionState.FileSimulationRunning
            || m_Connection.ConnectionState == ELogicConnectionState.FileSimulationPaused;
      }
    }

    public bool IsDeviceIdle
    {
      get { return m_Connection.ConnectionState == ELogicConnectionState.TransmitterIdle; }
    }

    public bool IsLoadingRestoreFile
    {
      get { return m_Connection.ConnectionState == ELogicConnectionState.TransmitterLoadingRestoreFile; }
    }

    public bool IsConnecting
    {
      get { return m_Connection.ConnectionState == ELogicConnectionState.TransmitterConnecting; }
    }

    public bool IsDisconnecting
    {
      get { return m_Connection.ConnectionState == ELogicConnectionState.TransmitterDisconnecting; }
    }

    public bool IsOffline
    {
      get { return m_Connection.ConnectionState == ELogicConnectionState.TransmitterOffline; }
    }

    public bool IsDeviceBusy
    {
      get { return m_Connection.ConnectionState == ELogicConnectionState.TransmitterBusy; }
    }

    public bool IsMonitoring
    {
      get { return m_Connection.ConnectionState == ELogicConnectionState.TransmitterMonitorRunning; }
    }

    /// <summary>
    /// Disconnect is allowed in every transmitter state except busy and loading a restore file.
    /// </summary>
    public bool IsDisconnectDeviceEnabled
    {
      get { return IsDeviceIdle || IsConnecting || IsDisconnecting || IsMonitoringOrStarting || IsOffline; }
    }

    /// <summary>
    /// Shows the device tabs whenever disconnect is enabled, and also while the device is busy or a
    /// restore file is loading.
    /// </summary>
    public bool IsTabControlVisible
    {
      get { return IsDisconnectDeviceEnabled || IsDeviceBusy || IsLoadingRestoreFile; }
    }

    public bool IsMonitoringOrStarting
    {
      get
      {
        return m_Connection.ConnectionState == ELogicConnectionState.TransmitterMonitorStarting
            || m_Connection.ConnectionState == ELogicConnectionState.TransmitterMonitorRunning;
      }
    }

    public bool IsSimulationRunningOrPaused
    {
      get
      {
        return m_Connection.ConnectionState == ELogicConnectionState.FileSimulationPaused
            || m_Connection.ConnectionState == ELogicConnectionState.FileSimulationRunning;
      }
    }

    public bool IsDeviceProtectionSupported
    {
      // A device without a ProgramProtection object does not support protection. This null check
      // is also what lets IsDeviceProtected below dereference it.
      get { return m_Connection.Model.HasActiveDevice && (m_Connection.Model.ActiveDevice.ProgramProtection != null); }
    }

    public bool IsDeviceProtected
    {
      get
      {
        return IsDeviceProtectionSupported && m_Connection.Model.ActiveDevice.ProgramProtection.ProgramProtectionEnabled;
      }
    }

    /// <summary>
    /// These two flags split the busy state by the level-one device kind so that the view can show
    /// a separate busy indicator for each.
    /// </summary>
    public bool IsOldFluxusBusy
    {
      get { return IsDeviceBusy && ConnectionKindViewModel.DeviceLevel1Kind == EDeviceConnectionKindLevel1.Galriro; }
    }

    public bool IsNewFluxusBusy
    {
      get { return IsDeviceBusy && ConnectionKindViewModel.DeviceLevel1Kind == EDeviceConnectionKindLevel1.GalriroX2; }
    }

    public bool HasActiveDeviceData
    {
      get { return m_Connection.DeviceData != null; }
    }

    /// <summary>
    /// Returns null when HasActiveConnection is false, even if DeviceData itself is set.
    /// HasActiveDeviceData tests DeviceData directly.
    /// </summary>
    public DeviceDataViewModel ActiveDeviceData
    {
      get
      {
        if (!HasActiveConnection)
        {
          return null;
        }
        return m_Connection.DeviceData;
      }
    }

    public bool HasActiveDataSet
    {
      get { return HasActiveDeviceData && (ActiveDeviceData.ActiveDataSet != null); }
    }

    public DataSetViewModel ActiveDataSet
    {
      get
      {
        if (!HasActiveDataSet)
        {
          return null;
        }

        return ActiveDeviceData.ActiveDataSet;
      }
    }

    public bool HasCurrentSetup
    {
      get { return HasActiveDeviceData && (m_Connection.DeviceData.CurrentSetup != null); }
    }

    public bool HasDataSets
    {
      get { return HasActiveDeviceData && m_Connection.DeviceData.DataSets.Any(); }
    }

    public bool HasSignalSnaps
    {
      get { return HasActiveDeviceData && m_Connection.DeviceData.SignalSnaps.Any(); }
    }

    /// <summary>
    /// Used by CanSaveAllExecuted: saving needs at least a current setup, one data set or one
    /// signal snap.
    /// </summary>
    public bool HasAnyData
    {
      get
      {
        return HasCurrentSetup || HasDataSets || HasSignalSnaps;
      }
    }

    /// <summary>
    /// Compare mode blocks starting monitoring and the simulation play/pause command.
    /// </summary>
    public bool IsCompareMode
    {
      get { return HasActiveDeviceData && m_Connection.DeviceData.CompareMode != ELogicConnectionCompareMode.None; }
    }

    /// <summary>
    /// Shown to the reader build, or when both expert settings and advanced features are enabled in
    /// the global configuration.
    /// </summary>
    public bool IsExtractFLXFileButtonVisible
    {
      get
      {
        return (CurrentConfig.GlobalConfig.EnableExpertSettings && CurrentConfig.GlobalConfig.EnableAdvancedFeatures) || CommonData.IsReader;
      }
    }

    public bool IsNotTheReader
    {
      get
      {
        return !CommonData.IsReader;
      }
    }

    public bool IsSaveAllActive
    {
      get { return CanSaveAllExecuted();}
    }



    // Send Setup

    private bool m_IsSendSetupOpen;

    private readonly ObservableCollection<SendSetupTargetViewModel> m_AvailableSendSetupTargets;

    /// <summary>
    /// The setter notifies IsSendSetupEnabled and SendSetupToolTip so that they are refreshed when
    /// the send-setup list opens or closes.
    /// </summary>
    public bool IsSendSetupOpen
    {
      get
      {
        return m_IsSendSetupOpen;
      }
      set
      {
        if (value == m_IsSendSetupOpen)
        {
          return;
        }

        m_IsSendSetupOpen = value;
        OnPropertyChanged(() => IsSendSetupEnabled);
        OnPropertyChanged(() => SendSetupToolTip);
      }
    }

    public ObservableCollection<SendSetupTargetViewModel> AvailableSendSetupTargets
    {
      get { return m_AvailableSendSetupTargets;}
    }

    /// <summary>
    /// Works as a trigger rather than stored state: the getter always returns null, and picking a
    /// target in the view sends the current setup to it. ReleaseList then notifies this property,
    /// so the bound selection falls back to null and the same target can be picked again.
    /// </summary>
    public SendSetupTargetViewModel SelectedSendSetupTarget
    {
      get { return null; }
      set
      {
        if (value == null)
        {
          return;
        }

        // A false result from HandleSetupChanges aborts the send before anything is transmitted,
        // and the list is still released.
        bool result = m_Connection.DeviceData.HandleSetupChanges();

        if (result == false)
        {
          ReleaseList();
          return;
        }

        ISendSetupTargetsManager sendSetupTargetsManager = Logic.SendSetupTargetsManager;

        UserFeedback.Reset(DeviceOperation.ConnectDevice);

        ISendSetupTarget sendSetupTarget = value.SendSetupTarget;

        // HandleRestoreConflicts is passed so that the manager can ask the user through a dialog
        // when the setup conflicts with the target.
        bool success = sendSetupTargetsManager.SendSetup(sendSetupTarget, m_Connection.DeviceData.CurrentSetup.DataSet,
          HandleRestoreConflicts);

        if (success)
        {
          string name = sendSetupTarget.Name;
          UserFeedback.SetSuccessMessage(string.Format(UILocalizable.DataSourceViewSuccessSendSetup, name));
        }
        else
        {
          UserFeedback.SetErrorMessage(UILocalizable.DataSourceViewErrorSendSetup);
        }

        ReleaseList();
      }
    }
    #endregion


    #region Infrastructure

    #region Commands

    public ICommand OpenFileCommand { get; private set; }

    public ICommand CloseFileCommand { get; private set; }

    public ICommand SaveAllCommand { get; private set; }

    public ICommand SaveSnapsCommand { get; private set; }

    public ICommand DeleteDataSetCommand { get; private set; }

    public ICommand SetDataSetSetupCommand { get; private set; }

    public ICommand ConnectDeviceCommand { get; private set; }

    public ICommand DisconnectDeviceCommand { get; private set; }

    public ICommand ResetDeviceCommand { get; private set; }

    public ICommand ReadSetupCommand { get; private set; }

    public ICommand ReadSnapsCommand { get; private set; }

    public ICommand MakeSnapCommand { get; private set; }

    public ICommand DeleteSnapsCommand { get; private set; }

    public ICommand ResetTotalizerCommand { get; private set; }

    public ICommand StartTotalizerCommand { get; private set; }

    public ICommand StopTotalizerCommand { get; private set; }

    public ICommand ReadLoggerCommand { get; private set; }

    public ICommand DeleteSeriesCommand { get; private set; }

    public ICommand StartMonitoringCommand { get; private set; }

    public ICommand StopMonitoringCommand { get; private set; }

    public ICommand RestoreSetupCommand { get; private set; }

    public ICommand WriteSetupCommand { get; private set; }

    public ICommand SaveSetupCommand { get; private set; }

    public ICommand ExtractFLXFileCommand { get; private set; }

    public ICommand CancelCommand { get; private set; }

    public ICommand StartAndPauseSimulationCommand { get; private set; }

    public ICommand StopSimulationCommand { get; private set; }

    public ICommand FirmwareUpdateCommand { get; private set; }

    public ICommand SetDeviceTimeCommand { get; private set; }

    public ICommand GetDeviceTimeCommand { get; private set; }

    #endregion Commands


    #region EventHandler

    /// <summary>
    /// The connection-kind and device-LRU views both close the current data through Close without
    /// asking, unlike TryClose.
    /// </summary>
    private void ConnectionKindViewModel_Close(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Pending data must be discardable before another file is loaded. The set index from the LRU
    /// entry is stored before loading so that FileLoadingFinishedHandler can activate that set once
    /// loading succeeds.
    /// </summary>
    private void FileLRU_LeastRecentlyUsedFileSelected(object sender, LeastRecentlyUsedFileSelectedEventArgs e)
    {
      bool result = TryClose();

      if (result == false)
      {
        return;
      }

      m_LoadPerLRUSetId = e.Set;

      OpenFileInternal(e.File);
    }

    /// <summary>
    /// Reads the configuration rather than writing it, the reverse of OnConnectDevice, so that the
    /// connection settings come from the configuration before Connect.
    /// </summary>
    private void DeviceLRU_LeastRecentlyUsedDeviceSelected(object sender, LeastRecentlyUsedDeviceSelectedEventArgs e)
    {
      ConnectionConfiguration.ReadFromConfiguration();
      Connect();
    }

    private void DeviceLRU_Close(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// These two handlers forward child events with this view model as sender. When nobody
    /// subscribes, they do nothing.
    /// </summary>
    private void FileOrDeviceLRU_Changed(object sender, EventArgs e)
    {
      if (FileOrDeviceLRUChanged == null)
      {
        return;
      }

      FileOrDeviceLRUChanged(this, EventArgs.Empty);
    }

    private void Measuring_MeasureInfosChanged(object sender, EventArgs e)
    {
      if (DeviceControlStatusInfosChanged == null)
      {
        return;
      }

      DeviceControlStatusInfosChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// The chosen USB serial number is put into the configuration first. OnConnectDevice then
    /// writes the rest of the connection configuration and connects.
    /// </summary>
    private void USBConnectViewModel_USBDeviceSelected(object sender, USBConnectSelectedEventArgs e)
    {
      CurrentConfig.DataSourceConfig.Arm_USB_Config.SerialNumber = e.SerialNumber;
      OnConnectDevice();
    }

    #endregion


    #region CallbackHandler

    /// <summary>
    /// Subscribes to every new device control. A null control, which leaves no device active, is
    /// ignored. The ProgramProtection event is hooked only when the device has protection.
    /// </summary>
    private void ActiveDeviceControlChanged(object sender, LogicDeviceControlEventArgs args)
    {
      if (args.DeviceControl == null)
      {
        return;
      }

      args.DeviceControl.ConnectionStateChanged += OnConnectionStateChanged;
      args.DeviceControl.MonitoringChanged += MonitoringModeChanged;
      args.DeviceControl.Progress += ProgressChanged;

      if (args.DeviceControl.ProgramProtection != null)
      {
        args.DeviceControl.ProgramProtection.Changed += ProgramProtectionChanged;
      }
    }

    /// <summary>
    /// Copies the model's current USB device list into the USB selection view model.
    /// </summary>
    private void ConnectedUSBFluxusDevicesChanged(object sender, EventArgs args)
    {
      BeginInvoke(() =>
      {
        IEnumerable<IUSBDevice> connectedUSBFluxusDevices = m_Connection.Model.UsbDevices;

        USBConnectViewModel.SetUSBDevices(connectedUSBFluxusDevices);
      });
    }

    /// <summary>
    /// These completion callbacks come from device operations and only report the result through
    /// UserFeedback. SetResultMessage receives the operation-specific error text, or null for the
    /// generic commands.
    /// </summary>
    private void ConnectCompletedCallback(DeviceResult deviceResult, EConnectionState state)
    {
      BeginInvoke(() => UserFeedback.SetResultMessage(deviceResult, UILocalizable.DataSourceViewDeviceErrorConnect));
    }

    private void StartStopMonitoringCompletedCallback(DeviceResult deviceResult, MonitoringMode mode)
    {
      BeginInvoke(() => UserFeedback.SetResultMessage(deviceResult, UILocalizable.DataSourceViewDeviceErrorMonitor));
    }

    private void CommandCompletedCallback(DeviceResult deviceResult)
    {
      BeginInvoke(() => UserFeedback.SetResultMessage(deviceResult, null));
    }

    /// <summary>
    /// Only the transition to Online updates the device LRU. CurrentSetup is null-guarded because
    /// device data may not exist yet at that point.
    /// </summary>
    private void OnConnectionStateChanged(object sender, ConnectionStateEventArgs args)
    {
      BeginInvoke(() =>
      {
        if (args.ConnectionState == EConnectionState.Online)
        {
          // modify the LRU entry as soon as the connection has been established
          DataSetViewModel currentSetup = (m_Connection.DeviceData != null) ? m_Connection.DeviceData.CurrentSetup : null;
          DeviceLRU.UpdateLRUConfig(currentSetup);
        }
      });
    }

    /// <summary>
    /// Running creates fresh statistics from the active device and records that monitoring ran,
    /// which OnReadLogger checks later. Stopped tears down the statistics. Other modes change
    /// nothing here.
    /// </summary>
    private void MonitoringModeChanged(object sender, MonitoringChangedEventArgs args)
    {
      BeginInvoke(() =>
      {
        if (args.Mode == MonitoringMode.Running)
        {
          if (!m_Connection.Model.HasActiveDevice)
          {
            return;
          }

          MonitoringStatisticsViewModel = new MonitoringStatisticsViewModel(m_Connection.Model.ActiveDevice.MonitoringStatistics);

          // Unlike OnConnectionStateChanged, this dereferences DeviceData without a null check.
          DeviceLRU.UpdateLRUConfig(m_Connection.DeviceData.CurrentSetup);
          m_MonitoringWasRunningAtLeastOnce = true;
        }
        else if (args.Mode == MonitoringMode.Stopped)
        {
          if (MonitoringStatisticsViewModel != null)
          {
            MonitoringStatisticsViewModel.Uninitialize();
            MonitoringStatisticsViewModel = null;
          }

          // Only connection loss and CRT enabled produce a message. Other reasons for stopping are
          // not reported here.
          switch (args.Reason)
          {
            case MonitoringChangedReason.ConnectionLost:
              UserFeedback.SetErrorMessage(UILocalizable.DataSourceViewDeviceErrorMonitorConnectionLost);
              break;

            case MonitoringChangedReason.CRTEnabled:
              UserFeedback.SetErrorMessage(UILocalizable.DataSourceViewDeviceErrorMonitorCRT);
              break;
          }
        }
      });
    }

    /// <summary>
    /// Converts tenths of a percent to a rounded whole percent. 994 gives (994 + 5) / 10 = 99 and
    /// 995 gives 100. Math.Max keeps the shown value from going backwards within an operation.
    /// </summary>
    private void ProgressChanged(object sender, ProgressEventArgs args)
    {
      BeginInvoke(() =>
      {
        // if larger than 99.5 let the progress bar show 100%
        int progressInPercent = (args.TenthOfPercentage + 5) / 10;

        UserFeedback.ProgressInPercent = Math.Max(UserFeedback.ProgressInPercent, progressInPercent);
      });
    }

    /// <summary>
    /// Protection settings can change without any change of connection state, so the three
    /// protection flags are refreshed here as well.
    /// </summary>
    private void ProgramProtectionChanged(object sender, EventArgs eventArgs)
    {
      BeginInvoke(() =>
      {
        OnPropertyChanged(() => IsDeviceProtectionSupported);
        OnPropertyChanged(() => IsDeviceProtected);
        OnPropertyChanged(() => IsDeviceConfigurationAllowed);
      });
    }

    #endregion


    #region CommandHandler

    /// <summary>
    /// CanClose only asks whether the data may be discarded. The actual Close happens after the
    /// dialog, so cancelling the dialog keeps the current data loaded. Several file names may be
    /// returned and are handed to CommonData.OpenFiles as a group.
    /// </summary>
    private void OnOpenFile()
    {
      bool result = CanClose();

      if (result == false)
      {
        return;
      }

      FileOpenDialogViewModel sfd = new FileOpenDialogViewModel();
      sfd.Title = UILocalizable.CommonLoadFile;
      sfd.InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles;
      sfd.Multiselect = true;
      sfd.Filter = UILocalizable.CommonFilesAllFiles + " (*.*)|*.*";
      sfd.Filter += "|" + UILocalizable.CommonFilesAllFluxusFiles + " (*.FLXxml;*.fluxus;*.flx)|*.FLXxml;*.fluxus;*.flx";
      sfd.Filter += "|" + UILocalizable.CommonFilesXMLFiles + " (*.FLXxml)|*.FLXxml";
      sfd.Filter += "|" + UILocalizable.CommonFilesNewBinaryFiles + " (*.fluxus)|*.fluxus";
      sfd.Filter += "|" + UILocalizable.CommonFilesOldBinaryFiles + " (*.flx)|*.flx";
      sfd.FilterIndex = 2;
      OpenDialog(sfd);

      // IsClosed is false when the dialog was not confirmed, so nothing is closed or opened.
      if (!sfd.IsClosed)
      {
        return;
      }

      Close();

      CommonData.OpenFiles(sfd.FileNames);
    }

    private void OnCloseFile()
    {
      TryClose();
    }

    private void OnSaveAll()
    {
      m_Connection.DeviceData.Save();
    }

    /// <summary>
    /// Also used by IsSaveAllActive, so the bound flag and the command's CanExecute always agree.
    /// </summary>
    private bool CanSaveAllExecuted()
    {
      return (IsFileLoaded || IsDeviceIdle || IsOffline) && HasAnyData;
    }

    private void OnSaveSnaps()
    {
      m_Connection.DeviceData.SaveSnaps();
    }

    /// <summary>
    /// Takes the command parameter from the view. Anything other than a SelectableDataSetViewModel
    /// is ignored.
    /// </summary>
    private void OnDeleteDataSet(object dataSetViewModel)
    {
      var selectableDataSetViewModel = dataSetViewModel as SelectableDataSetViewModel;
      if (selectableDataSetViewModel == null)
      {
        return;
      }

      // Deleting the data set that is currently live first stops the simulation.
      if (selectableDataSetViewModel.DataSet.IsLive)
      {
        // Stop simulation before deleting live set
        m_Connection.Model.Simulation.Stop();
      }

      m_Connection.Model.DeviceData.DeleteDataSet(selectableDataSetViewModel.DataSet.DataSet);
    }

    private void OnSetDataSetSetup(object dataSetViewModel)
    {
      var selectableDataSetViewModel = dataSetViewModel as SelectableDataSetViewModel;
      if (selectableDataSetViewModel == null)
      {
        return;
      }

      m_Connection.Model.DeviceData.SetCurrentSetup(selectableDataSetViewModel.DataSet.DataSet);
    }

    private void OnConnectDevice()
    {
      ConnectionConfiguration.WriteToConfiguration();
      Connect();
    }

    private void OnDisconnectDevice()
    {
      TryClose();
    }

    /// <summary>
    /// The reset is sent only after an explicit Yes. No and Cancel both abort, and UserFeedback is
    /// left unchanged.
    /// </summary>
    private void OnResetDevice()
    {
      MessageBoxResult mbr = AskForAcknowledgement(UILocalizable.DataSourceViewDeviceResetQuestion);
      if (mbr != MessageBoxResult.Yes)
      {
        return;
      }

      UserFeedback.Reset(DeviceOperation.ResetDevice);

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.SendCommand(FluxusCommand.RestartDevice, new CommandParameters(), CommandCompletedCallback);
    }

    /// <summary>
    /// The updater is created while the active device is still there, because TryClose below closes
    /// the model. After the modal update dialog returns, Connect reconnects with the current
    /// connection kind. If the user refuses to discard data, no update runs.
    /// </summary>
    private void OnFirmwareUpdate()
    {
      IFluxusFirmwareUpdater firmwareUpdater = m_Connection.Model.ActiveDevice.CreateFirmwareUpdater();

      bool result = TryClose();

      if (result == false)
      {
        return;
      }

      CultureInfo cultureInfo = CultureInfo.CurrentCulture;

      firmwareUpdater.ShowFirmwareUpdateDialogModal(cultureInfo);

      Connect();
    }

    private void OnGetDeviceTime()
    {
      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      UserFeedback.Reset(DeviceOperation.GetDeviceTime);

      // The device's reported time is passed to the feedback text. OnSetDeviceTime passes the
      // local time it sent instead.
      deviceControl.GetDeviceTime((result, time) => SetDeviceTimeOperationUserFeedback(result, time, UILocalizable.DataSourceViewDeviceTimeStatus));
    }

    private void OnSetDeviceTime()
    {
      MessageBoxResult mbr = AskForAcknowledgement(UILocalizable.DataSourceViewDeviceSetTimeQuestion);

      if (mbr != MessageBoxResult.Yes)
      {
        return;
      }

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      // The local time is captured once, so the value sent to the device and the value shown on
      // success are the same.
      DateTime time = DateTime.Now;

      UserFeedback.Reset(DeviceOperation.SetDeviceTime);
      deviceControl.SetDeviceTime(time, result =>
      {
        SetDeviceTimeOperationUserFeedback(result, time, UILocalizable.DataSourceViewDeviceSetTime);
      });
    }

    /// <summary>
    /// The date and time are appended to the message in every case, but that text is used only on
    /// success. Failures show the standard result message instead.
    /// </summary>
    private void SetDeviceTimeOperationUserFeedback(DeviceResult result, DateTime time, string message)
    {
      message += " " + Localizator.GetLocalizedDateTime(EDateTimeFormat.DateIsoTimeIso24, time, false) + ".";

      BeginInvoke(() =>
      {
        if (result == DeviceResult.Success)
        {
          UserFeedback.SetSuccessMessage(message);
        }
        else
        {
          UserFeedback.SetResultMessage(result, null);
        }
      });
    }

    /// <summary>
    /// Pending edits to the setup are undone before the read, so that what the device returns
    /// replaces them.
    /// </summary>
    private void OnReadSetup()
    {
      m_Connection.DeviceData.UndoSetupChanges();

      UserFeedback.Reset(DeviceOperation.ReadSetup);

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.ReadCurrentSetup(CommandCompletedCallback);
    }

    private void OnReadSnaps()
    {
      UserFeedback.Reset(DeviceOperation.ReadSnaps);

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.ReadSnaps(CommandCompletedCallback);
    }

    /// <summary>
    /// The snap and totalizer handlers build their parameters from the channel selected in
    /// CommandChannels. ResetTotalizer also adds ResetTotalizerSign.
    /// </summary>
    private void OnMakeSnap()
    {
      EFluxusArgument argument = CommandChannels.SelectedMakeSnapChannel.ChannelArgument;

      var parameters = new CommandParameters(argument);

      UserFeedback.Reset(DeviceOperation.MakeSnaps);

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.SendCommand(FluxusCommand.MakeSnap, parameters, CommandCompletedCallback);
    }

    private void OnDeleteSnaps()
    {
      MessageBoxResult mbr = AskForAcknowledgement(UILocalizable.DataSourceViewDeviceDeleteSnapsQuestion);
      if (mbr != MessageBoxResult.Yes)
      {
        return;
      }

      UserFeedback.Reset(DeviceOperation.DeleteSnaps);

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.SendCommand(FluxusCommand.DeleteSnaps, new CommandParameters(), CommandCompletedCallback);
    }

    private void OnResetTotalizer()
    {
      EFluxusArgument argument = CommandChannels.SelectedResetTotalizerChannel.ChannelArgument;

      var parameters = new CommandParameters(argument, ResetTotalizerSign);

      UserFeedback.Reset(DeviceOperation.ResetTotalizer);

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.SendCommand(FluxusCommand.ResetTotalizer, parameters, CommandCompletedCallback);
    }

    private void OnStartTotalizer()
    {
      EFluxusArgument argument = CommandChannels.SelectedStartTotalizerChannel.ChannelArgument;

      var parameters = new CommandParameters(argument);

      UserFeedback.Reset(DeviceOperation.StartTotalizer);

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.SendCommand(FluxusCommand.StartTotalizer, parameters, CommandCompletedCallback);
    }

    private void OnStopTotalizer()
    {
      EFluxusArgument argument = CommandChannels.SelectedStopTotalizerChannel.ChannelArgument;

      var parameters = new CommandParameters(argument);

      UserFeedback.Reset(DeviceOperation.StopTotalizer);

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.SendCommand(FluxusCommand.StopTotalizer, parameters, CommandCompletedCallback);
    }

    /// <summary>
    /// Asks to discard data only if monitoring has run since the last Close, since monitoring may
    /// have produced data that the logger read would replace.
    /// </summary>
    private void OnReadLogger()
    {
      if (m_MonitoringWasRunningAtLeastOnce)
      {
        bool result = m_Connection.DeviceData.AllowDiscard();
        if (!result)
        {
          return;
        }
      }

      UserFeedback.Reset(DeviceOperation.ReadLogger);

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.ReadLogger(CommandCompletedCallback);
    }

    /// <summary>
    /// The first question must be answered Yes, otherwise nothing is deleted.
    /// </summary>
    private void OnDeleteSeries()
    {
      MessageBoxResult mbr = AskForAcknowledgement(UILocalizable.DataSourceViewDeviceDeleteSeriesQuestion);
      if (mbr != MessageBoxResult.Yes)
      {
        return;
      }

      FluxusCommand command = FluxusCommand.DeleteDataSets;

      // The second question has three outcomes. Cancel aborts the delete, No keeps the plain
      // DeleteDataSets, and Yes switches to DeleteAll.
      if (Measuring.IsMeasureRunning)
      {
        mbr = AskForAcknowledgement(UILocalizable.DataSourceViewDeviceDeleteSeriesQuestionMeasure);
        if (mbr == MessageBoxResult.Cancel)
        {
          return;
        }
        if (mbr == MessageBoxResult.Yes)
        {
          command = FluxusCommand.DeleteAll;
        }
      }

      // The feedback reset waits until both questions have been answered, so cancelling leaves the
      // previous message visible.
      UserFeedback.Reset(DeviceOperation.DeleteSeries);

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.SendCommand(command, new CommandParameters(), CommandCompletedCallback);
    }

    /// <summary>
    /// The connection configuration is written to the configuration before monitoring starts, as it
    /// is when connecting.
    /// </summary>
    private void OnStartMonitoring()
    {
      ConnectionConfiguration.WriteToConfiguration();

      UserFeedback.Reset(DeviceOperation.StartMonitoring);
      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.StartMonitoring(StartStopMonitoringCompletedCallback);
    }

    /// <summary>
    /// The flag is set after Reset so that ConnectionStateChanged sees a deliberate stop. Then the
    /// MonitorRunning to Idle transition is not reported as a monitoring failure.
    /// </summary>
    private void OnStopMonitoring()
    {
      UserFeedback.Reset(DeviceOperation.StopMonitoring);
      UserFeedback.MonitorStopInitiatedByUser = true;

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.StopMonitoring(StopMeasurementRequestedDelegate, StartStopMonitoringCompletedCallback);
    }

    /// <summary>
    /// Called by the device control while stopping monitoring. If monitoring did not start the
    /// measurement, it answers false without asking. Otherwise it returns true only when the user
    /// answers Yes.
    /// </summary>
    private bool StopMeasurementRequestedDelegate(bool measurementStartedByMonitoring)
    {
      if (!measurementStartedByMonitoring)
      {
        return false;
      }

      string Message = UILocalizable.DataSourceViewStopMeasurementQuestion;
      Style mbbStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
      MessageBoxResult msgbxResult = MessageBoxHelper.ShowMessageBox(Message, UILocalizable.CommonLordeNo,
                                                                     MessageBoxButton.YesNo, MessageBoxImage.Question,
                                                                     mbbStyle, MessageBoxResult.None);
      return (MessageBoxResult.Yes == msgbxResult);
    }

    /// <summary>
    /// Only binary file types are offered, unlike OnOpenFile. The chosen directory is remembered.
    /// PrepareRestore then reports back twice: once after reading the setup and once after loading
    /// the file.
    /// </summary>
    private void OnRestoreSetup()
    {
      var sfd = new FileOpenDialogViewModel();
      sfd.Title = UILocalizable.CommonLoadFile;
      sfd.InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles;
      sfd.Filter = UILocalizable.CommonFilesAllFiles + " (*.*)|*.*";
      sfd.Filter += "|" + UILocalizable.CommonFilesAllFluxusFiles + " (*.fluxus;*.flx)|*.fluxus;*.flx";
      sfd.Filter += "|" + UILocalizable.CommonFilesNewBinaryFiles + " (*.fluxus)|*.fluxus";
      sfd.Filter += "|" + UILocalizable.CommonFilesOldBinaryFiles + " (*.flx)|*.flx";
      sfd.FilterIndex = 2;
      OpenDialog(sfd);

      if (!sfd.IsClosed)
      {
        return;
      }

      CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles = Path.GetDirectoryName(sfd.FileName);

      UserFeedback.Reset(DeviceOperation.NoOperation);

      m_Connection.Model.PrepareRestore(sfd.FileName, SetupReadingForRestoreFinishedHandler,
        FileLoadingForRestoreFinishedHandler);
    }

    /// <summary>
    /// HandleSetupChanges can refuse the write and hands back an undo action. That action runs only
    /// after every check has passed and just before the write, so any early return leaves the
    /// pending changes untouched.
    /// </summary>
    private void OnWriteSetup()
    {
      Action undoChanges;
      bool success = m_Connection.DeviceData.HandleSetupChanges(out undoChanges);

      if (!success)
      {
        return;
      }

      DataSetViewModel currentSetup = m_Connection.DeviceData.CurrentSetup;

      if (currentSetup == null)
      {
        return;
      }

      if (currentSetup.DataSet == null)
      {
        return;
      }

      if (currentSetup.DataSet.LogicSetup == null)
      {
        return;
      }

      // A setup with error messages is written only if the user confirms with Yes.
      if (m_Connection.DeviceData.CurrentSetup.DataSet.LogicSetup.HasErrorMessages)
      {
        string Message = UILocalizable.DataSourceViewSetupIsClashing;
        Style mbbStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
        MessageBoxResult result = MessageBoxHelper.ShowMessageBox(Message, UILocalizable.CommonLordeNo,
                                                                  MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation,
                                                                  mbbStyle, MessageBoxResult.None);

        if (MessageBoxResult.Yes != result) // Cancel or No -> do not write setup
        {
          return;
        }
      }

      UserFeedback.Reset(DeviceOperation.WriteSetup);

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      undoChanges();

      deviceControl.WriteCurrentSetup(CommandCompletedCallback);
    }

    private void OnSaveSetup()
    {
      m_Connection.DeviceData.SaveSetup();
    }

    private void OnExtractFLXFile()
    {
      m_Connection.DeviceData.SaveFLXData();
    }

    /// <summary>
    /// While a connection is being made or closed, cancelling means closing, possibly after asking
    /// about unsaved data. Otherwise the running device operation is cancelled.
    /// </summary>
    private void OnCancel()
    {
      if (IsConnecting || IsDisconnecting)
      {
        TryClose();
        return;
      }

      ILogicDeviceControl deviceControl = m_Connection.Model.ActiveDevice;

      if (deviceControl == null)
      {
        return;
      }

      deviceControl.Cancel();
    }

    /// <summary>
    /// Toggles the simulation: pauses it when it is running, and starts it from the paused or the
    /// plain file state.
    /// </summary>
    private void OnStartAndPauseSimulation()
    {
      if (m_Connection.ConnectionState == ELogicConnectionState.FileSimulationRunning)
      {
        m_Connection.Model.Simulation.Pause();
      }
      else
      {
        m_Connection.Model.Simulation.Start();
      }
    }

    private void OnStopSimulation()
    {
      m_Connection.Model.Simulation.Stop();
    }

    #endregion CommandHandler


    #region Callbacks

    /// <summary>
    /// Queued through BeginInvoke because the bound collection is rebuilt, and the change notice
    /// can come from outside the view's own calls.
    /// </summary>
    private void OnSendSetupTargetsChanged(object sender, EventArgs e)
    {
      BeginInvoke(GetAvailableFluxusConnectionsForSendSetup);
    }

    #endregion


    /// <summary>
    /// Rebuilds the list, closes it, and notifies SelectedSendSetupTarget so that the view's
    /// selection returns to null.
    /// </summary>
    private void ReleaseList()
    {
      ResetList();

      IsSendSetupOpen = false;

      OnPropertyChanged(() => SelectedSendSetupTarget);
    }

    /// <summary>
    /// Called by the owner when the device data object is replaced. The measuring and channel view
    /// models are refreshed because they depend on it.
    /// </summary>
    public void ActiveDeviceDataChanged(DeviceDataViewModel deviceData)
    {
      OnPropertyChanged(() => HasActiveDeviceData);
      OnPropertyChanged(() => ActiveDeviceData);
      OnPropertyChanged(() => IsDisconnectDeviceEnabled);

      Measuring.DeviceDataChanged();

      CommandChannels.ChannelsChanged();
    }

    /// <summary>
    /// During file loading the progress is set to 10%, matching the floor that DataSetAdded adds
    /// for each loaded set.
    /// </summary>
    public void CurrentSetupChanged(DataSetViewModel currentSetup)
    {
      if (m_Connection.Model.ConnectionKind != EConnectionKind.ARM_USB)
      {
        // some connections don't have a serial and version
        DeviceLRU.UpdateLRUConfig(currentSetup);
      }

      CommandChannels.ChannelsChanged();

      if (IsFileLoading)
      {
        // Show at least that the file exists
        UserFeedback.ProgressInPercent = 10;
      }
    }

    /// <summary>
    /// Every selection change resets the play speed to 1. Only a changed active data set
    /// recalculates the maximum speed as ten times the point distance in seconds, so a 2 s distance
    /// gives 20 and 0.5 s gives 5.
    /// </summary>
    public void SelectionChanged(bool activeDataSetChanged)
    {
      DeviceDataViewModel deviceData = m_Connection.DeviceData;
      DataSetViewModel selectedSet = deviceData.ActiveDataSet;

      SimulationPlaySpeed = 1;

      if (activeDataSetChanged && (selectedSet != null))
      {
        SimulationMaxPlaySpeed = Math.Round(selectedSet.PointDistance.TotalSeconds * 10, 0);

        // update the LRU counters
        if (!m_Connection.DeviceData.IsStandardSetup
         && m_Connection.ConnectionState == ELogicConnectionState.FileActive)
        {
          // add only, if the loaded file contains a valid series that has been selected.
          FileLRU.AddRecentUsedSeries(m_Connection.DeviceData.FileName, selectedSet);
        }
      }

      OnPropertyChanged(() => HasActiveDataSet);
      OnPropertyChanged(() => ActiveDataSet);
      OnPropertyChanged(() => IsSimulationSupported);
      OnPropertyChanged(() => IsSendSetupEnabled);
      OnPropertyChanged(() => SendSetupToolTip);
      OnPropertyChanged(() => IsCompareMode);
    }

    /// <summary>
    /// Maps loaded sets to the range 10..100%. With 4 sets in the file, 2 loaded gives 2 / 4 * 90 +
    /// 10 = 55 and 4 loaded gives 100. A count of 0 shows 0% and avoids dividing by zero.
    /// </summary>
    public void DataSetAdded(DataSetViewModel dataSet)
    {
      if (IsFileLoading)
      {
        UserFeedback.ProgressInPercent = (m_DataSetsInFile == 0) ? 0 : (int)Math.Round(m_Connection.DeviceData.DataSets.Count / (double)m_DataSetsInFile * (100 - 10) + 10); // Last ~10% for loading setup
      }
    }

    /// <summary>
    /// Only counts the failure. The warning is shown later, either by FileLoadingFinishedHandler or
    /// on reaching TransmitterIdle.
    /// </summary>
    public void AddDataSetFailedDueToOutOfMemory()
    {
      ++m_AddDataSetFailOutOfMemoryCount;
    }

    /// <summary>
    /// Called by the owner on every state change. It re-raises PropertyChanged for every flag
    /// derived from the state, reports the transitions that need a message, and asks WPF to
    /// re-query command availability through CommandManager.InvalidateRequerySuggested.
    /// </summary>
    public void ConnectionStateChanged(ELogicConnectionState oldState, ELogicConnectionState newState)
    {
      OnPropertyChanged(() => IsDeviceProtectionSupported);
      OnPropertyChanged(() => IsDeviceProtected);
      OnPropertyChanged(() => IsDeviceConfigurationAllowed);
      OnPropertyChanged(() => IsReadSetupSupported);
      OnPropertyChanged(() => IsReadSnapsSupported);
      OnPropertyChanged(() => IsReadLoggerSupported);
      OnPropertyChanged(() => IsWriteSetupSupported);
      OnPropertyChanged(() => IsDeviceTimeOperationSupported);
      OnPropertyChanged(() => IsMonitoringSupported);
      OnPropertyChanged(() => IsSimulationSupported);
      OnPropertyChanged(() => IsSendSetupEnabled);
      OnPropertyChanged(() => SendSetupToolTip);
      OnPropertyChanged(() => IsSendSetupSupported);
      OnPropertyChanged(() => IsResetDeviceSupported);
      OnPropertyChanged(() => IsFirmwareUpdateSupported);
      OnPropertyChanged(() => IsDeleteSeriesSupported);
      OnPropertyChanged(() => IsMakeSnapSupported);
      OnPropertyChanged(() => IsDeleteSnapsSupported);
      OnPropertyChanged(() => IsResetTotalizerSupported);
      OnPropertyChanged(() => IsStartTotalizerSupported);
      OnPropertyChanged(() => IsStopTotalizerSupported);

      OnPropertyChanged(() => IsIdle);
      OnPropertyChanged(() => IsFileLoading);
      OnPropertyChanged(() => IsFileLoaded);
      OnPropertyChanged(() => IsDeviceIdle);
      OnPropertyChanged(() => IsLoadingRestoreFile);
      OnPropertyChanged(() => IsConnecting);
      OnPropertyChanged(() => IsDisconnecting);
      OnPropertyChanged(() => IsOffline);
      OnPropertyChanged(() => IsDeviceBusy);
      OnPropertyChanged(() => IsMonitoring);
      OnPropertyChanged(() => IsMonitoringOrStarting);
      OnPropertyChanged(() => IsSimulationRunningOrPaused);
      OnPropertyChanged(() => IsTabControlVisible);
      OnPropertyChanged(() => IsOldFluxusBusy);
      OnPropertyChanged(() => IsNewFluxusBusy);

      OnPropertyChanged(() => HasCurrentSetup);
      OnPropertyChanged(() => HasDataSets);
      OnPropertyChanged(() => HasSignalSnaps);
      OnPropertyChanged(() => HasAnyData);
      OnPropertyChanged(() => MonitoringProgressBarText);
      OnPropertyChanged(() => IsLoadSetupSupported);

      Measuring.Update();

      // A failed first connection is reported here rather than through the Connect callback.
      if (newState == ELogicConnectionState.TransmitterInitialConnectFailed)
      {
        UserFeedback.SetErrorMessage(UILocalizable.DataSourceViewDeviceErrorConnect);
      }

      if ((oldState == ELogicConnectionState.TransmitterMonitorRunning) && (newState == ELogicConnectionState.TransmitterIdle))
      {
        if (!UserFeedback.MonitorStopInitiatedByUser)
        {
          UserFeedback.SetErrorMessage(UILocalizable.DataSourceViewDeviceErrorMonitorFailure);
        }
      }

      // After a device load ends in TransmitterIdle, the out-of-memory count is reported once and
      // then cleared, so the warning is not repeated.
      if ((newState == ELogicConnectionState.TransmitterIdle) && (m_AddDataSetFailOutOfMemoryCount != 0))
      {
        UserFeedback.SetMessage(MessageViewModel.MessageTypes.Warning, string.Format(UILocalizable.DataSourceViewFileLoadOutOfMemoryErrorMsg, m_AddDataSetFailOutOfMemoryCount));
        m_AddDataSetFailOutOfMemoryCount = 0;
      }

      SetSimulationPlayPauseButtonContent(newState);

      ViewModelBase.UpdateOverview();
      CommandManager.InvalidateRequerySuggested();
    }

    /// <summary>
    /// Reads the configuration without overwriting a live connection. The connection kind is read
    /// only when no device data is loaded. Connection settings are also read while loaded if the
    /// kind is ARM_USB.
    /// </summary>
    public void ReadFromConfiguration()
    {
      // active connection has higher priority than config in this case
      if (!m_Connection.HasDeviceData)
      {
        ConnectionKindViewModel.ReadFromConfiguration();
      }

      if (!m_Connection.HasDeviceData || ConnectionKindViewModel.ConnectionKind == EConnectionKind.ARM_USB)
      {
        ConnectionConfiguration.ReadFromConfiguration();
      }

      UpdateAllLRUs();

      ConnectionConfiguration.LanguageChanged();

      SetSimulationPlayPauseButtonContent(m_Connection.ConnectionState);
    }

    /// <summary>
    /// The true argument is passed to both LRU refreshes.
    /// </summary>
    public void UpdateAllLRUs()
    {
      FileLRU.UpdateLRUList(true);
      DeviceLRU.UpdateLRULists(true);
    }

    /// <summary>
    /// Writes the connection kind first, then the connection settings.
    /// </summary>
    public void WriteToConfiguration()
    {
      ConnectionKindViewModel.WriteToConfiguration();
      ConnectionConfiguration.WriteToConfiguration();
    }

    /// <summary>
    /// Returns false without changing anything if the user keeps the current data. Otherwise it
    /// closes, switches the selection to file, remembers the directory and loads the file with no
    /// preselected set.
    /// </summary>
    public bool OpenFile(string file)
    {
      bool result = CanClose();

      if (result == false)
      {
        return false;
      }

      Close();
      ConnectionKindViewModel.FileOrDeviceSelection = FileOrDeviceSelection.File;

      CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles = Path.GetDirectoryName(file);

      m_LoadPerLRUSetId = null;

      OpenFileInternal(file);
      return true;
    }

    public static IEnumerable<ISetupInformation> StandardExampleSetups
    {
      get { return Logic.StandardExampleSetups; }
    }

    /// <summary>
    /// Follows the same close-and-switch steps as OpenFile, but loads an example setup and leaves
    /// the remembered directory unchanged.
    /// </summary>
    public bool OpenStandardSetup(ISetupInformation setupInformation)
    {
      bool result = CanClose();

      if (result == false)
      {
        return false;
      }

      Close();
      ConnectionKindViewModel.FileOrDeviceSelection = FileOrDeviceSelection.File;

      m_LoadPerLRUSetId = null;

      OpenStandardSetupInternal(setupInformation);
      return true;
    }

    /// <summary>
    /// With no data loaded, nothing is closed and the result is true. Otherwise the data is closed
    /// only if AllowDiscard agrees. The result tells callers whether they may go on.
    /// </summary>
    public bool TryClose()
    {
      if (!m_Connection.HasDeviceData)
      {
        // nothing to close, because no data has been loaded so far
        return true;
      }

      bool result = CanClose();

      if (result == false)
      {
        return false;
      }

      Close();

      return true;
    }

    /// <summary>
    /// Only asks: it never closes anything, so callers must call Close themselves when it returns
    /// true.
    /// </summary>
    private bool CanClose()
    {
      if (!m_Connection.HasDeviceData)
      {
        return true;
      }

      return m_Connection.DeviceData.AllowDiscard();
    }

    /// <summary>
    /// Closes the model and clears the monitoring flag and the feedback, but does not ask about
    /// unsaved data.
    /// </summary>
    private void Close()
    {
      m_Connection.Model.Close();

      UserFeedback.Reset(DeviceOperation.NoOperation);
      m_MonitoringWasRunningAtLeastOnce = false;
    }

    #endregion Infrastructure

    /// <summary>
    /// False when there is no current setup. Otherwise it takes the setup's own IsSetup flag.
    /// </summary>
    private bool IsSetup
    {
      get
      {
        DataSetViewModel currentSetup = m_Connection.DeviceData.CurrentSetup;
        if (currentSetup == null)
        {
          return false;
        }
        else
        {
          return currentSetup.IsSetup;
        }
      }
    }

    /// <summary>
    /// Shows a Yes/No/Cancel question. Callers treat anything other than Yes as refusal, except
    /// OnDeleteSeries, which tells No apart from Cancel.
    /// </summary>
    private static MessageBoxResult AskForAcknowledgement(string question)
    {
      string CAPTION = UILocalizable.CommonLordeNo;
      Style mbbStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
      MessageBoxResult mbr = MessageBoxHelper.ShowMessageBox(question, CAPTION,
                                                             MessageBoxButton.YesNoCancel, MessageBoxImage.Question,
                                                             mbbStyle, MessageBoxResult.None);
      return mbr;
    }

    /// <summary>
    /// LoadFile returns -1 when the file cannot be loaded, and otherwise the number of data sets in
    /// it. On -1 the error is shown and FileLoadingFinished is raised at once, because the
    /// completion handler will not run. On success the name and set count are stored for the
    /// progress calculation.
    /// </summary>
    private void OpenFileInternal(string fileName)
    {
      UserFeedback.Reset(DeviceOperation.NoOperation);

      m_AddDataSetFailOutOfMemoryCount = 0;
      int result = m_Connection.Model.LoadFile(fileName, FileLoadingFinishedHandler);
      if (result == -1)
      {
        UserFeedback.SetErrorMessage(string.Format("{0} {1}", UILocalizable.DataSourceViewFileLoadErrorMsg, fileName));
        if (FileLoadingFinished != null)
        {
          FileLoadingFinished(this, EventArgs.Empty);
        }
        return;
      }
      m_Connection.DeviceData.FileName = fileName;
      m_Connection.DeviceData.IsStandardSetup = false;
      m_DataSetsInFile = result;
    }

    /// <summary>
    /// The displayed name combines the device type with the localized name of the primary measured
    /// result. The set count is 0, so DataSetAdded shows 0% progress. When setups exist, the first
    /// selectable one is activated right away.
    /// </summary>
    private void OpenStandardSetupInternal(ISetupInformation setupInformation)
    {
      UserFeedback.Reset(DeviceOperation.NoOperation);

      m_AddDataSetFailOutOfMemoryCount = 0;

      string primMeasResult = Enum.GetName(typeof(EPrimaryResultId), setupInformation.PrimaryMeasResult);
      string primMeasResultLocalized = Localizator.GetText(ECategory.PrimaryId, primMeasResult);

      string fileName = String.Format("{0} {1}", setupInformation.DeviceType, primMeasResultLocalized);

      m_Connection.Model.LoadStandardExampleSetup(setupInformation);
      m_Connection.DeviceData.FileName = fileName;
      m_Connection.DeviceData.IsStandardSetup = true;

      m_DataSetsInFile = 0;

      if (!m_Connection.DeviceData.Setups.Any())
      {
        return;
      }

      m_Connection.DeviceData.SelectableSetups.First().Activate();
    }

    /// <summary>
    /// Connects with the selected connection kind and tells the model whether the level-one kind is
    /// the newer one checked here.
    /// </summary>
    private void Connect()
    {
      UserFeedback.Reset(DeviceOperation.ConnectDevice);

      EConnectionKind connectionKind = ConnectionKindViewModel.ConnectionKind;

      bool isNewFluxus = (ConnectionKindViewModel.DeviceLevel1Kind == EDeviceConnectionKindLevel1.GalriroX2);

      m_Connection.Model.Connect(connectionKind, isNewFluxus, ConnectCompletedCallback);
    }

    /// <summary>
    /// Only the first matching branch runs. An unknown failure beats the out-of-memory warning, and
    /// that warning hides corrupt-snap or corrupt-series warnings. It also prevents the LRU set
    /// from being activated, because activation happens only in the plain Success branch.
    /// FileLoadingFinished is raised in every case.
    /// </summary>
    private void FileLoadingFinishedHandler(ELoadDeviceDataResult result)
    {
      BeginInvoke(() =>
      {
        if (result == ELoadDeviceDataResult.UnknownFailure)
        {
          UserFeedback.SetErrorMessage(UILocalizable.DataSourceViewFileLoadErrorMsg);
        }
        else if (m_AddDataSetFailOutOfMemoryCount != 0)
        {
          UserFeedback.SetMessage(MessageViewModel.MessageTypes.Warning, string.Format(UILocalizable.DataSourceViewFileLoadOutOfMemoryErrorMsg, m_AddDataSetFailOutOfMemoryCount));
        }
        else if (result == ELoadDeviceDataResult.SuccessButSnapsCorrupt)
        {
          UserFeedback.SetMessage(MessageViewModel.MessageTypes.Warning, UILocalizable.DataSourceViewFileLoadSnapsBroken);
        }
        else if (result == ELoadDeviceDataResult.SuccessButSomeSeriesCorrupt)
        {
          UserFeedback.SetMessage(MessageViewModel.MessageTypes.Warning, UILocalizable.DataSourceViewFileLoadSomeSeriesBroken);
        }
        else if (result == ELoadDeviceDataResult.Success)
        {
          if (m_LoadPerLRUSetId.HasValue)
          {
            // The LRU entry is matched by data set index. If no set has that index, no set is
            // activated.
            SelectableDataSetViewModel set = m_Connection.DeviceData.SelectableAllSets.FirstOrDefault(oneElem => oneElem.DataSet.Infos.Index == m_LoadPerLRUSetId.Value);

            if (set != null)
            {
              set.Activate(); // set it active if LRU file for loading
            }
          }
        }
        else
        {
          UserFeedback.SetErrorMessage(UILocalizable.DataSourceViewFileLoadErrorMsg);
        }

        if (FileLoadingFinished != null)
        {
          FileLoadingFinished(this, EventArgs.Empty);
        }
      });
    }

    /// <summary>
    /// A failed setup read only shows an error. On success nothing is done here, because the second
    /// PrepareRestore callback carries on the restore.
    /// </summary>
    private void SetupReadingForRestoreFinishedHandler(bool success)
    {
      BeginInvoke(() =>
      {
        if (success)
        {
          // OnDeviceControlStatusMessagesChanged will be raised on file read. If an error occurs it will make no sense trying to load a file.
          return;
        }

        UserFeedback.SetErrorMessage(UILocalizable.DataSourceViewDeviceErrorRead);

        // No file loading needed due to no file available
      });
    }

    private void FileLoadingForRestoreFinishedHandler(string fileName, ELoadDeviceDataResult result,
      ILogicDeviceData deviceData)
    {
      BeginInvoke(() =>
      {
        // Only UnknownFailure and SuccessButSomeSeriesCorrupt skip the dialog. Every other result, broken
        // snaps included, goes on to the restore dialog.
        if (result == ELoadDeviceDataResult.UnknownFailure)
        {
          UserFeedback.SetErrorMessage(UILocalizable.DataSourceViewFileLoadErrorMsg);
        }
        else if (result == ELoadDeviceDataResult.SuccessButSomeSeriesCorrupt)
        {
          UserFeedback.SetMessage(MessageViewModel.MessageTypes.Warning, UILocalizable.DataSourceViewFileLoadSomeSeriesBroken);
        }
        else
        {
          // Pending setup edits are undone before the restore dialog opens. The loaded file is
          // wrapped in its own DeviceDataViewModel so that it can be shown without replacing the
          // active data.
          m_Connection.DeviceData.UndoSetupChanges();

          var restorableDeviceData = new DeviceDataViewModel(m_Connection, deviceData, null);
          var restoreDialog = new RestoreDialogViewModel(fileName, restorableDeviceData);

          OpenDialog(restoreDialog);
          DataSetViewModel dataSetViewModelForRestore = restoreDialog.DataSetViewModelForRestore;
          if (dataSetViewModelForRestore != null)
          {
            // The success message appears only if a set was chosen and RestoreSetup returned true.
            // A false result ends without any message.
            bool result2 = m_Connection.Model.RestoreSetup(dataSetViewModelForRestore.DataSet, HandleRestoreConflicts);

            if (!result2)
            {
              return;
            }

            UserFeedback.SetSuccessMessage(UILocalizable.DataSourceViewSuccessRestoreSetup);
          }
        }
      });
    }

    /// <summary>
    /// Invoke is used here, unlike BeginInvoke elsewhere, because the dialog's Result is read right
    /// after it. This relies on Invoke having run the dialog to completion first.
    /// </summary>
    private ERestoreConflictResolution HandleRestoreConflicts(RestoreConflicts conflicts)
    {
      RestoreConflictDialogViewModel restoreConflictViewModel = null;
      Invoke(() =>
      {
        restoreConflictViewModel = new RestoreConflictDialogViewModel(conflicts);
        OpenDialog(restoreConflictViewModel);
      });

      return restoreConflictViewModel.Result;
    }

    /// <summary>
    /// The button shows Pause only while the simulation runs, and Play in every other state.
    /// </summary>
    private void SetSimulationPlayPauseButtonContent(ELogicConnectionState newState)
    {
      if (newState == ELogicConnectionState.FileSimulationRunning)
      {
        SimulationPlayPauseButtonContent = UILocalizable.CommonSimulationPause;
      }
      else
      {
        SimulationPlayPauseButtonContent = UILocalizable.CommonSimulationPlay;
      }
    }

    /// <summary>
    /// Re-adding the same items raises collection-change events so that the view redraws the list,
    /// while the targets stay the same.
    /// </summary>
    private void ResetList()
    {
      var backup = AvailableSendSetupTargets.ToList();
      AvailableSendSetupTargets.Clear();

      foreach(SendSetupTargetViewModel sendSetupTarget in backup) //  reset list to force GUI update
      {
        AvailableSendSetupTargets.Add(sendSetupTarget);
      }
    }

    /// <summary>
    /// The list is cleared before the manager is queried, so an exception leaves it empty or partly
    /// filled. It is logged, and PropertyChanged is still raised. Targets whose Type is none of the
    /// three listed are never shown.
    /// </summary>
    private void GetAvailableFluxusConnectionsForSendSetup()
    {
      m_AvailableSendSetupTargets.Clear();

      try
      {
        List<ISendSetupTarget> availableSendSetupTargets =  Logic.SendSetupTargetsManager.SendSetupTargets.ToList();

        List<ISendSetupTarget> fluxusTargets = availableSendSetupTargets.Where(target => target.Type == ESendSetupTargetType.AvailableUsbFluxus).ToList();
        List<ISendSetupTarget> simulationTargets = availableSendSetupTargets.Where(target => target.Type == ESendSetupTargetType.CurrentlyOpenConnection).ToList();
        List<ISendSetupTarget> fileTargets = availableSendSetupTargets.Where(target => target.Type == ESendSetupTargetType.LeastRecentTcpConnection).ToList();

        // Targets are grouped in a fixed order: USB devices first, then open connections, then
        // recently used TCP connections. Within each group the manager's order is kept.
        foreach (SendSetupTargetViewModel target in fluxusTargets.Select(target => new SendSetupTargetViewModel(target)))
        {
          m_AvailableSendSetupTargets.Add(target);
        }

        foreach (SendSetupTargetViewModel target in simulationTargets.Select(target => new SendSetupTargetViewModel(target)))
        {
          m_AvailableSendSetupTargets.Add(target);
        }

        foreach (SendSetupTargetViewModel target in fileTargets.Select(target => new SendSetupTargetViewModel(target)))
        {
          m_AvailableSendSetupTargets.Add(target);
        }
      }
      catch (Exception e)
      {
        s_Log.LogError("GetAvailableFluxusConnectionsForSendSetup - Failed with exception: " + e + " (maybe #9252)");
      }

      OnPropertyChanged(() => AvailableSendSetupTargets);
    }

  }
}
