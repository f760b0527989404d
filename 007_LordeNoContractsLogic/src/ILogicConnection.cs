/*
 * Entry point for reaching a device or its data. It connects by connection kind, loads files and
 * the standard example setup, prepares and performs restores, and closes. Afterwards it exposes
 * the active device control, simulation control and device data. Connecting, loading and restoring
 * report results through callbacks. Events announce changes to connection state, active device
 * control, device data and connected USB devices.
 */
namespace LordeNo.Contracts.Logic
{
    using System;
    using System.Collections.Generic;
    using LordeNo.Configuration.Contracts;
    using DataProvider;
    using DataSource;

    public interface ILogicConnection
    {
        bool Connect(
            EConnectionKind kind,
            bool isFluxusX2,
            Action<DeviceResult, EConnectionState> completedCallback);

        /// <summary>
        /// Besides the int it returns, the load outcome arrives through finishedCallback as an
        /// ELoadDeviceDataResult.
        /// </summary>
        int LoadFile(string fileName, Action<ELoadDeviceDataResult> finishedCallback);

        void LoadStandardExampleSetup(ISetupInformation exampleSetup);
        void PrepareRestore(string fileName, Action<bool> setupReadCallback,
            Action<string, ELoadDeviceDataResult, ILogicDeviceData> loadFinishedCallback);
        /// <summary>
        /// The callback receives the RestoreConflicts and returns an ERestoreConflictResolution.
        /// The bool reports the restore outcome.
        /// </summary>
        bool RestoreSetup(ILogicDataSet dataSet, Func<RestoreConflicts, ERestoreConflictResolution> conflictCallback);

        void Close();

        IEnumerable<IUSBDevice> UsbDevices { get; }

        bool HasActiveDevice { get; }
        ILogicDeviceControl ActiveDevice { get; }

        bool IsSimulationSupported { get; }
        ILogicSimulationControl Simulation { get; }

        ILogicDeviceData DeviceData { get; }
        bool IsVirtualConnection { get; }
        EConnectionKind ConnectionKind { get; }

        ELogicConnectionState ConnectionState { get; }

        event EventHandler<LogicConnectionStateEventArgs> ConnectionStateChanged;
        event EventHandler<LogicDeviceControlEventArgs> ActiveDeviceControlChanged;

        event EventHandler<LogicDeviceDataEventArgs> DeviceDataChanged;

        event EventHandler ConnectedUSBFluxusDevicesChanged;
    }
}
