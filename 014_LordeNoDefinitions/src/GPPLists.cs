/*
 * Holds one fixed set of ten GPP values named InputGpps; readonly fixes only the field, so code
 * holding the list can still add, remove or reorder entries.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    public static class GPPLists
    {
        public static readonly IList<GPP> InputGpps = new List<GPP>()
        {
            GPP.FractionMol,
            GPP.FractionVolume,
            GPP.AnalyticsUndef, 
            GPP.GPP_58, 
            GPP.GPP_59, 
            GPP.GPP_60, 
            GPP.GPP_61, 
            GPP.GPP_62, 
            GPP.GPP_63, 
            GPP.GPP_87
        }; 
    }
}
