using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;
using LordeNo.DataProvider;
using LordeNo.Localization.UI;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// Keeps the list of targets a saved setup can be sent to, in the order open connections,
    /// recent TCP devices, USB devices, and refreshes each group when its source changes.
    /// </summary>
    public class SendSetupTargetsManager : ISendSetupTargetsManager
    {
        private static readonly Source s_Log = new Source("Logic.SendSetupTargetsManager");
        private readonly ILogic m_Logic;
        private readonly IUSBDeviceProvider m_UsbDeviceProvider;
        private readonly List<ISendSetupTarget> m_SendSetupTargets;
        private Func<RestoreConflicts, ERestoreConflictResolution> m_ConflictCallback;
        private ILogicDataSet m_RestoreLogicDataSet;

        public SendSetupTargetsManager(ILogic logic)
        {
            m_Logic = logic;

            var deviceProviderFactory = new DeviceProviderFactory();
            if (deviceProviderFactory != null)
            {
                m_UsbDeviceProvider = deviceProviderFactory.CreateUSBFluxusDeviceProvider();
                // The USB target group is rebuilt whenever the provider reports a change in
                // connected devices.
                m_UsbDeviceProvider.ConnectedUSBDevicesChanged += OnUsbDevicesUpdated;
            }

            m_SendSetupTargets = new List<ISendSetupTarget>();
            // No handler can be attached yet inside the constructor, so the change event raised
            // here reaches nobody.
            GetSendSetupTargets();
        }

        public IEnumerable<ISendSetupTarget> SendSetupTargets
        {
            get { return m_SendSetupTargets; }
        }

        /// <summary>
        /// For an open connection the restore runs synchronously and its result is returned. For
        /// TCP/USB, true only means the connect attempt started; the restore runs later on a
        /// separate thread from ConnectCompleted.
        /// </summary>
        public bool SendSetup(ISendSetupTarget sendSetupTarget, ILogicDataSet dataSet, Func<RestoreConflicts, ERestoreConflictResolution> conflictCallback)
        {
            if (sendSetupTarget.Type == ESendSetupTargetType.CurrentlyOpenConnection)
            {
                var target = sendSetupTarget as ISendSetupOpenConnectionTarget;
                if (target == null)
                {
                    return false;
                }

                ILogicConnection connection = target.Connection;
                if (connection == null)
                {
                    return false;
                }

                m_Logic.ActivateConnection(connection);
                return Restore(connection, dataSet, conflictCallback);
            }

            // TCP/USB does not have an open connection, so create a new one
            m_RestoreLogicDataSet = null;
            m_ConflictCallback = null;

            EConnectionKind kind;
            if (sendSetupTarget is ISendSetupLeastRecentUsedTarget)
            {
                var target = sendSetupTarget as ISendSetupLeastRecentUsedTarget;
                IArm_TCP config = m_Logic.ConfigManager.CurrentConfiguration.DataSourceConfig.Arm_TCP_Config.CurrentConfig;
                if (config == null)
                {
                    return false;
                }
                // The recent entry's TCP settings and scan rate are copied into the current data
                // source configuration, which the new connection then uses.
                config.TCPConfig.Initialize(target.Config.TCPConfig);
                config.ScanRateMilliseconds = target.Config.ScanRateMilliseconds;
                kind = EConnectionKind.ARM_TCP;
            }
            else if (sendSetupTarget is ISendSetupUsbDeviceTarget)
            {
                var target = sendSetupTarget as ISendSetupUsbDeviceTarget;
                IArm_USB_Config config = m_Logic.ConfigManager.CurrentConfiguration.DataSourceConfig.Arm_USB_Config;
                if (config == null)
                {
                    return false;
                }
                // The USB device name is stored as the serial number that selects the device to
                // connect to.
                config.SerialNumber = target.UsbDevice.DeviceName;
                kind = EConnectionKind.ARM_USB;
            }
            else
            {
                return false;
            }

            // this must be the first call in order to activate the connection
            m_Logic.AddConnection();
            ILogicConnection connection2 = m_Logic.ActiveConnection;
            if (connection2 == null)
            {
                return false;
            }

            // Stored only after the connection exists, because ConnectCompleted reads them when
            // the connect finishes.
            m_RestoreLogicDataSet = dataSet;
            m_ConflictCallback = conflictCallback;
            bool connecting = connection2.Connect(kind, true, ConnectCompleted);
            if (!connecting)
            {
                return false;
            }

            return true;
        }

        public event EventHandler SendSetupTargetsChanged;

        internal void HandleConnectionStateChanged()
        {
            UpdateOpenFluxusX2Connections();
        }

        internal void UpdateLruTcpConnections()
        {
            UpdateLeastRecentUsedTcpConnections();
        }

        /// <summary>
        /// Invoked when the connect started in SendSetup finishes; it restores only if the
        /// connection reached Connected and the pending data set and callback are still set.
        /// </summary>
        private void ConnectCompleted(DeviceResult deviceResult, EConnectionState connectionState)
        {
            if (EConnectionState.Online != connectionState)
            {
                s_Log.LogWarning(string.Format("'Send setup' failed - invalid connection state detected: {0}", connectionState));
                return;
            }

            if (m_RestoreLogicDataSet == null || m_ConflictCallback == null)
            {
                s_Log.LogWarning("'Send setup' failed - invalid dataset for restore or conflict callback, null reference detected");
                return;
            }

            // The restore runs off the connect callback's thread; the conflict callback is
            // therefore called on this new thread. The pending fields are cleared after the
            // restore whatever its result.
            var t = new Thread(() =>
                              {
                                  Restore(m_Logic.ActiveConnection, m_RestoreLogicDataSet, m_ConflictCallback);
                                  m_RestoreLogicDataSet = null;
                                  m_ConflictCallback = null;
                              });
            t.Start();
        }

        private void GetSendSetupTargets()
        {
            m_SendSetupTargets.Clear();

            AddOpenFluxusX2Connections();
            AddLeastRecentUsedTcpConnections();
            AddAvailableUsbDevices();

            if (SendSetupTargetsChanged != null)
            {
                SendSetupTargetsChanged(this, null);
            }
        }

        private void UpdateOpenFluxusX2Connections()
        {
            // Deferred query: it is re-evaluated on every Any()/First(), so the loop removes
            // matches one at a time until none are left.
            IEnumerable<ISendSetupTarget> openFluxusX2Connections =
                m_SendSetupTargets.Where(t => t.Type == ESendSetupTargetType.CurrentlyOpenConnection);

            while (openFluxusX2Connections.Any())
            {
                m_SendSetupTargets.Remove(openFluxusX2Connections.First());
            }

            AddOpenFluxusX2Connections();

            if (SendSetupTargetsChanged != null)
            {
                SendSetupTargetsChanged(this, null);
            }
        }

        private void UpdateLeastRecentUsedTcpConnections()
        {
            IEnumerable<ISendSetupTarget> lru =
                m_SendSetupTargets.Where(t => t.Type == ESendSetupTargetType.LeastRecentTcpConnection);

            while (lru.Any())
            {
                m_SendSetupTargets.Remove(lru.First());
            }

            AddLeastRecentUsedTcpConnections();

            if (SendSetupTargetsChanged != null)
            {
                SendSetupTargetsChanged(this, null);
            }
        }

        private void OnUsbDevicesUpdated(object sender, EventArgs args)
        {
            IEnumerable<ISendSetupTarget> usbTargets =
                m_SendSetupTargets.Where(t => t.Type == ESendSetupTargetType.AvailableUsbFluxus);

            while (usbTargets.Any())
            {
                m_SendSetupTargets.Remove(usbTargets.First());
            }

            AddAvailableUsbDevices();

            if (SendSetupTargetsChanged != null)
            {
                SendSetupTargetsChanged(this, null);
            }
        }

        /// <summary>
        /// Lists only USB/TCP connections in one of the connected states, including
        /// firmware-upgrade mode.
        /// </summary>
        private void AddOpenFluxusX2Connections()
        {
            foreach (ILogicConnection connection in m_Logic.Connections)
            {
				if ((EConnectionKind.ARM_USB != connection.ConnectionKind) && (EConnectionKind.ARM_TCP != connection.ConnectionKind))
				{
					continue;
				}

				if ((ELogicConnectionState.TransmitterIdle != connection.ConnectionState)
					 && (ELogicConnectionState.TransmitterIdle != connection.ConnectionState)
					 && (ELogicConnectionState.TransmitterIdle != connection.ConnectionState)
					 && (ELogicConnectionState.TransmitterIdle != connection.ConnectionState)
					 && (ELogicConnectionState.TransmitterIdle != connection.ConnectionState))
				{
					continue;
				}

                string tcpIp = string.Empty;
                string tcpPort = string.Empty;

                string deviceName = connection.DeviceData.LongName;
                string sendSetupLabel;
            
                var defConnection = connection as Connection;
                if (defConnection != null && EFluxusConnectionKind.ARM_TCP == defConnection.ConnectionSettingsHandler.CurrentConnectionType)
                {
                    var tcpSettings = defConnection.ConnectionSettingsHandler.CurrentConnectionSettings as IArmTcpSettings;
                    if (tcpSettings == null)
                    {
                        // Ends the whole loop, not just this connection, so later connections are
                        // not listed.
                        break;
                    }
                    tcpIp = tcpSettings.TcpConfig.Host;
                    tcpPort = tcpSettings.TcpConfig.Port.ToString();
                }

                // The host and port are shown only for TCP connections whose settings supplied
                // both; otherwise the label is just the device name.
                if (!string.IsNullOrWhiteSpace(tcpIp) && !string.IsNullOrWhiteSpace(tcpPort))
                {
                    string ipString = UI.DataSourceViewDeviceTCPIP;
                    string portString = UI.DataSourceViewDeviceTCPPort;
                    sendSetupLabel = string.Format("{0} ({1}: {2} {3}: {4})", deviceName, ipString, tcpIp,
                                                   portString, tcpPort);
                }
                else
                {
                    sendSetupLabel = deviceName;
                }

                var target = new SendSetupOpenConnectionTarget(connection, sendSetupLabel, ESendSetupTargetType.CurrentlyOpenConnection);
                m_SendSetupTargets.Add(target);
            }
        }

        private void AddLeastRecentUsedTcpConnections()
        {
            // One target per stored recent TCP entry, labelled with serial number, IP and port.
            foreach (IArm_TCP_LRUEntry lru in m_Logic.ConfigManager.CurrentConfiguration.DataSourceConfig.Arm_TCP_Config.LRUs)
            {
                string deviceName = Helpers.GetDeviceNameFromConnectionKind(EConnectionKind.ARM_TCP);
                string ipString = UI.DataSourceViewDeviceTCPIP;
                string portString = UI.DataSourceViewDeviceTCPPort;
                string sendSetupLabel = string.Format("{0}: {1} ({2}: {3} {4}: {5})", deviceName, lru.LRUDeviceInfo.SerialNumber, ipString, lru.Arm_TCP.TCPConfig.IP, portString, lru.Arm_TCP.TCPConfig.Port);
                var target = new SendSetupLeastRecentUsedTarget(lru.Arm_TCP, sendSetupLabel, ESendSetupTargetType.LeastRecentTcpConnection);
                m_SendSetupTargets.Add(target);
            }
        }

        private void AddAvailableUsbDevices()
        {
            if (m_UsbDeviceProvider == null)
            {
                return;
            }

            IEnumerable<IUSBDevice> usbDevices = m_UsbDeviceProvider.USBDevices;
            if (!usbDevices.Any())
            {
                return;
            }

            foreach (IUSBDevice usbDevice in usbDevices)
            {
                string deviceName = Helpers.GetDeviceNameFromConnectionKind(EConnectionKind.ARM_USB);
                string sendSetupLabel = string.Format("{0}: {1}", deviceName, usbDevice.ProductName);
                var target = new SendSetupUsbDeviceTarget(usbDevice, sendSetupLabel,
                                                          ESendSetupTargetType.AvailableUsbFluxus);
                m_SendSetupTargets.Add(target);
            }
        }

        /// <summary>
        /// Returns false if the connection, its device data or the source setup is missing, or if
        /// the user cancels on conflicts. Checking for conflicts needs a current setup on the
        /// device; without one the restore goes straight ahead.
        /// </summary>
        private static bool Restore(ILogicConnection connection, ILogicDataSet restoreLogicDataSet, Func<RestoreConflicts, ERestoreConflictResolution> conflictCallback)
        {
            if (connection == null)
            {
                return false;
            }

            var deviceData = connection.DeviceData as DeviceData;
            if (deviceData == null)
            {
                return false;
            }

            var sourceSetupLogicSetup = restoreLogicDataSet.LogicSetup as LogicSetup;
            if (sourceSetupLogicSetup == null)
            {
                return false;
            }

            LordeNo.Contracts.DataSource.ISetup sourceSetup = sourceSetupLogicSetup.SourceSetup;
            if (sourceSetup == null)
            {
                s_Log.LogError("'Restore' failed - source setup not found");
                return false;
            }

            if (deviceData.CurrentSetup != null)
            {
                var checker = new RestoreConflictChecker(deviceData.CurrentSetup.LogicSetup, restoreLogicDataSet.LogicSetup);
                RestoreConflicts conflicts = checker.GetConflicts();

                if (conflicts.Conflicts.Any())
                {
                    // Only Cancel and ConflictsResolved change the flow; any other answer
                    // continues to the restore without resolving.
                    ERestoreConflictResolution resolution = conflictCallback(conflicts);
                    switch (resolution)
                    {
                        case ERestoreConflictResolution.AbortRestore:
                            return false;
                        case ERestoreConflictResolution.FullRestore:
                            checker.ResolveConflicts();
                            break;
                    }
                }
            }

            return deviceData.RestoreSetup(sourceSetup);
        }
    }
}
