/*
 * Finds the HID devices that match either of two vendor IDs combined with one product ID, and
 * exposes them as IUSBDevice objects. It also passes on the HID class's arrival and removal
 * notifications as ConnectedUSBDevicesChanged. The HID class comes from a factory: the public
 * constructor uses the nested default factory, which returns HidClass.Get(), while the internal
 * constructor accepts any IFactory. The handlers are attached in the constructor and detached only
 * in Dispose, so a provider that is never disposed stays subscribed. USBDevices and GetHidInfos
 * query the HID class again on every call and keep no cache.
 */
using GardeVik.Components.HidLib;
using LordeNo.Contracts.DataProvider;
using System;
using System.Collections.Generic;

namespace LordeNo.DataProvider.ArmFluxus
{
    /// <summary>
    /// Lists HID devices that match each vendor ID in s_TelvetiaVendorIds together with
    /// FluxusProductId. It subscribes to arrival and removal in the constructor and unsubscribes
    /// only in Dispose.
    /// </summary>
    public class ArmFluxusUSBDeviceProvider : IUSBDeviceProvider, IDisposable
    {
        #region Constants

        private const UInt16 FluxusProductId = 0x0000;

        #endregion

        /// <summary>
        /// The order of this list sets the order of results, so devices found under 0xF601 are
        /// listed before those under 0x2B68.
        /// </summary>
        private static readonly List<UInt16> s_TelvetiaVendorIds = new List<UInt16>() { 0xF601, 0x2B68 };

        #region Private fields

        private readonly IHidClass m_HidClass;

        #endregion

        #region Constructor

        public ArmFluxusUSBDeviceProvider()
            : this(DefaultFactory.It)
        {

        }

        internal ArmFluxusUSBDeviceProvider(IFactory factory)
        {
            m_HidClass = factory.GetHidClass();
            // Arrival and removal share one handler, so subscribers cannot tell which happened and
            // must read USBDevices again to see the new set.
            m_HidClass.DeviceArrived += OnConnectedUsbFluxusDevicesChanged;
            m_HidClass.DeviceRemoved += OnConnectedUsbFluxusDevicesChanged;
        }

        #endregion

        #region events

        /// <summary>
        /// The list of <see cref="IUSBDevice">UsbDevice</see>s changed.
        /// </summary>
        public event EventHandler ConnectedUSBDevicesChanged;

        private void OnConnectedUsbFluxusDevicesChanged()
        {
            // Copying the delegate to a local first means that a handler removed on another thread
            // after the null check cannot cause a NullReferenceException.
            EventHandler handler = ConnectedUSBDevicesChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion events

        #region IUSBDeviceProvider members

        public IEnumerable<LordeNo.Contracts.DataProvider.IUSBDevice> USBDevices
        {
            get
            {
                // A new list is built on each read and is empty when nothing matches. Each entry
                // holds the serial number and product name as they were when the property was
                // read.
                var usbDevices = new List<LordeNo.Contracts.DataProvider.IUSBDevice>();

                var infos = new List<IHidInfo[]>();
                s_TelvetiaVendorIds.ForEach(delegate (UInt16 vid)
                {
                    infos.Add(m_HidClass.GetInfos(vid, FluxusProductId));
                });
                
                foreach (var item in infos)
                {
                    foreach (IHidInfo info in item)
                    {
                        usbDevices.Add(new FluxusUSBDevice(info.SerialNumber, info.ProductName));
                    }
                }

                return usbDevices;
            }
        }

        /// <summary>
        /// Runs the same query as USBDevices but returns the raw IHidInfo entries, flattened into
        /// one array in vendor-list order.
        /// </summary>
        internal IHidInfo[] GetHidInfos()
        {
            var infolist = new List<IHidInfo>();

            var infos = new List<IHidInfo[]>();
            s_TelvetiaVendorIds.ForEach(delegate (UInt16 vid)
            {
                infos.Add(m_HidClass.GetInfos(vid, FluxusProductId));
            });

            foreach (var item in infos)
            {
                foreach (IHidInfo info in item)
                {
                    infolist.Add(info);
                }
            }

            return infolist.ToArray();
        }
 
        #endregion

        #region IDisposable members and Dispose pattern

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This is private and is only called from Dispose() with true. Removing the handlers is
        /// its whole cleanup, because the HID class is obtained from the factory rather than
        /// created here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_HidClass.DeviceArrived -= OnConnectedUsbFluxusDevicesChanged;
                m_HidClass.DeviceRemoved -= OnConnectedUsbFluxusDevicesChanged;
            }
        }

        #endregion

        /// <summary>
        /// Returns the default factory.
        /// </summary>
        private class DefaultFactory : IFactory
        {
            #region private fields

            private static readonly IFactory s_Factory;

            #endregion

            #region static constructor

            static DefaultFactory()
            {
                // The static constructor runs once per AppDomain, so every default-constructed
                // provider shares this single factory instance.
                s_Factory = new DefaultFactory();
            }

            #endregion

            #region public properties

            public static IFactory It
            {
                get { return s_Factory; }
            }

            #endregion

            #region IFactory implementation

            IHidClass IFactory.GetHidClass()
            {
                return HidClass.Get();
            }

            #endregion
        }


        /// <summary>
        /// Encapsulates information about a Fluxus USB device.
        /// </summary>
        private class FluxusUSBDevice : LordeNo.Contracts.DataProvider.IUSBDevice
        {
            #region private fields

            private readonly string m_SerialNumber;
            
            private readonly string m_ProductName;

            #endregion

            #region construction

            internal FluxusUSBDevice(string serialNumber, string productName)
            {
                m_SerialNumber = serialNumber;
                m_ProductName = productName;
            }

            #endregion

            #region public interface

            /// <summary>
            /// DeviceName returns the serial number, so callers that tell devices apart by name are
            /// in fact keying on the serial.
            /// </summary>
            public string DeviceName
            {
                get { return m_SerialNumber; }
            }

            public string ProductName
            {
                get { return m_ProductName; }
            }

            #endregion
        }
    }
}
