/*
 * Wraps the blob that carries one full-setup header structure. Its text fields record where a
 * setup came from, how it travelled and which host last edited it. FromBuffer accepts the blob
 * only when its used size equals the structure's unmanaged size exactly; otherwise UnknownBlob
 * takes it. The Update methods overwrite individual ANSI text fields of the stored structure in
 * place. Nothing reaches a buffer until ToBuffer marshals the whole structure after the header, so
 * updates must be made before writing.
 */
using System;
using System.Globalization;
using LordeNo.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.ArmFluxus.Raw;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class InfoBlob : Blob
    {
        /// <summary>
        /// Deliberately not readonly, so the Update methods can pass its arrays by ref and change
        /// them in place.
        /// </summary>
        private tBI_ArmFlxFullSetupHeader m_ArmFlxFullSetupHeader;

        private InfoBlob(BlobHeader header, tBI_ArmFlxFullSetupHeader armFlxFullSetupHeader)
            : base(header)
        {
            m_ArmFlxFullSetupHeader = armFlxFullSetupHeader;
        }

        public static Blob FromBuffer(BlobHeader header, byte[] buffer, int offset)
        {
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                // Not enough bytes in buffer
                return null;
            }

            var position = offset + BlobHeader.DataOffset;

            tBI_ArmFlxFullSetupHeader structure = new tBI_ArmFlxFullSetupHeader();

            int structSize = System.Runtime.InteropServices.Marshal.SizeOf(structure);
            // An exact size match is required. A larger or smaller used area means an unfamiliar
            // layout, which is kept byte for byte as UnknownBlob.
            if (structSize == header.UsedSize)
            {
                // Reading starts at position, just after the header, rather than at offset.
                Marshalling.ReadStructure(buffer, ref position, ref structure);
                return new InfoBlob(header, structure);
            }

            return UnknownBlob.FromBuffer(header, buffer, offset);
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            Header.ToBuffer(buffer, ref offset);
            Marshalling.WriteStructure(m_ArmFlxFullSetupHeader, buffer, ref offset);
            return Header.BlobSize;
        }

        public void UpdateConnectionTypeOnTransmission(EDeviceConnectionType connectionType)
        {
            // The connection type is stored as a short text code such as "USB" or "ETHERNET", not
            // as its enum value.
            StringToAnsiArray(EncodeConnectionInformation(connectionType), ref m_ArmFlxFullSetupHeader.strSentVia);
        }

        public void UpdateConnectionTypeOnReception(EDeviceConnectionType connectionType)
        {
            StringToAnsiArray(EncodeConnectionInformation(connectionType), ref m_ArmFlxFullSetupHeader.strReceivedVia);
        }

        public void UpdateHostTimeOnReception(DateTime time)
        {
            // When no default culture has been set, DefaultThreadCurrentCulture is null and
            // ToString falls back to the current thread culture, so the stored text depends on the
            // machine's settings.
            StringToAnsiArray(time.ToString(CultureInfo.DefaultThreadCurrentCulture), ref m_ArmFlxFullSetupHeader.strReceivedMoment);
        }

        public void UpdateDeviceTimeOnReception(DateTime time)
        {
            StringToAnsiArray("not supported", ref m_ArmFlxFullSetupHeader.strReceivedDeviceTime);
        }

        public void Update(LordeNo.DataSource.Common.Generated.Device device)
        {
            StringToAnsiArray(device.SerialNumber, ref m_ArmFlxFullSetupHeader.strReceivedFromID);
            // Example: firmware parts 3, 2 and 1 produce "3.2.1". The uint parts are cast to int
            // because Version takes int arguments.
            var version = new Version((int)device.FirmwareVersion.MainVersion, (int)device.FirmwareVersion.SubVersion, (int)device.FirmwareVersion.Release).ToString();
            StringToAnsiArray(version, ref m_ArmFlxFullSetupHeader.strReceivedVersion);

            // Add entry for last fluxus editing
            StringToAnsiArray("LordeNo", ref m_ArmFlxFullSetupHeader.strHostModifierID);
            version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            StringToAnsiArray(version, ref m_ArmFlxFullSetupHeader.strHostModifierVersion);

            // Local time, not UTC, formatted with the same culture rule as
            // UpdateHostTimeOnReception.
            var time = DateTime.Now.ToString(CultureInfo.DefaultThreadCurrentCulture);
            StringToAnsiArray(time, ref m_ArmFlxFullSetupHeader.strHostModifiedMoment);
            StringToAnsiArray(EncodeOsVersion(), ref m_ArmFlxFullSetupHeader.strHostModifiedWithOS);
            // The account name of the user running the process is recorded as the modifier.
            StringToAnsiArray(Environment.UserName, ref m_ArmFlxFullSetupHeader.strHostModifiersName);
        }

        /// <summary>
        /// Any connection type not listed in the switch returns an empty string.
        /// </summary>
        private static string EncodeConnectionInformation(EDeviceConnectionType connectionType)
        {
            switch (connectionType)
            {
                case EDeviceConnectionType.Serial:
                    return "SERIAL";
                case EDeviceConnectionType.Bluetooth:
                    return "BLUETOOTH";
                case EDeviceConnectionType.TCP:
                    return "ETHERNET";
                case EDeviceConnectionType.USB:
                    return "USB";
                default:
                    return "";
            }
        }

        private static string EncodeOsVersion()
        {
            string osVersion;

            // Only the two Windows platform families are encoded. Every other platform gives
            // "???", which still receives the 64-bit suffix when it applies.
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Win32NT:
                    osVersion = EncodeWin32NTVersion(Environment.OSVersion.Version);
                    break;
                case PlatformID.Win32Windows:
                    osVersion = EncodeWin32Version(Environment.OSVersion.Version);
                    break;
                default:
                    osVersion = "???";
                    break;
            }

            if (Environment.Is64BitOperatingSystem)
            {
                // Example: Windows 10 on a 64-bit system encodes as "W10V".
                osVersion += "V"; // 'V' indicates 64-bit OS 
            }

            return osVersion;
        }

        private static string EncodeWin32Version(Version v)
        {
            // The checks run from lowest to highest with no else, so the last threshold met wins.
            // A version below 4.0 keeps "W32?".
            string osVersion = "W32?";
            if (v >= new Version(4, 0))
            {
                osVersion = "W95";
            }
            if (v >= new Version(4, 10))
            {
                osVersion = "W98";
            }
            if (v >= new Version(4, 90))
            {
                osVersion = "WMe";
            }
            return osVersion;
        }

        private static string EncodeWin32NTVersion(Version v)
        {
            // Same ascending scheme as above. Version 6.1 passes every check up to 6.1 and fails
            // 6.2, leaving "W7"; 10.0 or above gives "W10"; below 4.0 keeps "WNT?".
            string osVersion = "WNT?";
            if (v >= new Version(4, 0))
            {
                osVersion = "WT";
            }
            if (v >= new Version(5, 0))
            {
                osVersion = "W2K";
            }
            if (v >= new Version(5, 1))
            {
                osVersion = "WXP";
            }
            if (v >= new Version(5, 2))
            {
                osVersion = "WS03";
            }
            if (v >= new Version(6, 0))
            {
                osVersion = "WS08";
            }
            if (v >= new Version(6, 1))
            {
                osVersion = "W7";
            }
            if (v >= new Version(6, 2))
            {
                osVersion = "W8";
            }
            if (v >= new Version(6, 3))
            {
                osVersion = "W8.1";
            }
            if (v >= new Version(10, 0))
            {
                osVersion = "W10";
            }
            return osVersion;
        }
    }
}
