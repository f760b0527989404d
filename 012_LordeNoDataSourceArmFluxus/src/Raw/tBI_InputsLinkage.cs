/*
 * Table of 18 tBI_InputLink entries of 16 bytes each behind a 32-bit bit set, ending in 28
 * reserved bytes, for 320 bytes in all.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_InputsLinkage
	{
		internal uint InfoOptBits;
		
		/// <summary>
		/// Field order fixes the layout: each link starts at byte 4 plus 16 times its position, so
		/// FluidTemp starts at byte 4, FluidDensityNorm at byte 276 and Reserved at byte 292.
		/// </summary>
		internal tBI_InputLink FluidTemp;
		
		internal tBI_InputLink FluidTempAux;
		
		internal tBI_InputLink FluidPress;
		
		internal tBI_InputLink FluidPressAux;
		
		internal tBI_InputLink FluidDensity;
		
		internal tBI_InputLink FluidKinVisc;
		
		internal tBI_InputLink FluidDynVisc;
		
		internal tBI_InputLink GasCompFactor;
		
		internal tBI_InputLink Reserved_Conductance;
		
		internal tBI_InputLink Reserved_pHValue;
		
		internal tBI_InputLink Reserved_SoundSpeed;
		
		internal tBI_InputLink Reserved_VolumeFlow;
		
		internal tBI_InputLink Common1;
		
		internal tBI_InputLink Common2;
		
		internal tBI_InputLink Common3;
		
		internal tBI_InputLink Common4;
		
		internal tBI_InputLink FluidSelector;
		
		internal tBI_InputLink FluidDensityNorm;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 28)]
		internal byte[] Reserved;
	}
}
