/*
 * Contract for controlling one connected device. It reads and writes the device setup, handles
 * device time, logger data and snaps, starts and stops monitoring and measurement, and sends
 * commands. Most operations are asynchronous and report a DeviceResult through their callback.
 * Many operations have a matching Is...Supported flag, and commands come with a SupportedCommands
 * list, so a caller can check before invoking. Changes to connection, monitoring, progress and
 * busy state arrive through events.
 */
using LordeNo.Contracts.DataProvider.ConnectionSettings;
using System;
using System.Collections.Generic;

namespace LordeNo.Contracts.DataProvider
{
    public interface IDeviceControl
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

        bool IsFirmwareUpdateSupported { get; }

        IFluxusFirmwareUpdater CreateFirmwareUpdater(IConnectionSettings defaultConnectionSettings);

        bool IsCancelSupported { get; }
        void Cancel();

        void StartMonitoring(Action<DeviceResult, MonitoringMode> completed);

        /// <summary>
        /// The stop delegate receives whether monitoring started the running measurement, and
        /// returns a bool for the implementation to use.
        /// </summary>
        void StopMonitoring(
            StopMeasurementRequestedDelegate stopMeasurementRequested,
            Action<DeviceResult, MonitoringMode> completed);

        MonitoringMode MonitoringMode { get; }

        IMonitoringStatistics MonitoringStatistics { get; }

        bool IsMeasureControlSupported { get; }

        /// <summary>
        /// Completion reports a result, plus whether the device reported problems.
        /// </summary>
        void StartMeasure(StartMeasurementCompletedDelegate completed);
        void StopMeasure(Action<DeviceResult> completed);

        IMeasureInfos MeasureInfos { get; }

        IProgramProtection ProgramProtection { get; }

        /// <summary>
        /// This is the only settable property in the contract.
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
