/*
 * Unpadded layout that mixes enums, a float threshold and 16-bit intervals; with Pack = 1, each
 * ushort sits at whatever byte offset the enum sizes before it leave, with no alignment.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_HPISetups
	{
		internal uint InfoOptBits;
		
		internal eHPIMSlopeOrDecisionSrc_t SlopeThresholdIs;
		
		internal float SlopeThreshold;
		
		internal ushort SlopeDamping;
		
		internal ushort SlopeGlitchInterval;
		
		internal ushort SlopeMinDurationStretchInterface;
		
		internal eHPIMFluidSelector_t FluidSelector;
		
		internal tEnumUsage AlwaysDetectFluid;
		
		internal tEnumUsage DetectFluidAfterNewBatch;
		
		internal tEnumUsage ForceExtOnlyIfBatchIsStable;
		
		internal ushort SlopePostStretchInterface;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int) 11)]
		internal byte[] Reserved;
	}
}
