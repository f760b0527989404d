namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;

	/// <summary>
	/// Measuring point name and tag of a channel (16 UTF-16 characters each). 128 bytes, the size
	/// left by CALC_CHANNEL_SETUP_FILE_SIZE for this record in tBI_CalcChannelSetup.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_ChannelNameAndTagStrings {
		internal uint InfoOptBits;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)ArmFlxStringSize.ChannelNameAndTagStringsMeasPointName, ArraySubType = UnmanagedType.U2)]
		internal ushort[] MeasPointName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)ArmFlxStringSize.ChannelNameAndTagStringsMeasPointId, ArraySubType = UnmanagedType.U2)]
		internal ushort[] MeasPointID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(60))]
		internal byte[] Reserved;
	}
}
