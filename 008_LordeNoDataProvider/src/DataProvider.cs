/*
 * Holds at most one live device control and one simulation for the process and tears both down
 * through Close. LoadFile and CreateDevice each call Close first, so loading a file or creating a
 * device replaces any earlier device, simulation and device data. Connect acts only after
 * CreateDevice has set a device control. A USB device provider is built in the constructor, and
 * its change events are passed to the active device control and then re-raised to subscribers.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;
using LordeNo.Contracts.DataSource;
using LordeNo.DataProvider.Contracts;
using GardeVik.Tools.TraceLog;

// ReSharper disable once CheckNamespace
namespace LordeNo.DataProvider
{
    // ReSharper disable once UnusedMember.Global
    // AssemblyNames created dynamically
    /// <summary>
    /// 1 DataProvider per Process/LordeNo-instance
    /// </summary>
    public class DataProvider : IDataProvider, IUSBDeviceProvider, IDisposable

    {
        private static readonly Source s_Log = new Source("DataProvider.DataProvider");

        #region Members

        /// <summary>
        /// Set only by InitializeSimulation, which refuses while a device control exists, and
        /// cleared by Close.
        /// </summary>
        private SimulationControl m_SimulationControl;
        private DeviceControl m_DeviceControl;
        /// <summary>
        /// Built once in the constructor and kept for the object's lifetime; USBDevices reads
        /// straight through to it.
        /// </summary>
        private readonly IUSBDeviceProvider m_USBDeviceProvider;

        /// <summary>
        /// Reentry guard for Close, so a nested Close during Stop, Disconnect or Dispose returns at
        /// once.
        /// </summary>
        private bool m_isClosing;

        #endregion

        #region Construction

        public DataProvider()
        {
            m_USBDeviceProvider = new DeviceProviderFactory().CreateUSBFluxusDeviceProvider();
            // Subscribed here and never removed, so USB changes reach this object for its whole
            // lifetime.
            m_USBDeviceProvider.ConnectedUSBDevicesChanged += TransportUsb_FluxusChanged;
        }
        #endregion

        #region Interfaces

        #region IDataProvider
        public int LoadFile(string fileName, IDeviceData deviceData, Action<ELoadDeviceDataResult> finishedCallback)
        {
            Close();
            DeviceData = deviceData;
            // The return value comes from LoadAsync, and the outcome arrives later through
            // finishedCallback.
            return DeviceData.LoadAsync(fileName, finishedCallback);
        }

        public IDeviceControl CreateDevice(EFluxusConnectionKind kind, bool isFluxusX2, IDeviceData deviceData)
        {
            Close();
            DeviceData = deviceData;
            IDevice device = DeviceFactory.CreateDevice(kind, isFluxusX2);
            m_DeviceControl = new DeviceControl(device, kind, DeviceData);
            return m_DeviceControl;
        }

        public void Connect(IConnectionSettings connectionSettings, Action<DeviceResult, EConnectionState> completedCallback)
        {
            // Without a prior CreateDevice this returns quietly and completedCallback is never
            // invoked.
            if (m_DeviceControl == null)
            {
                return;
            }
            m_DeviceControl.Connect(connectionSettings, completedCallback);
        }
        #endregion

        #region IUSBDeviceProvider

        public IEnumerable<IUSBDevice> USBDevices => m_USBDeviceProvider.USBDevices;

        #region Events

        public event EventHandler ConnectedUSBDevicesChanged;
        #endregion

        #endregion

        #endregion

        #region Public methods

        public void Close()
        {
            if (m_isClosing)
            {
                return;
            }
            m_isClosing = true;

            // The simulation is stopped before it is disposed and dropped, then the device is
            // disconnected before it is disposed.
            if (m_SimulationControl != null)
            {
                m_SimulationControl.Stop();
                m_SimulationControl.Dispose();
                m_SimulationControl = null;
            }

            if (m_DeviceControl != null)
            {
                m_DeviceControl.Disconnect();
                m_DeviceControl.Dispose();
                m_DeviceControl = null;
            }
            // DeviceData is cleared as well, so after Close both HasActiveDevice and DeviceData
            // report nothing loaded.
            DeviceData = null;

            m_isClosing = false;
        }

        public ISimulationControl InitializeSimulation(IDataSet dataSet)
        {
            // Any earlier simulation is stopped and dropped even when this call then returns null.
            if (m_SimulationControl != null)
            {
                m_SimulationControl.Stop();
                m_SimulationControl = null;
            }
            if (dataSet == null)
            {
                return null;
            }
            // A simulation is not created while a device is active, so callers get null and
            // Simulation stays null.
            if (HasActiveDevice)
            {
                return null;
            }
            m_SimulationControl = new SimulationControl(dataSet);

            return m_SimulationControl;
        }
        #endregion

        #region Properties
        public ISimulationControl Simulation => m_SimulationControl;

        public IDeviceControl ActiveDevice => m_DeviceControl;

        public bool IsSimulationSupported => m_SimulationControl != null;

        public bool HasActiveDevice => m_DeviceControl != null;

        public IDeviceData DeviceData { get; private set; }

        #endregion

        #region Event handlers

        private void TransportUsb_FluxusChanged(object sender, EventArgs args)
        {
            if (m_DeviceControl != null)
            {
                // The device control is told first, then subscribers get the original sender and
                // args.
                m_DeviceControl.NewUSBFluxusConnected();
            }
            ConnectedUSBDevicesChanged?.Invoke(sender, args);
        }
        #endregion

        #region IDisposable implementation

        private void Dispose(bool disposing)
        {
            // Only the Dispose() path passes true, so Close runs only there.
            if (disposing)
            {
                Close();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
