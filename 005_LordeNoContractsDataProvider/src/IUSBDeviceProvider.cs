/*
 * Lists connected USB devices and raises an event when that set changes.
 */
using System;
using System.Collections.Generic;

namespace LordeNo.Contracts.DataProvider
{
    public interface IUSBDeviceProvider
    {
        IEnumerable<IUSBDevice> USBDevices { get; }

        event EventHandler ConnectedUSBDevicesChanged;
    }
}
