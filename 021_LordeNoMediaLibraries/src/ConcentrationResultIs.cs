/*
 * Kinds are numbered from zero in order; the trailing Count is 8, the total number of kinds.
 */
namespace LordeNo.MediaLibraries
{
    internal enum ConcentrationResultIs
    {
  	    UserValue=0,
	    MolPercentage,
	    MassPercentage,
	    VolumePercentage,
	    Solution,
        SolutionMedium,
        Density,
        FreezingPoint,
	    Count,
    };
}
