/*
 * Entry point for device access. It loads a device data file against an IDeviceData, creates a
 * device control for a chosen connection kind, connects using connection settings, and sets up a
 * playback simulation over a data set. Loading and connecting report their results through
 * callbacks. The list of USB devices is inherited from IUSBDeviceProvider.
 */
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;
using LordeNo.Contracts.DataSource;
using System;

namespace LordeNo.Contracts.DataProvider
{
    public interface IDataProvider : IUSBDeviceProvider
    {
        int LoadFile(
            string fileName,
            IDeviceData deviceData,
            Action<ELoadDeviceDataResult> finishedCallback);


        IDeviceControl CreateDevice(
            EFluxusConnectionKind kind,
            bool isFluxusX2,
            IDeviceData deviceData);

        void Connect(IConnectionSettings connectionSettings, Action<DeviceResult, EConnectionState> completedCallback);

        void Close();

        ISimulationControl InitializeSimulation(IDataSet dataSet);

        bool IsSimulationSupported { get; }
        ISimulationControl Simulation { get; }

        bool HasActiveDevice { get; }
        IDeviceControl ActiveDevice { get; }

        IDeviceData DeviceData { get; }
    }
}
