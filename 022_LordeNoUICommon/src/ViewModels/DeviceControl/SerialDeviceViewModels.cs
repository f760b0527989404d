/*
 * Wraps serial port entries, serial settings and Bluetooth devices as view models for choosing a
 * device connection. SerialDevicePort.FindAll turns the port names the system reports into sorted
 * records without duplicates, and SerialDeviceViewModel takes one of these over, or wraps just a
 * port name that comes from the configuration. ParityViewModel and StopBitsViewModel show an enum
 * value by its name. BluetoothDeviceViewModel reads its values from the discovered device info on
 * each access and can ask the system to pair with the device.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace LordeNo.UI.Common.ViewModels.DeviceControl
{
    /// <summary>
    /// A serial port of this computer. The ports are those the system names; their type is not
    /// known from the name alone, so all are listed as standard ports.
    /// </summary>
    public class SerialDevicePort
    {
        public enum SerialDevicePortType
        {
            Standard,
            Bluetooth,
        }

        public SerialDevicePort(string port, string deviceId, SerialDevicePortType type)
        {
            Port = port;
            DeviceId = deviceId;
            Type = type;
        }

        public string Port { get; private set; }

        public string DeviceId { get; private set; }

        public SerialDevicePortType Type { get; private set; }

        /// <summary>
        /// Distinct drops a port name reported twice, and OrderBy sorts the names as strings, so
        /// COM10 comes before COM2. The port name also serves as the device id. ToArray builds the
        /// list once, so enumerating the result again does not query the system again.
        /// </summary>
        public static IEnumerable<SerialDevicePort> FindAll()
        {
            return SerialPort.GetPortNames().Distinct().OrderBy(p => p)
                .Select(p => new SerialDevicePort(p, p, SerialDevicePortType.Standard)).ToArray();
        }
    }

    /// <summary>
    /// A serial port offered for selection; a port only known from the configuration has no device id.
    /// </summary>
    public class SerialDeviceViewModel : ViewModelBase
    {
        public SerialDeviceViewModel(SerialDevicePort port)
            : base(port.Port)
        {
            Port = port.Port;
            DeviceId = port.DeviceId;
        }

        public SerialDeviceViewModel(string port)
            : base(port)
        {
            Port = port;
            DeviceId = string.Empty;
        }

        public string Port { get; private set; }

        public string DeviceId { get; private set; }
    }

    public class ParityViewModel : ViewModelBase
    {
        public ParityViewModel(Parity parity)
            : base(parity.ToString())
        {
            Parity = parity;
        }

        public Parity Parity { get; private set; }
    }

    public class StopBitsViewModel : ViewModelBase
    {
        public StopBitsViewModel(StopBits stopBits)
            : base(stopBits.ToString())
        {
            StopBits = stopBits;
        }

        public StopBits StopBits { get; private set; }
    }

    /// <summary>
    /// A Bluetooth device found by discovery.
    /// </summary>
    public class BluetoothDeviceViewModel : ViewModelBase
    {
        private readonly BluetoothDeviceInfo m_DeviceInfo;

        public BluetoothDeviceViewModel(BluetoothDeviceInfo deviceInfo)
            : base(deviceInfo.DeviceName)
        {
            m_DeviceInfo = deviceInfo;
        }

        public string Name
        {
            get { return m_DeviceInfo.DeviceName; }
        }

        public string Address
        {
            get { return m_DeviceInfo.DeviceAddress.ToString(); }
        }

        public DateTime LastUsed
        {
            get { return m_DeviceInfo.LastUsed; }
        }

        public bool Authenticated
        {
            get { return m_DeviceInfo.Authenticated; }
        }

        /// <summary>
        /// Pairing is requested with no PIN given. Authenticated is re-announced whether or not
        /// pairing succeeded, so a bound view reads it again from the device info.
        /// </summary>
        public bool Pair()
        {
            bool paired = BluetoothSecurity.PairRequest(m_DeviceInfo.DeviceAddress, null);
            OnPropertyChanged(() => Authenticated);
            return paired;
        }
    }
}
