/*
 * Holds two fixed, ordered lists of logger columns, one for device logging values and one for path
 * difference logging values, and exposes each through a read-only property. Each list is built
 * once in a static field initializer as a ReadOnlyCollection wrapped around an array. Every caller
 * therefore gets the same shared instance, and any Add, Remove, Clear or indexer write made
 * through the IList interface throws NotSupportedException. The order of the entries matters,
 * because callers can work with list positions rather than enum values. SoundspeedDiff appears in
 * both lists, so code that merges them must expect it twice.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    /// <summary>
    /// No member replaces or edits either list after the static initializers have run, so every
    /// read sees the same contents in the same order.
    /// </summary>
    public static class LoggerCols
    {
        #region PUBLIC

        /// <summary>
        /// Gets a list of all logger columns that represent device logging values.
        /// </summary>
        public static IList<ELoggerCol> DeviceLoggerColumns
        {
            // Returns the stored wrapper itself, not a copy. IndexOf on the result therefore gives
            // the position that the ordering below defines: PMRMom is at index 0 and
            // TimeDifference is at index 77, one less than its trailing number.
            get
            {
                // A caller that needs a list it can change must copy this one first, for example
                // with new List<ELoggerCol>(LoggerCols.DeviceLoggerColumns), because writes
                // through this reference throw.
                return m_DeviceLoggerColumns;
            }
        }

        /// <summary>
        /// Gets a list of all logger columns that represent path difference logging values.
        /// </summary>
        public static IList<ELoggerCol> PathDifferenceLoggerColumns
        {
            // Follows the same sharing rule as the device list: a single read-only instance is
            // returned unchanged on every call.
            get
            {
                // The result is separate from the device list, but the two overlap. For example,
                // Contains(ELoggerCol.SoundspeedDiff) is true on both, so a column's presence here
                // alone does not tell it apart from a device column.
                return m_PathDifferenceLoggerColumns;
            }
        }
        #endregion

        #region PRIVATE

        // definition of all the logger columns that can be transferred from each added device
        // and in the order defined by the services team - so you can work with the index of the list
        // in your ICD (Software/Hardware protocol)
        // NOTE: If you do anything in this list make sure to check the following code:
        // * all the enumerations and methods in DataSource.Definitions.cs
        // * basically every Resx file in this project for the 'LoggerCol' keyword (including the full stop)
        private static readonly IList<ELoggerCol> m_DeviceLoggerColumns = new ReadOnlyCollection<ELoggerCol>(new[]
        {
            ELoggerCol.PMRMom,       // 1
            ELoggerCol.PMRqpos,           // 2
            ELoggerCol.PMRqneg,           // 3
            ELoggerCol.SoundSpeed,               // 4
            ELoggerCol.SoundspeedDiff,                          // 5
            ELoggerCol.FlowVelocity,                         // 6
            ELoggerCol.VolumeFlow,               // 7
            ELoggerCol.NormVolumeFlow,             // 8
            ELoggerCol.MassFlow,             // 9
            ELoggerCol.ThermalFlow,              // 10
            ELoggerCol.Analytics,               // 11
            ELoggerCol.VolumePos,                // 12
            ELoggerCol.VolumeNeg,          // 13
            ELoggerCol.NormVolumePos,        // 14
            ELoggerCol.NormVolumeNeg,        // 15
            ELoggerCol.MassPos,             // 16
            ELoggerCol.MassNeg,           // 17
            ELoggerCol.HeatPos,           // 18
            ELoggerCol.HeatNeg,              // 19
            ELoggerCol.TemperatureFluid,               // 20
            ELoggerCol.TemperatureAux,             // 21
            ELoggerCol.TemperatureDiff,  // 22
            ELoggerCol.PressureFluid,    // 23
            ELoggerCol.PressureAux,   // 24
            ELoggerCol.Density,   // 25
            ELoggerCol.KinematicViscosity,                       // 26    
            ELoggerCol.Damping,                    // 27
            ELoggerCol.GasCompFactor,           // 28
            ELoggerCol.CommonInput1,         // 29
            ELoggerCol.CommonInput2,         // 30
            ELoggerCol.CommonInput3,                   // 31
            ELoggerCol.CommonInput4,                       // 32
            ELoggerCol.Gain,               // 33
            ELoggerCol.Amplitude,                       // 34
            ELoggerCol.Quality,                         // 35
            ELoggerCol.SNR,             // 36
            ELoggerCol.SCNR,                        // 37
            ELoggerCol.VariAmp,                      // 38
            ELoggerCol.VariTime,                        // 39
            ELoggerCol.DetectionRate,                         // 40
            ELoggerCol.DiagErrorBits,             // 41
            ELoggerCol.KeilTempV,                   // 42
            ELoggerCol.KeilTempR,                  // 43
            ELoggerCol.ChannelInfoBits,                 // 44
            ELoggerCol.TransTempAvg,                       // 45
            ELoggerCol.HpiSoundSpeedBC,                   // 46
            ELoggerCol.HpiDensityBCSS,                  // 47
            ELoggerCol.HpiSpecificGravitySS,                 // 48
            ELoggerCol.HpiAPINumberSS,                    // 49
            ELoggerCol.HpiSpecificGravity,              // 50
            ELoggerCol.HpiAPINumber,                    // 51
            ELoggerCol.HpiVolumeComp,          // 52
            ELoggerCol.HpiSlopeBatchDetector,             // 53
            ELoggerCol.HpiSlopeAPI,              // 54
            ELoggerCol.HpiActualFluid,                   // 55
            ELoggerCol.HpiPressureComp,                 // 56
            ELoggerCol.HpiInterfaceStarts,                 // 57
            ELoggerCol.HpiInterfaceRun,             // 58
            ELoggerCol.HpiInterfaceEnds, // 59
            ELoggerCol.HpiBatchState,  // 60
            ELoggerCol.HpiDetectedFluid,                // 61
            ELoggerCol.isR1,           // 62
            ELoggerCol.isR2,                            // 63
            ELoggerCol.isR3,                          // 64
            ELoggerCol.isR4,                          // 65
            ELoggerCol.isNoiseTrek,                          // 66
            ELoggerCol.isGainToFail,                       // 67
            ELoggerCol.isVPfadOverflow,                           // 68
            ELoggerCol.isLowCutted,                           // 69
            ELoggerCol.isPicDetected,                        // 70
            ELoggerCol.isFastFood,                        // 71
            ELoggerCol.isTransTempVialoted,       // 72
            ELoggerCol.WallThickness,         // 73
            ELoggerCol.MaterialSoundSpeed,                   // 74
            ELoggerCol.Milliseconds,                  // 75
            ELoggerCol.TimeMeasured,                        // 76
            ELoggerCol.TimeFluid,                // 77
            ELoggerCol.TimeDifference,      // 78
        });

        /// <summary>
        /// Holds nineteen path difference logger columns, whose positions run from 0 to 18. The
        /// trailing numbers are not those positions: PDRVelocity, marked 38, sits at index 0, and
        /// SoundspeedDiff, marked 67, sits at index 18. Code that indexes this list must use the
        /// actual positions, and inserting an entry shifts every entry after it.
        /// </summary>
        private static readonly IList<ELoggerCol> m_PathDifferenceLoggerColumns = new ReadOnlyCollection<ELoggerCol>(new[]
        {
            ELoggerCol.PDRVelocity,                          // 38
            ELoggerCol.PDRSoundspeed,                            // 39
            ELoggerCol.PDAAmplitude,                            // 40
            ELoggerCol.PDAGain,                            // 41
            ELoggerCol.PDASNR,                            // 42
            ELoggerCol.PDASCNR,                            // 43
            ELoggerCol.PMVelocity,                            // 44
            ELoggerCol.PDAVelocity,                            // 45
            ELoggerCol.PMSoundspeed,                           // 46
            ELoggerCol.PDASoundspeed,                           // 47
            ELoggerCol.PDAVariTime,                         // 48
            ELoggerCol.PDAVariAmp,                         // 49
            ELoggerCol.PMAmplitude,                         // 50
            ELoggerCol.PMGain,                         // 51
            ELoggerCol.PMSNR,               // 52
            ELoggerCol.PMSCNR,                         // 53
            ELoggerCol.PMVariTime,          // 54
            ELoggerCol.PMVariAmp,     // 55
            ELoggerCol.SoundspeedDiff,            // 67
        });

        #endregion
    }
}
