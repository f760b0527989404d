/*
 * Builds INI-style configuration text from ARM connection settings and hands it to a native
 * firmware-update dialog exported by ArmFluxFirmwareUpdater.dll. GetConfig picks USB or Ethernet
 * from the runtime type of the settings, sorts the TCP host into an IP address or a URL, and fills
 * a format template built once in the static constructor. ShowFirmwareUpdateDialogModal derives
 * the language from the culture, then calls the native auto-save switch and the dialog in that
 * order. At process exit, the loaded module with that dll name is released via kernel32.
 */
using System;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Net;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;

namespace LordeNo.DataProvider
{
    internal class ArmFluxFirmwareUpdater : IFluxusFirmwareUpdater
    {
        /// <summary>
        /// Passed to GetConfig on every dialog call; a null here reaches GetConfig and ends in its
        /// ArgumentException, because null matches neither settings interface.
        /// </summary>
        private readonly IConnectionSettings m_DefaultConnectionSettings;

        private static string DefaultConfig;

        static ArmFluxFirmwareUpdater()
        {
            // Placeholders 0 to 5 take connection type, address type, IPv4 address, URL, TCP port
            // and language code, while the serial and Modbus entries stay fixed.
            DefaultConfig =
                "[FlxConnect]\r\n" +
                "Connection={0}\r\n" +
                "Serial_Port=1\r\n" +
                "Serial_Bauds=19200\r\n" +
                "Serial_Parity=None\r\n" +
                "Serial_StopBits=1\r\n" +
                "Modbus_Port=1\r\n" +
                "Modbus_Bauds=19200\r\n" +
                "Modbus_Parity=None\r\n" +
                "Modbus_StopBits=1\r\n" +
                "Modbus_DeviceAdr=0\r\n" +
                "FlxAdrType={1}\r\n" +
                "FlxIP4Address={2}\r\n" +
                "FlxURL={3}\r\n" +
                "FlxTCPport={4}\r\n" +
                "TCPkeepAlive=0\r\n" +
                "[COMMONS]\r\n" +
                "LANGUAGE_LANG={5}";

            // The static constructor runs once per AppDomain, so the exit handler is registered
            // only once.
            AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;
        }

        private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            // Task.Run queues the unload on the thread pool and returns without waiting for it.
            Task.Run(() => UnloadImportedDll("ArmFluxFirmwareUpdater.dll"));
        }

        /// <summary>
        /// Unloads a given dll from current process
        /// Should be used when the dll is imported by native dll-calls. Than it will not be unloaded via garbage collection.
        /// 
        /// If the unloaded dll is needed again it has to be loaded first
        /// </summary>
        private static void UnloadImportedDll(string dllName)
        {
            foreach (ProcessModule module in Process.GetCurrentProcess().Modules) 
            {
                // Every module whose full path ends with the name gets its own FreeLibrary call.
                if (module.FileName.EndsWith(dllName))
                {
                    NativeMethods.FreeLibrary(module.BaseAddress);
                }
            }
        }

        internal static string GetConfig(IConnectionSettings connectionSettings, bool german)
        {
            var settingsUsb = connectionSettings as IArmUsbSettings;
            var settingsTcp = connectionSettings as IArmTcpSettings;

            bool isUsb = settingsUsb != null;
            bool isTcp = settingsTcp != null;

            // A settings object implementing both interfaces is written as USBHID but still
            // supplies host and port.
            if (!isUsb && !isTcp)
            {
                throw new ArgumentException("settings should be tcp or usb settings", "connectionSettings");
            }

            string connection = isUsb ? "USBHID" : "Ethernet";
            string flx_ip4address = isTcp ? settingsTcp.TcpConfig.Host : string.Empty;
            string flx_tcpport = isTcp ? settingsTcp.TcpConfig.Port.ToString() : string.Empty;

            // These are Windows primary language IDs, 0x07 for German and 0x09 for English.
            string language_lang = german ? "0x07" : "0x09";


            // Address Type
            //  - 0 : IP Address present
            //  - 1 : URL Address Present
            int adrType = 0;
            string flx_url = "";
            IPAddress dummy;
            if (!IPAddress.TryParse(flx_ip4address, out dummy))
            {
                flx_url = flx_ip4address;
                flx_ip4address = "";
                adrType = 1;
            }

            return string.Format(DefaultConfig,
                connection,
                adrType,
                flx_ip4address,
                flx_url,
                flx_tcpport,
                language_lang);
        }


        public ArmFluxFirmwareUpdater(IConnectionSettings defaultConnectionSettings)
        {
            m_DefaultConnectionSettings = defaultConnectionSettings;
        }



        public void ShowFirmwareUpdateDialogModal(CultureInfo culture)
        {
            string temp = Path.GetTempFileName();
            // Only the neutral culture name "de" selects German, so "de-DE" yields the English
            // code.
            string iniContent = GetConfig(m_DefaultConnectionSettings, culture.Name == "de");

            File.WriteAllText(temp, iniContent);

            NativeMethods.ArmFlx_FirmwareUpdate_AutoSaveToIni_Disable();
            // The INI text itself is passed, not a file path, and is marshalled as a UTF-16 string
            // because of CharSet.Unicode.
            NativeMethods.ArmFlx_FirmwareUpdate_ShowDlgWithIniCharParam(iniContent);
        }
        

        private static class NativeMethods
        {
            [DllImport("ArmFluxFirmwareUpdater.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern void ArmFlx_FirmwareUpdate_ShowDlg();

            [DllImport("ArmFluxFirmwareUpdater.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = true, BestFitMapping = false)]
            public static extern void ArmFlx_FirmwareUpdate_LoadFromIni([In] string iniFileName);

            [DllImport("ArmFluxFirmwareUpdater.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = true, BestFitMapping = false)]
            public static extern void ArmFlx_FirmwareUpdate_AutoSaveToIni_Disable();

            [DllImport("ArmFluxFirmwareUpdater.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = true, BestFitMapping = false)]
            public static extern void ArmFlx_FirmwareUpdate_ShowDlgWithIniCharParam([In] string iniContent);


            /// <summary>
            /// FreeLibrary lowers the module's reference count, and Windows unmaps the module only
            /// when the count reaches zero.
            /// </summary>
            [DllImport("kernel32", SetLastError = true)]
            public static extern bool FreeLibrary(IntPtr hModule);
        }
    }
}
