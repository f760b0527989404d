using LordeNo.Contracts.DataSource;
using GardeVik.Tools.TraceLog;
using System;
using System.Runtime.InteropServices;

namespace LordeNo.DataProvider.ArmFluxus
{
    /// <summary>
    /// Helper class to fix up the refererence numbers in the SetupHeader and the references for the SubstanceGroups in the setup.
    /// </summary>
    public static class ArmFluxChecker
    {

        #region Private Bit masks and Shift operators

        /*
            typedef struct MachineVersionNumber
            {
              unsigned int Release: 16;
              unsigned int Sub: 8;
              unsigned int Main: 8;
            } MachineVersionNumberType;
        */

        private static readonly uint VersionMainMask = Convert.ToUInt32("11111111000000000000000000000000", 2);
        /// <summary>
        /// Each mask covers the field that the matching shift moves into place: 8 bits main, 8 bits
        /// sub, 16 bits release.
        /// </summary>
        private static readonly uint VersionSubMask = Convert.ToUInt32("00000000111111110000000000000000", 2);
        private static readonly uint VersionReleaseMask = Convert.ToUInt32("00000000000000001111111111111111", 2);

        // These shifts works on the MSB/LSB or binary point of view throughout the CPU ... be careful!
        private const int VersionMainShift = 24;
        private const int VersionSubShift = 16;
        private const int VersionReleaseShift = 0;

        #endregion

        #region Logging

        // Our own trace-source!
        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.ArmFluxChecker");

        #endregion


        #region NATIVE methods

        private static class NativeMethods
        {
            [DllImport("ArmFluxSubstanceCalc.dll", EntryPoint = "Setup_AdjustDescAndHashes", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
            public static extern int Setup_AdjustDescAndHashes(int currentFwVersion, byte[] setupBytes, int sizeOfSetup, ref int sizeOfBytes);

            [DllImport("ArmFluxSubstanceCalc.dll", EntryPoint = "Setup_RestaurateRefIDs", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
            public static extern int Setup_RestaurateRefIDs(byte[] setupBytes, int sizeOfSetup, ref int sizeOfBytes);
        }

        #endregion

        #region internal methods

        internal static byte[] FixRefIds(IFirmwareVersion firmwareVersion, byte[] setupBytes)
        {
            uint armFwVersion;
            // Packs the version as main in bits 24 to 31, sub in 16 to 23 and release in 0 to 15;
            // 2.1.5 becomes 0x02010005.
            MapVersionNumber(firmwareVersion.MainVersion, firmwareVersion.SubVersion, firmwareVersion.Release, out armFwVersion);

            // The fix-up process can only adjust the setup up to buffer size. The replacement of the references for the substance may exceed the existing space.
            // Creating a new array with twice the memory as currently is taken by the serialized setup would solve this problem. This is a best guess to prevent any
            // out of memory problems during the *read memory* and following *buils api task* operations.
            byte[] newbuffer = new byte[setupBytes.Length * 2];
            // The native call works on the buffer in place and may grow the setup, so only the
            // first half holds the input and the rest is spare room.
            Array.Copy(setupBytes, newbuffer, setupBytes.Length);

            // On input this is the capacity; after the call it holds the length of the rewritten
            // setup.
            int sizeOfSetupBuffer = newbuffer.Length;

            // Fix up the setup. This native method returns with a negative error code and will not work if either the substance groups contains references to descriptors or
            // if there are any "pending" references in the group that needs to be "adjusted". Nevertheless, it will early exist with an error code and we return simply the original setup.
            int res = NativeMethods.Setup_AdjustDescAndHashes((int)armFwVersion, newbuffer, newbuffer.Length, ref sizeOfSetupBuffer);
            if (res < 0)
            {
                s_Log.LogError($"Native call to Setup_AdjustDescAndHashes returned with {res}");
                // The untouched input is returned, so callers get the original setup back on any
                // native error.
                return setupBytes;
            }

            // Fix up was successful. We trim the result for the new length and copy the result.
            var result = new byte[sizeOfSetupBuffer];
            // Only the bytes the native code reported as used are kept, dropping the unused spare
            // room.
            Array.Copy(newbuffer, result, sizeOfSetupBuffer);

            return result;
        }

        internal static byte[] RestaurateRefIds(byte[] setupBytes)
        {
            // The default implementation works on the data inline. So we need to create new buffers as a best guess to prevent "out of memory exceptions". 
            // We create a new array and copy the serialized setup byte[] into it. Doubling the size seems to be the safest guess.
            byte[] newbuffer = new byte[setupBytes.Length * 2];
            Array.Copy(setupBytes, newbuffer, setupBytes.Length);

            // Inout - max size of the setup buffer
            int sizeOfSetupBuffer = newbuffer.Length;

            // Call native methods to restaurate the ref ids
            int res = NativeMethods.Setup_RestaurateRefIDs(newbuffer, newbuffer.Length, ref sizeOfSetupBuffer);

            // A negative result means the restore failed; the input array is then returned
            // unchanged.
            if (res < 0)
            {
                s_Log.LogError($"Native call to Setup_RestaurateRefIDs returned with {res}");
                return setupBytes;
            }

            // Result is the new buffer array containing the newly serialized setup. The size is the new (probably equal the source) setup buffer length.
            // We create the result array with the actual length and copy the contents into it.
            var result = new byte[sizeOfSetupBuffer];
            Array.Copy(newbuffer, result, sizeOfSetupBuffer);

            // Done!
            return result;
        }

        #endregion

        #region Private methods

        private static void MapVersionNumber(uint mainVersion, uint subVersion, uint release, out uint armVersion)
        {
            armVersion = 0;

            // Values wider than their field are not masked, so a sub above 255 or a release above
            // 65535 runs into the next field, and main versions above 255 lose their high bits.
            armVersion += mainVersion << VersionMainShift;
            armVersion += subVersion << VersionSubShift;
            armVersion += release << VersionReleaseShift;
        }

        #endregion
    }
}
