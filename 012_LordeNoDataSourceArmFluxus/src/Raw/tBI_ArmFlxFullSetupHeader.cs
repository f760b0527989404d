/*
 * Packed 332-byte setup header: a 4-byte uint followed by 21 fixed-length byte arrays, sixteen of
 * 16 bytes, four of 8 and one of 40. When this struct is written with Marshal.StructureToPtr, each
 * array must have exactly its SizeConst length, or the call fails.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_ArmFlxFullSetupHeader
    {
        internal uint ulInfoOptBits;

        /// <summary>
        /// Every str field is a raw byte array, so CharSet.Ansi plays no part in marshalling them;
        /// any text has to be decoded by the reader, and bytes after the text are not trimmed.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strCreatorID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strCreatorsVersion;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strCreationMoment;

        /// <summary>
        /// Only strCreatorsOS, strHostModifiedWithOS, strReceivedVia and strSentVia are 8 bytes;
        /// the others are 16, except strComment.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal byte[] strCreatorsOS;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strCreatorsName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strReceivedFromID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strReceivedVersion;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strReceivedMoment;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strReceivedDeviceTime;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strHostModifierID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strHostModifierVersion;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strHostModifiedMoment;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal byte[] strHostModifiedWithOS;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strHostModifiersName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strFlxLastModifierID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strFlxLastModification;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] strFlxLastModifiedVersion;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal byte[] strReceivedVia;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal byte[] strSentVia;

        /// <summary>
        /// The 40-byte strComment is the longest array and starts at offset 276 of this header (4 +
        /// 15×16 + 4×8).
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        internal byte[] strComment;

        /// <summary>
        /// These final 16 bytes run from 316 to 332, closing the header.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] uReserved;
    }
}
