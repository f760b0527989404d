namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;

	/// <summary>
	/// Disturbance source section of a physical channel; the program neither shows nor changes it
	/// (PhysicalChannelBlob passes it through). 96 bytes, the size left by
	/// PHYS_CHANNEL_SETUP_FILE_SIZE for this record in tBI_PhysChannelSetup.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DisturbSource {
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(96))]
		internal byte[] Data;
	}
}
