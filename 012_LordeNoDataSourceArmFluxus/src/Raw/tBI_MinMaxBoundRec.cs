using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	/// <summary>
	/// Options, then Min and Max, then padding.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_MinMaxBoundRec
	{
		internal uint Options;
		
		internal float Min;
		
		internal float Max;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 8)]
		internal byte[] Reserved;
	}
}
