/*
 * Controls one connected device. It reads and writes the current setup, sets and gets the device
 * time, reads logger info, snaps and logger data, and runs monitoring, measurement, firmware
 * updates and raw commands. Most operations report through a completion callback carrying a
 * DeviceResult. Many are paired with an Is...Supported flag. Connection state, monitoring changes,
 * progress and busy state are announced through events.
 */
namespace LordeNo.Contracts.Logic
{
    using System;
    using System.Collections.Generic;
    using DataProvider;
    using DataSource;

    public interface ILogicDeviceControl
    {
        EConnectionState ConnectionState { get; }

        bool IsReadCurrentSetupSupported { get; }
        void ReadCurrentSetup(Action<DeviceResult> completed);

        bool IsWriteCurrentSetupSupported { get; }
        void WriteCurrentSetup(Action<DeviceResult> completed);

        void SetDeviceTime(DateTime deviceTime, Action<DeviceResult> completed);
        void GetDeviceTime(Action<DeviceResult, DateTime> completed);
        void GetLoggerInfo(Action<DeviceResult, ILoggerInfos> completed);

        bool IsReadSnapsSupported { get; }
        void ReadSnaps(Action<DeviceResult> completed);

        bool IsReadLoggerSupported { get; }
        void ReadLogger(Action<DeviceResult> completed);

        bool IsCancelSupported { get; }
        void Cancel();

        /// <summary>
        /// Both monitoring calls report the resulting MonitoringMode. Stopping also takes a
        /// StopMeasurementRequestedDelegate.
        /// </summary>
        void StartMonitoring(Action<DeviceResult, MonitoringMode> completed);
        void StopMonitoring(StopMeasurementRequestedDelegate stopMeasurementRequestedDelegate,
            Action<DeviceResult, MonitoringMode> completed);
        MonitoringMode MonitoringMode { get; }
        IMonitoringStatistics MonitoringStatistics { get; }

        bool IsMeasureControlSupported { get; }
        /// <summary>
        /// StartMeasure reports through its own delegate type rather than
        /// Action&lt;DeviceResult&gt;.
        /// </summary>
        void StartMeasure(StartMeasurementCompletedDelegate startMeasurementCompletedDelegate);
        void StopMeasure(Action<DeviceResult> completed);
        IMeasureInfos MeasureInfos { get; }

        bool IsFirmwareUpdateSupported { get; }
        IFluxusFirmwareUpdater CreateFirmwareUpdater();

        IProgramProtection ProgramProtection { get; }
        /// <summary>
        /// AllowDeviceConfigurationIfProtected is the only settable member here, next to the
        /// read-only ProgramProtection.
        /// </summary>
        bool AllowDeviceConfigurationIfProtected { get; set; }

        IEnumerable<DeviceCommand> SupportedCommands { get; }
        void SendCommand(DeviceCommand command, CommandParameters commandParameters, Action<DeviceResult> commandCompleted);

        event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;
        event EventHandler<MonitoringChangedEventArgs> MonitoringChanged;
        event EventHandler<ProgressEventArgs> Progress;

        BusyState BusyState { get; }
        event EventHandler<BusyStateEventArgs> BusyStateChanged;
    }
}
