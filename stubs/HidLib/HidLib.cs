// Stand-in for GardeVik.Components.HidLib (USB HID access, not served): the members the ARM USB transport and the
// USB device provider call. It finds no HID devices and never raises its arrival/removal events.
using System;

namespace GardeVik.Components.HidLib
{
    /// <summary>
    /// Receives the input reports and connection changes of an opened device.
    /// </summary>
    public interface IHidSink
    {
        void InputReportReceived(IHid sender, byte reportId, byte[] inputReport);
        void ConnectionChanged(IHid sender, bool connected);
    }

    /// <summary>
    /// One HID device.
    /// </summary>
    public interface IHid
    {
        void Open();
        void Close();
        bool Connected { get; }
        void WriteOutputReport(byte reportId, byte[] outputReport);
    }

    /// <summary>
    /// Names of a HID device found by GetInfos; Create makes the device object that reports to sink.
    /// </summary>
    public interface IHidInfo
    {
        string SerialNumber { get; }
        string ProductName { get; }
        IHid Create(IHidSink sink);
    }

    /// <summary>
    /// Lists the HID devices of a vendor/product id and tells when one arrives or is removed.
    /// </summary>
    public interface IHidClass
    {
        event Action DeviceArrived;
        event Action DeviceRemoved;
        IHidInfo[] GetInfos(ushort vendorId, ushort productId);
    }

    /// <summary>
    /// The HID class of this machine: it has no HID devices.
    /// </summary>
    public sealed class HidClass : IHidClass
    {
        private static readonly HidClass s_It = new HidClass();

        public static IHidClass Get()
        {
            return s_It;
        }

        public event Action DeviceArrived { add { } remove { } }
        public event Action DeviceRemoved { add { } remove { } }

        public IHidInfo[] GetInfos(ushort vendorId, ushort productId)
        {
            return new IHidInfo[0];
        }
    }
}
