/*
 * Presents one stored V25 serial entry to the picker, reading port, baud rate, stop bits and
 * parity live from the stored entry on each access.
 */
using System;
using System.IO.Ports;
using LordeNo.Configuration.Contracts;

namespace LordeNo.UI.Common
{
    public class LeastRecentUsedV25COMViewModel : LeastRecentUsedDeviceViewModel
    {
        public LeastRecentUsedV25COMViewModel(int id, IV25_COM_LRUEntry lruConfig) : base(id, lruConfig.LRUDeviceInfo)
        {
            Config = lruConfig.V25_COM;
        }

        public IV25_COM Config { get; private set; }

        public String Port
        {
            get { return Config.COMConfig.Port; }
        }

        public int Baudrate
        {
            get { return Config.COMConfig.Baudrate; }
        }

        public StopBits StopBits
        {
            get { return Config.COMConfig.StopBits; }
        }

        public Parity Parity
        {
            get { return Config.COMConfig.Parity; }
        }

        public void WriteToCurrentConfig(IV25_COM currentConfig)
        {
            // Only the COM settings are copied into the active configuration; nothing else in it
            // is touched here.
            currentConfig.COMConfig.Initialize(Config.COMConfig);
        }
    }
}
