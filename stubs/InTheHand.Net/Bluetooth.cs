// Stand-in for the 32feet.NET Bluetooth library (InTheHand.Net.Personal, not served).
// No radio: nothing is supported, discovery finds no devices and pairing fails.
// Only the members the UI parts call.
using System;

namespace InTheHand.Net
{
    public sealed class BluetoothAddress
    {
        private readonly long m_Address;

        public BluetoothAddress(long address)
        {
            m_Address = address;
        }

        public override string ToString()
        {
            return m_Address.ToString("X12");
        }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothRadio
    {
        public static bool IsSupported
        {
            // Fixed false here; in 32feet.NET this reports whether a usable Bluetooth radio is
            // present.
            get { return false; }
        }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        public BluetoothDeviceInfo(BluetoothAddress address)
        {
            DeviceAddress = address;
            DeviceName = address.ToString();
        }

        public BluetoothAddress DeviceAddress { get; private set; }
        public string DeviceName { get; set; }
        public bool Authenticated { get; private set; }
        public DateTime LastUsed { get; private set; }
    }

    public class BluetoothClient : IDisposable
    {
        public BluetoothDeviceInfo[] DiscoverDevices()
        {
            return new BluetoothDeviceInfo[0];
        }

        /// <summary>
        /// Always empty here, whatever the arguments; the library runs an inquiry through the
        /// radio.
        /// </summary>
        public BluetoothDeviceInfo[] DiscoverDevices(int maxDevices, bool authenticated, bool remembered, bool unknown)
        {
            return new BluetoothDeviceInfo[0];
        }

        public void Dispose()
        {
        }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothSecurity
    {
        /// <summary>No radio: pairing never succeeds.</summary>
        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            return false;
        }
    }
}
