using System;
using System.Collections.Generic;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;
using LordeNo.Contracts.DataSource;

namespace LordeNo.DataProvider.Contracts
{
    /// <summary>
    /// One driver for one connection kind, wrapped by the device control. Operations report their
    /// DeviceResult through the callback; state changes, monitoring changes and progress go to the
    /// bound IDeviceSink. Check the matching Is...Supported flag before calling an operation.
    /// </summary>
    public interface IDevice
    {
        void Bind(IDeviceSink sink);
        void Unbind();

        /// <summary>
        /// Read data is stored in deviceData; the callback receives the result and the state reached.
        /// </summary>
        void Connect(IDeviceData deviceData, IConnectionSettings connectionSettings, Action<DeviceResult, EConnectionState> completed);
        void Disconnect();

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

        void StartMonitoring(Action<DeviceResult, MonitoringMode> completed);
        void StopMonitoring();
        MonitoringMode MonitoringMode { get; }
        IMonitoringStatistics MonitoringStatistics { get; }

        bool IsMeasureControlSupported { get; }
        void StartMeasure(StartMeasurementCompletedDelegate completed);
        void StopMeasure(Action<DeviceResult> completed);
        IMeasureInfos MeasureInfos { get; }

        IProgramProtection ProgramProtection { get; }
        bool AllowDeviceConfigurationIfProtected { get; set; }

        IEnumerable<DeviceCommand> SupportedCommands { get; }
        void SendCommand(DeviceCommand command, CommandParameters commandParameters, Action<DeviceResult> commandCompleted);
    }
}
