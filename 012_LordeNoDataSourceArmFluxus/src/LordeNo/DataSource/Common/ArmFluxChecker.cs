/*
 * Wraps native entry points of ArmFluxSubstanceCalc.dll that read and set a fluid record's device
 * binding, convert setup byte images for device download or PC use, and compute transducer
 * distances. When the DLL is missing, the binding helpers and the distance calculation log through
 * s_Log and return a fallback (empty string, false or default results), while the setup converters
 * let the exception reach the caller. Both setup converters copy the input into a double-sized
 * array and let native code rewrite it in place and report the new length, then trim the array to
 * that length. The distance calculation first hands the user substance databases to the native
 * library and only then runs the calculation.
 */
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataSource.Common
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using ArmFluxus.Raw;

    public static class ArmFluxChecker
    {
        /// <summary>
        /// Return codes of GetVersionInfo. GetBinding logs only BufferError and Undef (0) as
        /// failures.
        /// </summary>
        private enum GetVersionInfoResults
        {
            Undef = 0,
            WrongBinding = 1,
            BoundToDevice = 2,
            NoBinding = 3,
            BufferError = 4
        }

        /// <summary>
        /// P/Invoke signatures using stdcall and ANSI strings. SetLastError keeps the native error
        /// code readable through Marshal.GetLastWin32Error. For the two binding functions,
        /// ThrowOnUnmappableChar makes a character with no ANSI mapping raise an exception instead
        /// of being replaced.
        /// </summary>
        private static class NativeMethods
        {
            // aProgrammeCalc::GetVersionInfo
            [DllImport("ArmFluxSubstanceCalc.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = true, ThrowOnUnmappableChar = true)]
            public static extern int GetVersionInfo(
                [In] ref tBI_UBibFluidData userFluid,
                StringBuilder btd,
                int bufSize
            );

            // aProgrammeCalc::SetVersionInfo
            [DllImport("ArmFluxSubstanceCalc.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = true, ThrowOnUnmappableChar = true)]
            public static extern int SetVersionInfo(
                ref tBI_UBibFluidData userFluid,
                [MarshalAs(UnmanagedType.LPStr)] string btd,
                [MarshalAs(UnmanagedType.LPStr)] string credentials
            );

            // aProgrammeCalc::CalculateStrecke
            [DllImport("ArmFluxSubstanceCalc.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = true)]
            public static extern int CalculateStrecke(
                [In] ref tBI_PhysChannelSetup physchannelSetup,
                TransducerExpectedOrUsed expectedOrUsed,
                byte[] sensProm,
                byte isLambWave20,
                double normTemperature,
                double normPressure,
                [Out] out StreckenCalcResults results,
                int resultBuffSize
            );

            // bFluidManager::UserSubstancesToSubstanceHandler()
            [DllImport("ArmFluxSubstanceCalc.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = true)]
            public static extern int UserSubstancesToSubstanceHandler(
                byte[] ptr2UserMaters,
                int sizeOfUserMaters,
                byte[] ptr2UserFluids,
                int sizeOfUserFluids,
                byte[] ptr2UserKnz,
                int sizeOfUserKnz
            );

            // cFluidSetup::AdjustDescAndHashes()
            [DllImport("ArmFluxSubstanceCalc.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = true)]
            public static extern int Setup_AdjustDescAndHashes(
                int currentFwVersion,
                byte[] setupBytes,
                int sizeOfSetup,
                ref int sizeOfBytes
            );

            // cFluidSetup::RestaurateRefIDs()
            [DllImport("ArmFluxSubstanceCalc.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = true)]
            public static extern int Setup_RestaurateRefIDs(
                byte[] setupBytes,
                int sizeOfSetup,
                ref int sizeOfBytes
            );
        }

        /// <summary>
        /// Return codes of SetVersionInfo. A code without a name here is logged by its number.
        /// </summary>
        private enum SetVersionInfoResults
        {
            InvalidOperation = 0,
            BoundToDevice = 2,
            NoBinding = 3,
            InvalidCredentials = 4
        }

        /// <summary>
        /// Return codes of CalculateStrecke. BadStrucSize and UnspecError are logged, while Ok and
        /// any unlisted code return the results without a log entry.
        /// </summary>
        private enum CalcuateStreckeResults
        {
            UnspecError = 0,
            Ok = 1,
            BadStrucSize = 2,
        }

        /// <summary>
        /// Each user database blob is followed by its byte count, and Pack = 1 keeps padding out of
        /// the layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct AdjustDescAndHashesContainer
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            internal byte[] UserMatersFileBlob;         // [in] user material Db

            internal int SizeOfUserMatersBlob;          // [in] Size

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            internal byte[] UserFluidsFileBlob;         // [in] user fluid Db

            internal int SizeOfUserFluidsBlob;          // [in] Size

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            internal byte[] UserKnzFileBlob;            // [in] user KNZ Db

            internal int SizeOfUserKnzBlob;             // [in] Size
        };

        /// <summary>
        /// CalculateTransducerDistance does not marshal this struct as a whole. It passes each
        /// array with its size as separate arguments, and a SizeOfSensPromBytes below 1 sends null
        /// instead of the sensor PROM bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct UserSubstancesToSubstanceHandlerContainer
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            internal byte[] SensPromBytes;                  // [in] blob

            internal int SizeOfSensPromBytes;           // [in] Size

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            internal byte[] UserMatersFileBlob;         // [in] user material Db

            internal int SizeOfUserMatersBlob;          // [in] Size

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            internal byte[] UserFluidsFileBlob;         // [in] user fluid Db

            internal int SizeOfUserFluidsBlob;          // [in] Size

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            internal byte[] UserKnzFileBlob;            // [in] user KNZ Db

            internal int SizeOfUserKnzBlob;             // [in] Size
        };

        /// <summary>
        /// Backed by byte, so it reaches native code as a single byte.
        /// </summary>
        private enum TransducerExpectedOrUsed : byte
        {
            Expected = 0,       // TransducerTestResult is optional
            Used = 1,           // TransducerTestResult must be present
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct StreckenCalcResults
        {
            internal byte IsSensorAbstandValid;     // != 0 if sensorAbstandOPT is valid
            internal double SensorAbstandOPT;       // [m]  Optimal distance between transducers
            internal double WIJPlattenAbstand;      // [m]  Same as sensorAbstandOPT, but for Lamb-Wave 1.0
            internal double WIJSchellenAbstand;     // [m]  same as sensorAbstandOPT, but for Lamb-Wave 2.0
            internal double WIJTransducerPos;       // [m]  Position of Transducer on KNZ
            internal double WIJBoxPosScaleValue;    // [m]  corresponding to the referenceScalePosition of the Box
            /// <summary>
            /// Pads the packed struct to 512 bytes: a 1-byte flag plus 5 doubles of 8 bytes gives
            /// 41, and 41 + 471 = 512, the size CalculateTransducerDistance passes as
            /// resultBuffSize.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 471)]
            internal byte[] Reserved;
        }

        /// <summary>
        /// Shared log source for every failure reported by this class.
        /// </summary>
        private static readonly Source s_Log = new Source("DataSource.File.ArmFluxImporter");

        /// <summary>
        /// Reads the binding text into a 20-character buffer and passes the same size to the native
        /// call. Undef and BufferError are logged, yet the buffer content is returned in every
        /// case. An empty string can therefore mean a failed read or a missing DLL. Exceptions
        /// other than DllNotFoundException propagate.
        /// </summary>
        internal static string GetBinding(tBI_UBibFluidData data)
        {
            var userBinding = new StringBuilder(20); // erwartet 17 Zeichen aus ca 30 mit arekanem Platenpaar

            try
            {
                var result = (GetVersionInfoResults)NativeMethods.GetVersionInfo(ref data, userBinding, 20);
                if (result == GetVersionInfoResults.BufferError || result == 0)
                {
                    s_Log.LogError($"GetVersionInfo returned with result {result} and content {userBinding}");
                }
            }
            catch (DllNotFoundException ex)
            {
                s_Log.LogError(ex.ToString());
            }

            return userBinding.ToString();
        }

        /// <summary>
        /// Success needs the result to match the input: a non-empty serial number must yield
        /// BoundToDevice, and a null or empty one must yield NoBinding. Example: an empty serial
        /// with result BoundToDevice is logged and returns false. data is passed by ref so the
        /// native call's changes reach the caller's record.
        /// </summary>
        internal static bool SetBinding(ref tBI_UBibFluidData data, string serialNumber, string credentials)
        {
            try
            {
                var result = (SetVersionInfoResults)NativeMethods.SetVersionInfo(ref data, serialNumber, credentials);
                var isTransducerBounded = !string.IsNullOrEmpty(serialNumber) && result == SetVersionInfoResults.BoundToDevice;
                var isTransducerNotBounded = string.IsNullOrEmpty(serialNumber) && result == SetVersionInfoResults.NoBinding;
                if (!isTransducerBounded && !isTransducerNotBounded)
                {
                    s_Log.LogError($"SetVersionInfo returned with result {result} with content {serialNumber}");
                    return false;
                }
            }
            catch (DllNotFoundException ex)
            {
                s_Log.LogError(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Call this for Setup download to HK200/HK300
        /// </summary>
        internal static byte[] FixRefIds(uint firmwareVersion, byte[] setupBytes)
        {
            // The native call may enlarge the setup, so it gets a buffer twice the input length
            // with the setup copied to its start.
            byte[] convertedBytes = new byte[setupBytes.Length * 2]; //create extra size
            Array.Copy(setupBytes, convertedBytes, setupBytes.Length);
            // Goes in as the buffer capacity and comes back as the length of the converted setup.
            int convertedBytesLength = convertedBytes.Length;

            // The uint is cast unchecked, so values above int.MaxValue reach native code as
            // negative numbers. There is no DllNotFoundException handler here, so a missing DLL
            // surfaces to the caller.
            int ret = NativeMethods.Setup_AdjustDescAndHashes((int)firmwareVersion, convertedBytes,
                convertedBytes.Length, ref convertedBytesLength);

            if (ret < 0)
            {
                throw new System.Data.DataException(string.Format("Native call to Setup_AdjustDescAndHashes returned with {0}", ret));
            }

            // Trims to the reported length. Example: a 1000-byte setup gets a 2000-byte buffer,
            // and if 1100 is reported, 1100 bytes are returned.
            byte[] setupBytes2 = new byte[convertedBytesLength];
            Array.Copy(convertedBytes, setupBytes2, convertedBytesLength);
            return setupBytes2;
        }


        /// <summary>
        /// Wandelt eine Setup-Datei so um, daß sie für eine PC-Software benutzt werden kann.
        /// Damit geht aber eventuell die Kompatibilität mit Fluxus-Geräten verloren.
        /// </summary>
        /// <param name="setupBytes">Einzulesendes .syi File in Bytes</param>
        /// <returns>Bytes-Array mit den konvertierten Setupdaten</returns>
        internal static byte[] RestaurateRefIds(byte[] setupBytes)
        {
            // Same in-place pattern as FixRefIds, but with no firmware version. A negative return
            // code throws a DataException.
            byte[] convertedBytes = new byte[setupBytes.Length * 2]; //create extra size for possible conversion
            Array.Copy(setupBytes, convertedBytes, setupBytes.Length);

            int convertedBytesLength = convertedBytes.Length;
            int ret = NativeMethods.Setup_RestaurateRefIDs(convertedBytes,
                convertedBytes.Length, ref convertedBytesLength);

            if (ret < 0)
            {
                throw new System.Data.DataException(string.Format("Native call to Setup_RestaurateRefIDs returned with {0}", ret));
            }

            byte[] setupBytes2 = new byte[convertedBytesLength];
            Array.Copy(convertedBytes, setupBytes2, convertedBytesLength);
            return setupBytes2;
        }



        /// <summary>
        /// Ruft die Berechnung der Sensorabstände aus der ArmFluxSubstanceCalc.dll auf.
        /// </summary>
        internal static StreckenCalcResults CalculateTransducerDistance(
            tBI_PhysChannelSetup physicalChannel,
            ref UserSubstancesToSubstanceHandlerContainer userSubstanceContainer,
            bool used,
            bool lambWave20,
            double normTemperature,
            double normPressure)
        {
            // default values
            StreckenCalcResults results = new StreckenCalcResults { IsSensorAbstandValid = BitConverter.GetBytes(false).First() };

            // results starts with IsSensorAbstandValid = 0, because BitConverter.GetBytes(false)
            // is a single zero byte. So the early return before the calculation and a missing DLL
            // both give a result marked invalid.
            try
            {
                //load user materials DB
                int ret = NativeMethods.UserSubstancesToSubstanceHandler(
                    userSubstanceContainer.UserMatersFileBlob, userSubstanceContainer.SizeOfUserMatersBlob,
                    userSubstanceContainer.UserFluidsFileBlob, userSubstanceContainer.SizeOfUserFluidsBlob,
                    userSubstanceContainer.UserKnzFileBlob, userSubstanceContainer.SizeOfUserKnzBlob);

                // The substance databases must reach the native library before CalculateStrecke. A
                // negative code returns the invalid default without calculating.
                if (ret < 0)
                {
                    s_Log.LogError("Substances could not be imported for the calculation of optimal transducer distance. Code " + ret);
                    return results;
                }

                // Becomes 1 or 0, since BitConverter stores a bool in one byte.
                byte byte4LambWave20 = BitConverter.GetBytes(lambWave20).First();
                // physicalChannel is a value parameter, so the caller's copy stays untouched. The
                // out argument replaces the default results with whatever the native call writes.
                CalcuateStreckeResults calcResult = (CalcuateStreckeResults)NativeMethods.CalculateStrecke(
                    ref physicalChannel,
                    used ? TransducerExpectedOrUsed.Used : TransducerExpectedOrUsed.Expected,
                    //SensPromBytes = Probenadapter, 
                    userSubstanceContainer.SizeOfSensPromBytes < 1 ? null : userSubstanceContainer.SensPromBytes,
                    byte4LambWave20,
                    normTemperature,
                    normPressure,
                    out results,
                    512 /*structure size*/);

                // On these codes the error is logged, but results is still returned as the native
                // call left it. Callers must rely on IsSensorAbstandValid to decide whether the
                // distances are usable.
                if (calcResult == CalcuateStreckeResults.BadStrucSize || calcResult == CalcuateStreckeResults.UnspecError)
                {
                    s_Log.LogError($"CalculateTransducerDistance returned with result {calcResult}");
                    return results;
                }
            }
            catch (DllNotFoundException ex)
            {
                // Only a missing DLL is caught; it is logged and the current results are returned.
                // Other exceptions propagate.
                s_Log.LogError(ex.ToString());
            }

            return results;
        }
    }
}
