/*
 * Fixed, unpadded 91-byte layout for marshaling a native record: six 32-bit integers followed by
 * five inline byte arrays, each copied with exactly its SizeConst length.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_FirmwareInfo
	{
		internal uint InfoOptBits;
		
		internal uint RepositoryDate;
		
		internal uint CompilerVersion;
		
		internal uint CompilerBits_A;
		
		internal uint CompilerBits_B;
		
		internal uint CompilerBuildNumber;
		
		/// <summary>
		/// With Pack = 1 there is no padding, so BuildDate starts at byte 24 and fills 11 bytes,
		/// and BuildTime follows at byte 35.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 11)]
		internal byte[] BuildDate;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 8)]
		internal byte[] BuildTime;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 16)]
		internal byte[] RepositoryID;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 16)]
		internal byte[] RepositoryBranch;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 16)]
		internal byte[] RepositoryTag;
	}
}
