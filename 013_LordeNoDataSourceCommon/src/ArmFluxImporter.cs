/*
 * Wraps two native routines of ArmFluxV25Importer.dll: one converts an old FLX binary file into
 * the newer binary format, and the other receives an FLX data file over a serial COM port. Serial
 * settings arrive as EBaudrate, EParity and EStopBits values. The private Map overloads turn these
 * into the integer codes the native call takes, using the three lookup tables, while the public
 * Map* methods go the other way, from System.IO.Ports values or a plain baud rate into those
 * enums. Native result codes are cast to private enums, logged through s_Log, and reduced to a
 * bool or a ConvertOldBinaryResult for the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using LordeNo.Contracts.DataSource;
using GardeVik.Tools.TraceLog;
using System.IO.Ports;

namespace LordeNo.DataSource.Common
{
    public static class ArmFluxImporter
    {
        /// <summary>
        /// Trace source shared by both native wrappers; conversion failures are logged as warning
        /// or error, and receive results as warning or information.
        /// </summary>
        private static readonly Source s_Log = new Source("DataSource.File.ArmFluxImporter");

        /// <summary>
        /// Baud table used in both directions: Map(EBaudrate) reads it for the native call and
        /// MapBaudRate searches it in reverse, so a rate missing here is rejected by both.
        /// </summary>
        private static readonly Dictionary<EBaudrate, int> s_BaudRateMapping = new Dictionary<EBaudrate, int>()
        {
            { EBaudrate.Baudrate300, 300 },
            { EBaudrate.Baudrate1200, 1200 },
            { EBaudrate.Baudrate2400, 2400 },
            { EBaudrate.Baudrate4800, 4800 },
            { EBaudrate.Baudrate9600, 9600 },
            { EBaudrate.Baudrate19200, 19200 },
        };

        /// <summary>
        /// Integer parity codes handed to the native receive call; only None, Odd and Even have
        /// entries, so Mark and Space coming from MapParity fail validation in Map(EParity).
        /// </summary>
        private static readonly Dictionary<EParity, int> s_ParityMapping = new Dictionary<EParity, int>()
        {
            {EParity.None, 0},
            {EParity.Odd, 1},
            {EParity.Even, 2}
        };

        /// <summary>
        /// As with parity, Default and StopBits1point5 are produced by MapStopbits but have no code here,
        /// so passing them to ReceiveFluxDataFile throws.
        /// </summary>
        private static readonly Dictionary<EStopBits, int> s_StopBitsMapping = new Dictionary<EStopBits, int>()
        {
            {EStopBits.StopBits1, 1},
            {EStopBits.StopBits2, 2},
        };

        /// <summary>
        /// Caller-facing outcome of the conversion; SuccessButSnapsBroken means the native
        /// converter reported exactly the snap-parsing failure code.
        /// </summary>
        public enum ConvertOldBinaryResult
        {
            UnknownError = -1,
            Success = 0,
            SuccessButSnapsBroken = 1
        }

        /// <summary>
        /// Calls the native converter with CreateOrgFLXBlob | ThisIsAnOldFlxFile, which combine to
        /// 0x50000000, and folds the native result into one of three outcomes.
        /// </summary>
        public static ConvertOldBinaryResult ConvertOldBinaryFileToNewBinaryFile(string oldBinFile, string newBinFile)
        {
            var resultCode = (FlxFileToFluxusFileResults)NativeMethods.FlxFileToFluxusFile(oldBinFile, newBinFile, (int)(
                FlxFileToFluxusFileOptions.CreateOrgFLXBlob |
                FlxFileToFluxusFileOptions.ThisIsAnOldFlxFile));

            // Results are matched by exact value, so a code that sets ErrFatalSnapParsing together
            // with another bit, for example 0x200 | 0x4 = 0x204, falls to the default branch and
            // yields UnknownError.
            switch (resultCode)
            {
                case FlxFileToFluxusFileResults.AllesPaletti:
                    return ConvertOldBinaryResult.Success;
                case FlxFileToFluxusFileResults.ErrFatalSnapParsing:
                    s_Log.LogWarning($"ConvertOldBinaryFileToNewBinaryFile - FlxFileToFluxusFile failed with {resultCode}");
                    return ConvertOldBinaryResult.SuccessButSnapsBroken;
                default:
                    s_Log.LogError($"ConvertOldBinaryFileToNewBinaryFile - FlxFileToFluxusFile failed with {resultCode}");
                    return ConvertOldBinaryResult.UnknownError;
            }
        }

        #region receive flx file from v2.7
        /// <summary>
        /// Default serial settings for ReceiveFluxDataFile are 9600 baud, even parity and two stop
        /// bits; each has an entry in its table, so a call that keeps the defaults passes the Map
        /// checks.
        /// </summary>
        public const EBaudrate DefaultBaudrate = EBaudrate.Baudrate9600;
        public const EParity DefaultParity = EParity.Even;
        public const EStopBits DefaultStopBits = EStopBits.StopBits2;

        /// <summary>
        /// Each IsValid overload accepts a value only if its table has that key; the Map overloads
        /// and MapBaudRate call them before using the value.
        /// </summary>
        private static bool IsValid(EStopBits stopBits)
        {
            return s_StopBitsMapping.ContainsKey(stopBits);
        }

        private static bool IsValid(EParity parity)
        {
            return s_ParityMapping.ContainsKey(parity);
        }

        private static bool IsValid(EBaudrate baudRate)
        {
            return s_BaudRateMapping.ContainsKey(baudRate);
        }

        /// <summary>
        /// The Map overloads throw ArgumentOutOfRangeException for a value with no table entry, so
        /// the dictionary indexer that follows is never reached with a missing key.
        /// </summary>
        private static int Map(EStopBits stopBits)
        {
            if (!IsValid(stopBits))
            {
                throw new ArgumentOutOfRangeException(nameof(stopBits), stopBits, null);
            }

            return s_StopBitsMapping[stopBits];
        }

        private static int Map(EParity parity)
        {
            if (!IsValid(parity))
            {
                throw new ArgumentOutOfRangeException(nameof(parity), parity, null);
            }

            return s_ParityMapping[parity];
        }

        private static int Map(EBaudrate baudrate)
        {
            if (!IsValid(baudrate))
            {
                throw new ArgumentOutOfRangeException(nameof(baudrate), baudrate, null);
            }

            return s_BaudRateMapping[baudrate];
        }

        /// <summary>
        /// Reverse lookup by value: an unmatched rate, such as 115200, makes FirstOrDefault return
        /// default(EBaudrate), and that result is then checked with IsValid and rejected with the
        /// original integer when it is not a table key.
        /// </summary>
        public static EBaudrate MapBaudRate(int baudRate)
        {
            var result = s_BaudRateMapping.Where(kvp => kvp.Value == baudRate).Select(kvp => kvp.Key).FirstOrDefault();
            if (!IsValid(result))
            {
                throw new ArgumentOutOfRangeException(nameof(baudRate), baudRate, null);
            }

            return result;
        }

        /// <summary>
        /// Converts each of the five System.IO.Ports parity values into EParity; the result can
        /// still fail Map(EParity) later.
        /// </summary>
        public static EParity MapParity(System.IO.Ports.Parity parity)
        {
            switch (parity)
            {
                case System.IO.Ports.Parity.None:
                    return EParity.None;
                case System.IO.Ports.Parity.Odd:
                    return EParity.Odd;
                case System.IO.Ports.Parity.Even:
                    return EParity.Even;
                case System.IO.Ports.Parity.Mark:
                    return EParity.Mark;
                case System.IO.Ports.Parity.Space:
                    return EParity.Space;
                default:
                    throw new ArgumentOutOfRangeException(nameof(parity), parity, null);
            }
        }

        /// <summary>
        /// None maps to EStopBits.Default, which like StopBits1point5 has no native code.
        /// </summary>
        public static EStopBits MapStopbits(System.IO.Ports.StopBits stopBits)
        {
            switch (stopBits)
            {
                case System.IO.Ports.StopBits.None:
                    return EStopBits.Default;
                case System.IO.Ports.StopBits.One:
                    return EStopBits.StopBits1;
                case System.IO.Ports.StopBits.Two:
                    return EStopBits.StopBits2;
                case System.IO.Ports.StopBits.OnePointFive:
                    return EStopBits.StopBits1point5;
                default:
                    throw new ArgumentOutOfRangeException(nameof(stopBits), stopBits, null);
            }
        }
        /// <summary>
        /// Bit flags OR-ed into the receive call's options argument; logger data is received unless
        /// NotReceiveLoggerData is set.
        /// </summary>
        [Flags]
        private enum FluxDataV25ReceiveFileOptions
        {
            None = 0,
            ReceiveSnaps = 0x1,
            NotReceiveLoggerData = 0x2,
            BluetoothFriendly = 0x04
        }

        /// <summary>
        /// Native receive results; ReceiveFluxDataFile treats every value other than AllesPaletti
        /// as failure.
        /// </summary>
        [Flags]
        private enum FluxDataV25ReceiveFileResults
        {
            AllesPaletti = 0,
            ErrUnspec = 1,
            ErrComPortFail = 2,
            ErrFileCreate = 3,
            ErrDataReceive = 4,
            ErrFileWrite = 5
        }

        /// <summary>
        /// Returns true only when the native result is AllesPaletti; invalid serial settings throw
        /// instead of returning false.
        /// </summary>
        public static bool ReceiveFluxDataFile(string flxFileName, string comNr1N, bool receiveSnaps, bool receiveLoggerData, EBaudrate baudrate = DefaultBaudrate,
            EParity parity = DefaultParity,
            EStopBits stopBits = DefaultStopBits, bool bluetoothFriendly = false)
        {
            var options = FluxDataV25ReceiveFileOptions.None;

            // Example: receiveSnaps true, receiveLoggerData false and bluetoothFriendly false give
            // options 0x1 | 0x2 = 0x3.
            if (receiveSnaps) { options |= FluxDataV25ReceiveFileOptions.ReceiveSnaps; }
            if (!receiveLoggerData) { options |= FluxDataV25ReceiveFileOptions.NotReceiveLoggerData; }
            if (bluetoothFriendly) { options |= FluxDataV25ReceiveFileOptions.BluetoothFriendly; }
            // Strips the three listed spellings of the port prefix, so "COM3" becomes "3" and then
            // 3. comNr1N must be non-null, and leftover text such as "cOM3" makes Convert.ToInt32
            // throw FormatException.
            comNr1N = comNr1N.Replace(@"COM", "");
            comNr1N = comNr1N.Replace(@"Com", "");
            comNr1N = comNr1N.Replace(@"com", "");
            var comNr = Convert.ToInt32(comNr1N);
            // The three Map calls run during argument evaluation, so an unmapped baud rate, parity
            // or stop-bits value throws before the native routine is entered; the last argument,
            // blockSize, is passed as 0.
            var resultCode = (FluxDataV25ReceiveFileResults)NativeMethods.FluxDataV25ReceiveFileEx(flxFileName, comNr,
                (int)options,
                Map(baudrate), Map(parity), Map(stopBits),
                0
                );
            if (resultCode != FluxDataV25ReceiveFileResults.AllesPaletti)
            {
                s_Log.LogWarning($"ReceiveFluxDataFile - FluxDataV25ReceiveFile failed with {resultCode}");
                return false;
            }
            else
            {
                s_Log.LogInformation($"ReceiveFluxDataFile - Received successfully.");
                return true;
            }
        }
        #endregion

        #region native methods
        /// <summary>
        /// Option bits for the native converter sit in bits 28 to 30 of the int passed as options.
        /// </summary>
        [Flags]
        private enum FlxFileToFluxusFileOptions
        {
            None = 0,
            CreateOrgFLXBlob = 0x10000000,
            DisableCPCerratung = 0x20000000,
            ThisIsAnOldFlxFile = 0x40000000
        }

        /// <summary>
        /// Native conversion results are single bits; because the enum has the Flags attribute, a
        /// combined raw value written to the log shows as a list of flag names.
        /// </summary>
        [Flags]
        private enum FlxFileToFluxusFileResults
        {
            AllesPaletti = 0,
            ErrUnspec = (1 << 0),
            ErrFlxFileOpen = (1 << 1),
            ErrFlxImport = (1 << 2),
            ErrBinFileCreate = (1 << 6),
            ErrBinWrite = (1 << 7),
            ErrXmlNotSupported = (1 << 8),
            ErrFatalSnapParsing = (1 << 9),
        }

        /// <summary>
        /// CharSet.Unicode passes the file-name strings as UTF-16, and SetLastError keeps the
        /// native error code readable through Marshal.GetLastWin32Error after each call.
        /// </summary>
        private static class NativeMethods
        {
            [DllImport("ArmFluxV25Importer.dll", CharSet = CharSet.Unicode, BestFitMapping = false, SetLastError = true)]
            public static extern int FlxFileToFluxusFile(String flxFileName, String binOutfileName, int options);

            [DllImport("ArmFluxV25Importer.dll", CharSet = CharSet.Unicode, BestFitMapping = false, SetLastError = true)]
            public static extern int FluxDataV25ReceiveFileEx(string flxFileName, int comNr, int options, int baudrate, int parity, int stopBits, int blockSize);
        }
        #endregion
    }
}
