/*
 * Builds, once when the type loads, the fixed table of path difference definitions that callers
 * read through AvailablePathDifferences. Each entry ties a difference type to a measured logger
 * column and a second, paired logger column for that quantity. The table is wrapped read-only, so
 * every caller shares one instance and none can change it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    public static class PathDifferences
    {
        /// <summary>
        /// Returns the same shared instance on every call; Add, Remove or an indexer write through
        /// it throws NotSupportedException because of the ReadOnlyCollection wrapper.
        /// </summary>
        public static IList<SPathDifferenceDefinition> AvailablePathDifferences
        {
            get { return m_PathDiffs; }
        }

        #region Constant Lists ("PRIVATE" Fields)

        /// <summary>
        /// Eighteen entries in eight groups: FlowVelocity and SoundSpeed get Relative, Mean and
        /// Absolute, while Amplitude, Gain, SNR, SCNR, VariTime and VariAmp get only Mean and
        /// Absolute, so 2 × 3 + 6 × 2 = 18. Adding a quantity means adding its rows here, each with
        /// its own paired ELoggerCol value.
        /// </summary>
        private static readonly IList<SPathDifferenceDefinition> m_PathDiffs = new ReadOnlyCollection<SPathDifferenceDefinition>(new []
            {
                new SPathDifferenceDefinition(EPathDifferenceType.Relative, ELoggerCol.FlowVelocity, ELoggerCol.PDRVelocity),  
                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.FlowVelocity, ELoggerCol.PMVelocity), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.FlowVelocity, ELoggerCol.PDAVelocity), 

                new SPathDifferenceDefinition(EPathDifferenceType.Relative, ELoggerCol.SoundSpeed, ELoggerCol.PDRSoundspeed), 
                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.SoundSpeed, ELoggerCol.PMSoundspeed), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.SoundSpeed, ELoggerCol.PDASoundspeed), 
                
                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.Amplitude, ELoggerCol.PMAmplitude), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.Amplitude, ELoggerCol.PDAAmplitude), 

                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.Gain, ELoggerCol.PMGain),
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.Gain, ELoggerCol.PDAGain), 

                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.SNR, ELoggerCol.PMSNR), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.SNR, ELoggerCol.PDASNR), 

                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.SCNR, ELoggerCol.PMSCNR), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.SCNR, ELoggerCol.PDASCNR), 
                
                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.VariTime, ELoggerCol.PMVariTime), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.VariTime, ELoggerCol.PDAVariTime), 

                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.VariAmp, ELoggerCol.PMVariAmp),
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.VariAmp, ELoggerCol.PDAVariAmp) 
            });

        #endregion
    }
}
