/*
 * Compares the communication settings of a current setup with those of a setup about to be
 * restored, lists the differences as localized conflicts, and can overwrite the restore setup with
 * the current values before applying it. GetConflicts starts a fresh RestoreConflicts and fills it
 * from three passes over serial interfaces, fieldbus and network settings, each reporting only
 * settings the current setup marks as equipped. ResolveConflicts runs the matching three copy
 * passes and then calls Apply on the restore setup; it does not depend on GetConflicts having run
 * first. Category labels are built once in the constructor.
 */
using System;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.Logic
{
    public class RestoreConflictChecker
    {
        #region member

        /// <summary>
        /// Reference side: its values are shown first in each conflict and are the ones copied onto
        /// the restore setup.
        /// </summary>
        private readonly ILogicSetup m_Current;
        /// <summary>
        /// Setup that ResolveConflicts changes in place and then applies.
        /// </summary>
        private readonly ILogicSetup m_Restore;
        /// <summary>
        /// Replaced by a new instance on each GetConflicts call, so a collection returned earlier
        /// is not changed by later checks.
        /// </summary>
        private RestoreConflicts m_Conflicts;
        private readonly string m_CategoryCommSerial;
        private readonly string m_CategoryCommFieldbus;
        private readonly string m_CategoryCommNetwork;

        #endregion member

        #region ctor

        public RestoreConflictChecker(ILogicSetup currentSetup, ILogicSetup restoreSetup)
        {
            m_Current = currentSetup;
            m_Restore = restoreSetup;
            // Each category label is the communication tab header, then ": ", then a section
            // header; the fieldbus section text comes from the Setup text category, the other two
            // from UI.
            string header = GetUIText("SetupViewDeviceSettingsTabCommunicationHeader");
            m_CategoryCommSerial = header + ": " + GetUIText("SetupViewDeviceSettingsSerialInterfacesHeader");
            m_CategoryCommFieldbus = header + ": " + GetSetupText("DeviceCommunicationFieldbusModule");
            m_CategoryCommNetwork = header + ": " + GetUIText("SetupViewDeviceSettingsNetworkHeader");
        }

        #endregion ctor

        #region interface

        /// <summary>
        /// Reports the differences between the two setups as they stand at this call; setups
        /// changed afterwards need another call.
        /// </summary>
        internal RestoreConflicts GetConflicts()
        {
            // A new collection per call keeps repeated checks from piling up duplicate conflicts.
            m_Conflicts = new RestoreConflicts();
            GetSerialInterfaceConflicts();
            GetFieldbusConflicts();
            GetNetworkConflicts();
            return m_Conflicts;
        }

        /// <summary>
        /// Makes the current device communication settings win over the restored ones, then applies
        /// the restore setup.
        /// </summary>
        internal void ResolveConflicts()
        {
            // Copying runs in the same order as the checks, and Apply comes last so the restore
            // setup is applied only after all three groups hold the current values.
            ResolveSerialInterfaceConflicts();
            ResolveFieldbusConflicts();
            ResolveNetworkConflicts();

            // Apply runs even when no conflicts exist, since the copies above are unconditional.
            m_Restore.Apply();
        }

        #endregion interface

        #region serial interfaces

        private void GetSerialInterfaceConflicts()
        {
            // The serial interface container is taken from each setup's global settings; its inner
            // DeviceSerialInterfaces collection is what gets iterated.
            var currInts = m_Current.GlobalSettings.DeviceConnections.DeviceSerialInterfaces;
            var restoreInts = m_Restore.GlobalSettings.DeviceConnections.DeviceSerialInterfaces;

            // Interfaces are paired by Name; a current interface with no namesake in the restore
            // setup, and any restore interface without a current counterpart, produce no conflict.
            foreach (var currentInt in currInts.DeviceSerialInterfaces)
            {
                // FirstOrDefault means that if names repeat, only the first restore interface with
                // that name is compared.
                var varInt = restoreInts.DeviceSerialInterfaces.FirstOrDefault(oneElem => oneElem.Name == currentInt.Name);
                if (varInt != null)
                {
                    // Each serial parameter is reported only when equipped on the current
                    // interface; values are shown as the localized text of the enum member name,
                    // current value first, restored value second.
                    if (currentInt.Baudrate.IsEquipped && currentInt.Baudrate.Value != varInt.Baudrate.Value)
                    {
                        // The row label joins the interface name and the localized parameter name
                        // with a space.
                        m_Conflicts.AddConflict(m_CategoryCommSerial,
                            currentInt.Name + " " + GetSetupText("ConnectionBaudrate"),
                            GetSetupText(Enum.GetName(typeof(EBaudrate), currentInt.Baudrate.Value)),
                            GetSetupText(Enum.GetName(typeof(EBaudrate), varInt.Baudrate.Value)));
                    }

                    if (currentInt.DataBits.IsEquipped && currentInt.DataBits.Value != varInt.DataBits.Value)
                    {
                        m_Conflicts.AddConflict(m_CategoryCommSerial,
                            currentInt.Name + " " + GetSetupText("ConnectionDataBits"),
                            GetSetupText(Enum.GetName(typeof(EDataBits), currentInt.DataBits.Value)),
                            GetSetupText(Enum.GetName(typeof(EDataBits), varInt.DataBits.Value)));
                    }

                    if (currentInt.StopBits.IsEquipped && currentInt.StopBits.Value != varInt.StopBits.Value)
                    {
                        m_Conflicts.AddConflict(m_CategoryCommSerial,
                            currentInt.Name + " " + GetSetupText("ConnectionStopBits"),
                            GetSetupText(Enum.GetName(typeof(EStopBits), currentInt.StopBits.Value)),
                            GetSetupText(Enum.GetName(typeof(EStopBits), varInt.StopBits.Value)));
                    }

                    if (currentInt.Parity.IsEquipped && currentInt.Parity.Value != varInt.Parity.Value)
                    {
                        m_Conflicts.AddConflict(m_CategoryCommSerial,
                            currentInt.Name + " " + GetSetupText("ConnectionParity"),
                            GetSetupText(Enum.GetName(typeof(EParity), currentInt.Parity.Value)),
                            GetSetupText(Enum.GetName(typeof(EParity), varInt.Parity.Value)));
                    }
                }
            }
        }

        private void ResolveSerialInterfaceConflicts()
        {
            var currInts = m_Current.GlobalSettings.DeviceConnections.DeviceSerialInterfaces;
            var restoreInts = m_Restore.GlobalSettings.DeviceConnections.DeviceSerialInterfaces;

            foreach (var currentInt in currInts.DeviceSerialInterfaces)
            {
                // Same name matching as GetSerialInterfaceConflicts, so unmatched interfaces on
                // either side are left untouched.
                var varInt = restoreInts.DeviceSerialInterfaces.FirstOrDefault(oneElem => oneElem.Name == currentInt.Name);
                if (varInt != null)
                {
                    // All four parameters are copied whether or not they are equipped or differ,
                    // so the paired restore interface ends up matching the current one field for
                    // field.
                    varInt.Baudrate.Value = currentInt.Baudrate.Value;
                    varInt.DataBits.Value = currentInt.DataBits.Value;
                    varInt.StopBits.Value = currentInt.StopBits.Value;
                    varInt.Parity.Value = currentInt.Parity.Value;
                }
            }
        }

        #endregion serial interfaces

        #region fieldbus

        private void GetFieldbusConflicts()
        {
            var currFieldBus = m_Current.GlobalSettings.DeviceConnections.FieldbusSettings;
            var restoreFieldBus = m_Restore.GlobalSettings.DeviceConnections.FieldbusSettings;

            // Each fieldbus setting follows one pattern: skipped unless equipped on the current
            // side, enums shown through their localized member names, numbers through ToString,
            // and booleans as the localized On or Off text.
            if (currFieldBus.BusMode.IsEquipped && currFieldBus.BusMode.Value != restoreFieldBus.BusMode.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommFieldbus,
                    GetSetupText("DeviceCommunicationBusMode"),
                    GetSetupText(Enum.GetName(typeof(EBusMode), currFieldBus.BusMode.Value)),
                    GetSetupText(Enum.GetName(typeof(EBusMode), restoreFieldBus.BusMode.Value)));
            }

            // Device address, like the other numeric fieldbus settings, is compared by value and
            // displayed with ToString.
            if (currFieldBus.DeviceAddress.IsEquipped && currFieldBus.DeviceAddress.Value != restoreFieldBus.DeviceAddress.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommFieldbus,
                    GetSetupText("DeviceCommunicationDeviceAddress"),
                    currFieldBus.DeviceAddress.Value.ToString(),
                    restoreFieldBus.DeviceAddress.Value.ToString());
            }

            // Port type and port number share the DeviceCommunicationPort label, so both can
            // appear as conflicts with the same name.
            if (currFieldBus.ModbusTcpPortType.IsEquipped && currFieldBus.ModbusTcpPortType.Value != restoreFieldBus.ModbusTcpPortType.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommFieldbus,
                    GetSetupText("DeviceCommunicationPort"),
                    GetSetupText(Enum.GetName(typeof(EModbusTcpPortType), currFieldBus.ModbusTcpPortType.Value)),
                    GetSetupText(Enum.GetName(typeof(EModbusTcpPortType), restoreFieldBus.ModbusTcpPortType.Value)));
            }

            if (currFieldBus.ModbusTcpPort.IsEquipped && currFieldBus.ModbusTcpPort.Value != restoreFieldBus.ModbusTcpPort.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommFieldbus,
                    GetSetupText("DeviceCommunicationPort"),
                    currFieldBus.ModbusTcpPort.Value.ToString(),
                    restoreFieldBus.ModbusTcpPort.Value.ToString());
            }

            if (currFieldBus.IsWriteProtectionEnabled.IsEquipped && currFieldBus.IsWriteProtectionEnabled.Value != restoreFieldBus.IsWriteProtectionEnabled.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommFieldbus,
                    GetSetupText("DeviceCommunicationIsWriteProtected"),
                    currFieldBus.IsWriteProtectionEnabled.Value ? GetUIText("CommonOn") : GetUIText("CommonOff"),
                    restoreFieldBus.IsWriteProtectionEnabled.Value ? GetUIText("CommonOn") : GetUIText("CommonOff"));
            }

            if (currFieldBus.IsSimulationModeEnabled.IsEquipped && currFieldBus.IsSimulationModeEnabled.Value != restoreFieldBus.IsSimulationModeEnabled.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommFieldbus,
                    GetSetupText("DeviceCommunicationIsSimulationMode"),
                    currFieldBus.IsSimulationModeEnabled.Value ? GetUIText("CommonOn") : GetUIText("CommonOff"),
                    restoreFieldBus.IsSimulationModeEnabled.Value ? GetUIText("CommonOn") : GetUIText("CommonOff"));
            }

            if (currFieldBus.BacNetDeviceInstance.IsEquipped && currFieldBus.BacNetDeviceInstance.Value != restoreFieldBus.BacNetDeviceInstance.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommFieldbus,
                    GetSetupText("DeviceCommunicationBacNetDeviceInstance"),
                    currFieldBus.BacNetDeviceInstance.Value.ToString(),
                    restoreFieldBus.BacNetDeviceInstance.Value.ToString());
            }

            if (currFieldBus.BacNetMaxMaster.IsEquipped && currFieldBus.BacNetMaxMaster.Value != restoreFieldBus.BacNetMaxMaster.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommFieldbus,
                    GetSetupText("DeviceCommunicationBacNetMaxMaster"),
                    currFieldBus.BacNetMaxMaster.Value.ToString(),
                    restoreFieldBus.BacNetMaxMaster.Value.ToString());
            }

            if (currFieldBus.BacNetMaxInfoFrames.IsEquipped && currFieldBus.BacNetMaxInfoFrames.Value != restoreFieldBus.BacNetMaxInfoFrames.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommFieldbus,
                    GetSetupText("DeviceCommunicationBacNetMaxInfoFrames"),
                    currFieldBus.BacNetMaxInfoFrames.Value.ToString(),
                    restoreFieldBus.BacNetMaxInfoFrames.Value.ToString());
            }
        }

        private void ResolveFieldbusConflicts()
        {
            var currFieldBus = m_Current.GlobalSettings.DeviceConnections.FieldbusSettings;
            var restoreFieldBus = m_Restore.GlobalSettings.DeviceConnections.FieldbusSettings;

            // Copies every fieldbus value unconditionally, including BacNetMacAddress, which
            // GetFieldbusConflicts never compares, so that value can change on resolve without
            // having been listed.
            restoreFieldBus.BusMode.Value = currFieldBus.BusMode.Value;
            restoreFieldBus.DeviceAddress.Value = currFieldBus.DeviceAddress.Value;
            restoreFieldBus.ModbusTcpPortType.Value = currFieldBus.ModbusTcpPortType.Value;
            restoreFieldBus.ModbusTcpPort.Value = currFieldBus.ModbusTcpPort.Value;
            restoreFieldBus.IsWriteProtectionEnabled.Value = currFieldBus.IsWriteProtectionEnabled.Value;
            restoreFieldBus.IsSimulationModeEnabled.Value = currFieldBus.IsSimulationModeEnabled.Value;
            restoreFieldBus.BacNetMacAddress.Value = currFieldBus.BacNetMacAddress.Value;
            restoreFieldBus.BacNetDeviceInstance.Value = currFieldBus.BacNetDeviceInstance.Value;
            restoreFieldBus.BacNetMaxMaster.Value = currFieldBus.BacNetMaxMaster.Value;
            restoreFieldBus.BacNetMaxInfoFrames.Value = currFieldBus.BacNetMaxInfoFrames.Value;
        }

        #endregion fieldbus

        #region networking

        private void GetNetworkConflicts()
        {
            var currNetwork = m_Current.GlobalSettings.DeviceConnections.NetworkSettings;
            var restoreNetwork = m_Restore.GlobalSettings.DeviceConnections.NetworkSettings;

            if (currNetwork.IsIp4DhcpEnabled.IsEquipped && currNetwork.IsIp4DhcpEnabled.Value != restoreNetwork.IsIp4DhcpEnabled.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommNetwork,
                    GetSetupText("DeviceNetworkIsDhcpEnabled"),
                    currNetwork.IsIp4DhcpEnabled.Value ? GetUIText("CommonOn") : GetUIText("CommonOff"),
                    restoreNetwork.IsIp4DhcpEnabled.Value ? GetUIText("CommonOn") : GetUIText("CommonOff"));
            }

            // Address, gateway and mask are compared only when DHCP is equipped and either the
            // DHCP flags differ or current DHCP is off; for example, current on with restore on
            // skips these checks, while current on with restore off, or current off with any
            // restore value, runs them.
            if (currNetwork.IsIp4DhcpEnabled.IsEquipped)
            {
                if (currNetwork.IsIp4DhcpEnabled.Value != restoreNetwork.IsIp4DhcpEnabled.Value || !currNetwork.IsIp4DhcpEnabled.Value)
                {
                    // The address counts as different if any of its four bytes differs; both sides
                    // are then shown as four dot-separated byte values.
                    if (currNetwork.Ip4Address.Byte0.Value != restoreNetwork.Ip4Address.Byte0.Value ||
                        currNetwork.Ip4Address.Byte1.Value != restoreNetwork.Ip4Address.Byte1.Value ||
                        currNetwork.Ip4Address.Byte2.Value != restoreNetwork.Ip4Address.Byte2.Value ||
                        currNetwork.Ip4Address.Byte3.Value != restoreNetwork.Ip4Address.Byte3.Value)
                    {
                        m_Conflicts.AddConflict(m_CategoryCommNetwork,
                            GetSetupText("DeviceNetworkIp4Address"),
                            string.Format("{0}.{1}.{2}.{3}", currNetwork.Ip4Address.Byte0.Value, currNetwork.Ip4Address.Byte1.Value,
                                currNetwork.Ip4Address.Byte2.Value, currNetwork.Ip4Address.Byte3.Value),
                            string.Format("{0}.{1}.{2}.{3}", restoreNetwork.Ip4Address.Byte0.Value, restoreNetwork.Ip4Address.Byte1.Value,
                                restoreNetwork.Ip4Address.Byte2.Value, restoreNetwork.Ip4Address.Byte3.Value));
                    }

                    if (currNetwork.Ip4Gateway.Byte0.Value != restoreNetwork.Ip4Gateway.Byte0.Value ||
                        currNetwork.Ip4Gateway.Byte1.Value != restoreNetwork.Ip4Gateway.Byte1.Value ||
                        currNetwork.Ip4Gateway.Byte2.Value != restoreNetwork.Ip4Gateway.Byte2.Value ||
                        currNetwork.Ip4Gateway.Byte3.Value != restoreNetwork.Ip4Gateway.Byte3.Value)
                    {
                        m_Conflicts.AddConflict(m_CategoryCommNetwork,
                            GetSetupText("DeviceNetworkIp4Gateway"),
                            string.Format("{0}.{1}.{2}.{3}", currNetwork.Ip4Gateway.Byte0.Value, currNetwork.Ip4Gateway.Byte1.Value,
                                currNetwork.Ip4Gateway.Byte2.Value, currNetwork.Ip4Gateway.Byte3.Value),
                            string.Format("{0}.{1}.{2}.{3}", restoreNetwork.Ip4Gateway.Byte0.Value, restoreNetwork.Ip4Gateway.Byte1.Value,
                                restoreNetwork.Ip4Gateway.Byte2.Value, restoreNetwork.Ip4Gateway.Byte3.Value));
                    }

                    // Unlike the byte-wise address and gateway, the mask is a single value,
                    // compared and shown through ToString.
                    if (currNetwork.Ip4Mask.Value != restoreNetwork.Ip4Mask.Value)
                    {
                        m_Conflicts.AddConflict(m_CategoryCommNetwork,
                            GetSetupText("DeviceNetworkIp4NetworkMask"),
                            currNetwork.Ip4Mask.Value.ToString(),
                            restoreNetwork.Ip4Mask.Value.ToString());
                    }
                }
            }

            // Port type and port are checked outside the DHCP block, so they are reported whatever
            // the DHCP setting.
            if (currNetwork.Ip4PortType.IsEquipped && currNetwork.Ip4PortType.Value != restoreNetwork.Ip4PortType.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommNetwork,
                    GetSetupText("DeviceCommunicationPort"),
                    GetSetupText(Enum.GetName(typeof(ENetworkPortType), currNetwork.Ip4PortType.Value)),
                    GetSetupText(Enum.GetName(typeof(ENetworkPortType), restoreNetwork.Ip4PortType.Value)));
            }

            // The port number shares the DeviceCommunicationPort label with the port type entry.
            if (currNetwork.Ip4Port.IsEquipped && currNetwork.Ip4Port.Value != restoreNetwork.Ip4Port.Value)
            {
                m_Conflicts.AddConflict(m_CategoryCommNetwork,
                    GetSetupText("DeviceCommunicationPort"),
                    currNetwork.Ip4Port.Value.ToString(),
                    restoreNetwork.Ip4Port.Value.ToString());
            }
        }

        private void ResolveNetworkConflicts()
        {
            var currNetwork = m_Current.GlobalSettings.DeviceConnections.NetworkSettings;
            var restoreNetwork = m_Restore.GlobalSettings.DeviceConnections.NetworkSettings;

            // All network values are copied, including address, gateway and mask even when DHCP is
            // on, so the restore setup takes over the full current network state.
            restoreNetwork.IsIp4DhcpEnabled.Value = currNetwork.IsIp4DhcpEnabled.Value;
            restoreNetwork.Ip4Address.Byte0.Value = currNetwork.Ip4Address.Byte0.Value;
            restoreNetwork.Ip4Address.Byte1.Value = currNetwork.Ip4Address.Byte1.Value;
            restoreNetwork.Ip4Address.Byte2.Value = currNetwork.Ip4Address.Byte2.Value;
            restoreNetwork.Ip4Address.Byte3.Value = currNetwork.Ip4Address.Byte3.Value;
            restoreNetwork.Ip4Gateway.Byte0.Value = currNetwork.Ip4Gateway.Byte0.Value;
            restoreNetwork.Ip4Gateway.Byte1.Value = currNetwork.Ip4Gateway.Byte1.Value;
            restoreNetwork.Ip4Gateway.Byte2.Value = currNetwork.Ip4Gateway.Byte2.Value;
            restoreNetwork.Ip4Gateway.Byte3.Value = currNetwork.Ip4Gateway.Byte3.Value;
            restoreNetwork.Ip4Mask.Value = currNetwork.Ip4Mask.Value;
            restoreNetwork.Ip4PortType.Value = currNetwork.Ip4PortType.Value;
            restoreNetwork.Ip4Port.Value = currNetwork.Ip4Port.Value;
        }

        #endregion networking

        #region helper

        /// <summary>
        /// Looks up a localized string in the Setup category; used for setting labels and enum
        /// member names.
        /// </summary>
        private static string GetSetupText(string param)
        {
            return Localizator.GetText(ECategory.Setup, param);
        }

        /// <summary>
        /// Looks up a localized string in the UI category; used for section headers and the On and
        /// Off texts.
        /// </summary>
        private static string GetUIText(string param)
        {
            return Localizator.GetText(ECategory.UI, param);
        }

        #endregion helper
    }
}
