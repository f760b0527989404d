/*
 * ARM connection settings over USB, naming the device by its serial number.
 */
using System.IO.Ports;
using LordeNo.Contracts.DataProvider.ConnectionSettings;

namespace LordeNo.Contracts.DataProvider
{
    public interface IArmUsbSettings : IArmConnectionSettings
    {
        string SerialNumber { get; }
    }
}
