using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Definitions
{
    public static class ColConversions
    {
        private static readonly Source s_Log = new Source("Definitions.ColConversions");

        #region object comparisons

        /// <summary>
        /// Resolves the group in two steps: column to register code, then register code to group.
        /// Either step can log a warning, and an unknown column ends in Undef.
        /// </summary>
        public static GPP GetGPPIdFromLoggerCol(ELoggerCol colId)
        {
            string RID = GetRIDFromLoggerCol(colId);
            GPP gppId = GetGPPIdFromRID(RID);
            return gppId;
        }

        /// <summary>
        /// Columns in the measurement state, velocity error and density groups are kept out of
        /// diagnostics. This covers every column whose code maps to those groups, for example R1__
        /// to R4__, SDEB, LCIB, HDES and HDEA. Unknown columns resolve to Undef and so count as
        /// valid.
        /// </summary>
        public static bool ValidForDiagnostics(ELoggerCol loggerCol)
        {
            GPP group = GetGPPIdFromLoggerCol(loggerCol);
            switch (group)
            {
                case GPP.Bit:
                case GPP.Bits:
                case GPP.FluidIndex:
                    return false;
            }
            return true;
        }
        
        /// <summary>
        /// The register code of each logger column. The keys are unique, but the values must stay
        /// unique too, except for the shared "?RID" placeholder, because GetLoggerColFromRID gives
        /// up on any code that maps to more than one column. A column left out of this table makes
        /// GetRIDFromLoggerCol return an empty string.
        /// </summary>
        private static readonly Dictionary<ELoggerCol, string> m_RidDictionary = new Dictionary<ELoggerCol, string>()
        {
            {ELoggerCol.NoCol, "?RID"},
            {ELoggerCol.PMRMom, "?RID"},
            {ELoggerCol.PMRqpos, "?RID"},
            {ELoggerCol.PMRqneg, "?RID"},
            {ELoggerCol.SoundSpeed, "CFLU"},
            {ELoggerCol.SoundspeedDiff, "CDIF"},
            {ELoggerCol.FlowVelocity, "FSTR"},
            {ELoggerCol.VolumeFlow, "FVOL"},
            {ELoggerCol.NormVolumeFlow, "FNVO"},
            {ELoggerCol.MassFlow, "FMAS"},
            {ELoggerCol.ThermalFlow, "FHEA"},
            {ELoggerCol.Analytics, "FKNZ"},
            {ELoggerCol.VolumePos, "QVP_"},
            {ELoggerCol.VolumeNeg, "QVN_"},
            {ELoggerCol.NormVolumePos, "QNP_"},
            {ELoggerCol.NormVolumeNeg, "QNN_"},
            {ELoggerCol.MassPos, "QMP_"},
            {ELoggerCol.MassNeg, "QMN_"},
            {ELoggerCol.HeatPos, "QHP_"},
            {ELoggerCol.HeatNeg, "QHN_"},
            {ELoggerCol.TemperatureFluid, "PTF_"},
            {ELoggerCol.TemperatureAux, "PTX_"},
            {ELoggerCol.TemperatureDiff, "PTD_"},
            {ELoggerCol.PressureFluid, "PPF_"},
            {ELoggerCol.PressureAux, "PPX_"},
            {ELoggerCol.Density, "PROH"},
            {ELoggerCol.KinematicViscosity, "PVK_"},
            {ELoggerCol.DynamicViscosity, "PVD_"},
            {ELoggerCol.Damping, "PDMP"},
            {ELoggerCol.GasCompFactor, "PGCF"},
            {ELoggerCol.CommonInput1, "MCI1"},
            {ELoggerCol.CommonInput2, "MCI2"},
            {ELoggerCol.CommonInput3, "MCI3"},
            {ELoggerCol.CommonInput4, "MCI4"},
            {ELoggerCol.Gain, "SGAI"},
            {ELoggerCol.Amplitude, "SAMP"},
            {ELoggerCol.Quality, "SQUA"},
            {ELoggerCol.SCNR, "SSC_"},
            {ELoggerCol.SNR, "SSN_"},
            {ELoggerCol.VariAmp, "SVA_"},
            {ELoggerCol.VariTime, "SVT_"},
            {ELoggerCol.DetectionRate, "SDDR"},
            {ELoggerCol.DiagErrorBits, "SDEB"},
            {ELoggerCol.KeilTempV, "DTKV"},
            {ELoggerCol.KeilTempR, "DTKR"},
            {ELoggerCol.ChannelInfoBits, "LCIB"},
            {ELoggerCol.isR1, "R1__"},
            {ELoggerCol.isR2, "R2__"},
            {ELoggerCol.isR3, "R3__"},
            {ELoggerCol.isR4, "R4__"},
            {ELoggerCol.WallThickness, "MWTH"},
            {ELoggerCol.MaterialSoundSpeed, "MMSS"},
            {ELoggerCol.Milliseconds, "GLMS"},
            {ELoggerCol.TimeMeasured, "VPTA"},
            {ELoggerCol.TimeFluid, "VPTF"},
            {ELoggerCol.TimeDifference, "VPTD"},
            {ELoggerCol.TransTempAvg, "STTA"},
            {ELoggerCol.isTransTempVialoted, "STTV"},
            {ELoggerCol.isNoiseTrek, "NoiseTrek"},
            {ELoggerCol.isGainToFail, "GainToFail"},
            {ELoggerCol.isVPfadOverflow, "VPathOverflow"},
            {ELoggerCol.isLowCutted, "LowCutted"},
            {ELoggerCol.isPicDetected, "PicDetected"},
            {ELoggerCol.isFastFood, "FastFood"},
            {ELoggerCol.PDRVelocity, "PDRVC"},
            {ELoggerCol.PDRSoundspeed, "PDRSS"},
            {ELoggerCol.PMAmplitude, "PDMAM"},
            {ELoggerCol.PDAAmplitude, "PDAAM"},
            {ELoggerCol.PMGain, "PDMGA"},
            {ELoggerCol.PDAGain, "PDAGA"},
            {ELoggerCol.PMSNR, "PDMSN"},
            {ELoggerCol.PDASNR, "PDASN"},
            {ELoggerCol.PMSCNR, "PDMSC"},
            {ELoggerCol.PDASCNR, "PDASC"},
            {ELoggerCol.PMVelocity, "PDMVC"},
            {ELoggerCol.PDAVelocity, "PDAVC"},
            {ELoggerCol.PMSoundspeed, "PDMSS"},
            {ELoggerCol.PDASoundspeed, "PDASS"},
            {ELoggerCol.PMVariTime, "PDMVT"},
            {ELoggerCol.PDAVariTime, "PDAVT"},
            {ELoggerCol.PMVariAmp, "PDMVA"},
            {ELoggerCol.PDAVariAmp, "PDAVA"},
            {ELoggerCol.HpiSoundSpeedBC, "HCBC"},
            {ELoggerCol.HpiDensityBCSS, "HDBS" },
            {ELoggerCol.HpiSpecificGravitySS, "HSGS"},
            {ELoggerCol.HpiAPINumberSS, "HAPS"},
            {ELoggerCol.HpiSpecificGravity, "HSG_"},
            {ELoggerCol.HpiAPINumber, "HAPI"},
            {ELoggerCol.HpiVolumeComp, "HVCF"},
            {ELoggerCol.HpiSlopeBatchDetector, "HSBD"},
            {ELoggerCol.HpiSlopeAPI, "HSAP"},
            {ELoggerCol.HpiDetectedFluid, "HDES"},
            {ELoggerCol.HpiActualFluid, "HDEA"},
            {ELoggerCol.HpiPressureComp, "HCPL"},
            {ELoggerCol.HpiInterfaceStarts, "HIFS"},
            {ELoggerCol.HpiInterfaceRun, "HIFR"},
            {ELoggerCol.HpiInterfaceEnds, "HIFE"},
            {ELoggerCol.HpiBatchState, "HBST"}
        };

        /// <summary>
        /// Returns false for columns that must not be damped: the None column, the positive and
        /// negative counters, the velocity error base, and the columns holding state or flag codes.
        /// Any column not listed here, including one absent from m_RidDictionary, is treated as
        /// dampable.
        /// </summary>
        public static bool CanBeDamped(ELoggerCol colId)
        {
            switch (colId)
            {
                case ELoggerCol.NoCol:
                case ELoggerCol.VolumePos:
                case ELoggerCol.VolumeNeg:
                case ELoggerCol.DiagErrorBits:
                    return false;

                case ELoggerCol.ChannelInfoBits:
                case ELoggerCol.isR1:
                case ELoggerCol.isR2:
                case ELoggerCol.isR3:
                case ELoggerCol.isR4:
                case ELoggerCol.HpiActualFluid:
                case ELoggerCol.HpiDetectedFluid:
                case ELoggerCol.isNoiseTrek:
                case ELoggerCol.isGainToFail:
                case ELoggerCol.isVPfadOverflow:
                case ELoggerCol.isLowCutted:
                case ELoggerCol.isPicDetected:
                case ELoggerCol.isFastFood:
                case ELoggerCol.NormVolumePos:
                case ELoggerCol.NormVolumeNeg:
                case ELoggerCol.MassPos:
                case ELoggerCol.MassNeg:
                case ELoggerCol.HeatPos:
                case ELoggerCol.HeatNeg:
                    return false;
            }
            return true;
        }

        public static string GetRIDFromLoggerCol(ELoggerCol colId)
        {
            // The lookup works only for columns listed in m_RidDictionary. Any other column logs a
            // warning and yields an empty string, which GetGPPIdFromRID then does not recognise,
            // so it logs a second warning and returns Undef.
            if (m_RidDictionary.ContainsKey(colId)) return m_RidDictionary[colId];
            s_Log.LogWarning("GetRIDFromLoggerCol - Unknown ColId " + colId);
            return "";
        }

        /// <summary>
        /// Only the four module common input columns count as common inputs. Their codes MCI1 to
        /// MCI4 all resolve to the Undef group.
        /// </summary>
        public static bool IsCommonInput(ELoggerCol col)
        {
            return col == ELoggerCol.CommonInput1
                || col == ELoggerCol.CommonInput2
                || col == ELoggerCol.CommonInput3
                || col == ELoggerCol.CommonInput4;
        }

        public static ELoggerCol GetLoggerColFromRID(string rid)
        {
            // The reverse lookup works only for a code held by exactly one column. "?RID" is
            // shared by four columns, so it, and any code used twice or not at all, logs a warning
            // and yields NoCol.
            if (m_RidDictionary.Count(kvp => kvp.Value == rid) == 1) return m_RidDictionary.Single(kvp => kvp.Value == rid).Key;
            s_Log.LogWarning("GetLoggerColFromRID - Unknown RID " + rid);
            return ELoggerCol.NoCol;
        }
                        
        /// <summary>
        /// Difference codes are matched by exact, case-sensitive string. PPD_ is accepted here even
        /// though no logger column maps to it in m_RidDictionary.
        /// </summary>
        public static bool IsDifferenceRid(string rid)
        {
            switch (rid)
            {
                case "CDIF":
                case "PPD_":
                case "PTD_":
                    return true;
            }
            return false;
        }

        #endregion

        #region object conversions

        /// <summary>
        /// Many register codes share one group, for example QVP_, QVN_ and QVD_ all map to
        /// VolumeTotal. This switch also accepts codes that no logger column uses, so it can be
        /// called with codes from other sources.
        /// </summary>
        public static GPP GetGPPIdFromRID(string RID)
        {
            switch (RID)
            {
                case "CFLU":
                    return GPP.SoundSpeed;
                case "CDIF":
                    return GPP.SoundSpeed;
                case "FSTR":
                    return GPP.FlowVelocity;
                case "FVOL":
                    return GPP.VolumeFlow;
                case "FNVO":
                    return GPP.VolumeFlow;
                case "FMAS":
                    return GPP.MassFlow;
                case "FHEA":
                    return GPP.HeatFlow;
                case "FKNZ":
                    return GPP.AnalyticsUndef;
                case "QVP_":
                    return GPP.VolumeTotal;
                case "QVN_":
                    return GPP.VolumeTotal;
                case "QVD_":
                    return GPP.VolumeTotal;
                case "QNP_":
                    return GPP.VolumeTotal;
                case "QNN_":
                    return GPP.VolumeTotal;
                case "QND_":
                    return GPP.VolumeTotal;
                case "QMP_":
                    return GPP.MassTotal;
                case "QMN_":
                    return GPP.MassTotal;
                case "QMD_":
                    return GPP.MassTotal;
                case "QHP_":
                    return GPP.HeatTotal;
                case "QHN_":
                    return GPP.HeatTotal;
                case "QHD_":
                    return GPP.HeatTotal;
                case "IVA_":
                    return GPP.VolumeTotal;
                case "IVP_":
                    return GPP.VolumeTotal;
                case "IVN_":
                    return GPP.VolumeTotal;
                case "INA_":
                    return GPP.VolumeTotal;
                case "INP_":
                    return GPP.VolumeTotal;
                case "INN_":
                    return GPP.VolumeTotal;
                case "IMA_":
                    return GPP.MassTotal;
                case "IMP_":
                    return GPP.MassTotal;
                case "IMN_":
                    return GPP.MassTotal;
                case "IHA_":
                    return GPP.HeatTotal;
                case "IHP_":
                    return GPP.HeatTotal;
                case "IHN_":
                    return GPP.HeatTotal;
                case "PTF_":
                    return GPP.Temperature;
                case "PTX_":
                    return GPP.Temperature;
                case "PTS_":
                    return GPP.Temperature;
                case "PTR_":
                    return GPP.Temperature;
                case "PTD_":
                    return GPP.Temperature;
                case "PPF_":
                    return GPP.Pressure;
                case "PPX_":
                    return GPP.Pressure;
                case "PPS_":
                    return GPP.Pressure;
                case "PPR_":
                    return GPP.Pressure;
                case "PPD_":
                    return GPP.Pressure;
                case "PROH":
                    return GPP.Density;
                case "PVK_":
                    return GPP.ViscosityKIN;
                case "PVD_":
                    return GPP.ViscosityDYN;
                case "PDMP":
                    return GPP.Damping;
                case "PGCF":
                    return GPP.GasCompFactor;
                case "R1__":
                    return GPP.Bit;
                case "R2__":
                    return GPP.Bit;
                case "R3__":
                    return GPP.Bit;
                case "R4__":
                    return GPP.Bit;
                // GLMS, the MCI codes and HSBD have no measurement group on purpose, so they
                // resolve to Undef without a warning.
                case "GLMS":
                    return GPP.Undef;
                case "SGAI":
                    return GPP.Gain;
                case "SAMP":
                    return GPP.Amplitude;
                case "SQUA":
                    return GPP.Quality;
                case "SSC_":
                    return GPP.NoiseRate;
                case "SSN_":
                    return GPP.NoiseRate;
                case "SVA_":
                    return GPP.Variation;
                case "SVT_":
                    return GPP.Variation;
                case "SDDR":
                    return GPP.DetectionRate;
                case "SPIG":
                    return GPP.Bit;
                case "SDEB":
                    return GPP.Bits;
                case "SDEG":
                    return GPP.Bits;
                case "SDEF":
                    return GPP.Bits;
                case "SDEM":
                    return GPP.Bits;
                case "SDCC":
                    return GPP.CorellKoeff;
                case "DTKA":
                    return GPP.Temperature;
                case "DTKV":
                    return GPP.Temperature;
                case "DTKR":
                    return GPP.Temperature;
                case "MCI1":
                    return GPP.Undef;
                case "MCI2":
                    return GPP.Undef;
                case "MCI3":
                    return GPP.Undef;
                case "MCI4":
                    return GPP.Undef;
                case "MWTH":
                    return GPP.Length;
                case "MMSS":
                    return GPP.SoundSpeed;
                case "LCIB":
                    return GPP.Bits;
                case "VPTA":
                    return GPP.Time;
                case "VPTF":
                    return GPP.Time;
                case "VPTD":
                    return GPP.Time;
                case "STTA":
                    return GPP.Temperature;
                case "STTV":
                    return GPP.Bit;
                case "YVCH":
                    return GPP.Percent;
                case "YCFL":
                    return GPP.SoundSpeed;
                case "YFST":
                    return GPP.FlowVelocity;
                case "YGAI":
                    return GPP.Gain;
                case "YAMP":
                    return GPP.Amplitude;
                case "YQUA":
                    return GPP.Quality;
                case "YSNR":
                    return GPP.NoiseRate;
                case "YSCN":
                    return GPP.NoiseRate;
                case "YVA_":
                    return GPP.Variation;
                case "YVT_":
                    return GPP.Variation;
                case "HCBC":
                    return GPP.SoundSpeed;
                case "HDBS":
                    return GPP.Density;
                case "HSG_":
                    return GPP.SpecificGravity;
                case "HAPI":
                    return GPP.API;
                case "HDBC":
                    return GPP.Density;
                case "HVCF":
                    return GPP.VCF;
                case "HSCF":
                    return GPP.SlopePerTime;
                case "HSAP":
                    return GPP.SlopePerTime;
                case "HDES":
                    return GPP.FluidIndex;
                case "HDEA":
                    return GPP.FluidIndex;
                case "HVCP":
                    return GPP.VCP;
                case "HSGS":
                    return GPP.SpecificGravity;
                case "HAPS":
                    return GPP.API;
                case "HSBD":
                    return GPP.Undef;
                case "HCPL":
                    return GPP.CPL;
                case "HIFS":
                    return GPP.Bit;
                case "HIFR":
                    return GPP.Bit;
                case "HIFE":
                    return GPP.Bit;
                case "HBST":
                    return GPP.Bit;
                case "NoiseTrek":
                    return GPP.Bit;
                case "GainToFail":
                    return GPP.Bit;
                case "VPathOverflow":
                    return GPP.Bit;
                case "LowCutted":
                    return GPP.Bit;
                case "PicDetected":
                    return GPP.Bit;
                case "FastFood":
                    return GPP.Bit;
                case "PDRVC":
                    return GPP.Percent;
                case "PDRSS":
                    return GPP.Percent;
                case "PDMAM":
                    return GPP.Amplitude;
                case "PDAAM":
                    return GPP.Amplitude;
                case "PDMGA":
                    return GPP.Gain;
                case "PDAGA":
                    return GPP.Gain;
                case "PDMSN":
                    return GPP.NoiseRate;
                case "PDASN":
                    return GPP.NoiseRate;
                case "PDMSC":
                    return GPP.NoiseRate;
                case "PDASC":
                    return GPP.NoiseRate;
                case "PDMVC":
                    return GPP.FlowVelocity;
                case "PDAVC":
                    return GPP.FlowVelocity;
                case "PDMSS":
                    return GPP.SoundSpeed;
                case "PDASS":
                    return GPP.SoundSpeed;
                case "PDMVT":
                    return GPP.Percent;
                case "PDAVT":
                    return GPP.Percent;
                case "PDMVA":
                    return GPP.Percent;
                case "PDAVA":
                    return GPP.Percent;
                // "Unknown" maps to Undef without a warning. Every other unlisted code,
                // including an empty string or "?RID", takes the default branch and logs a
                // warning.
                case "Unknown":
                    return GPP.Undef;
                default:
                    s_Log.LogWarning("GetGPPIdFromRID - Unknown RID " + RID);
                    return GPP.Undef;
            }
        }

        /// <summary>
        /// Only nine primary results have a logger column. Any other id logs a warning and yields
        /// NoCol.
        /// </summary>
        public static ELoggerCol GetLoggerColFromPrimaryMeasureResult(EPrimaryResultId id)
        {
            switch (id)
            {
                case EPrimaryResultId.FlowVelocity : return ELoggerCol.FlowVelocity;
                case EPrimaryResultId.VolumeFlow: return ELoggerCol.VolumeFlow;
                case EPrimaryResultId.NormVolumeFlow: return ELoggerCol.NormVolumeFlow;
                case EPrimaryResultId.MassFlow: return ELoggerCol.MassFlow;
                case EPrimaryResultId.ThermalFlow: return ELoggerCol.ThermalFlow;
                case EPrimaryResultId.SoundSpeed: return ELoggerCol.SoundSpeed;
                case EPrimaryResultId.Analytics: return ELoggerCol.Analytics;
                case EPrimaryResultId.WallThickness: return ELoggerCol.WallThickness;
                case EPrimaryResultId.MaterialSoundSpeed: return ELoggerCol.MaterialSoundSpeed;
                default:
                    s_Log.LogWarning("GetLoggerColFromPrimaryMeasResult - Unknown primary measure result " + id);
                    return ELoggerCol.NoCol;
            }
        }

        /// <summary>
        /// An unmapped id becomes NoCol, whose code is "?RID". An unmapped id therefore
        /// yields "?RID", not an empty string, and logs only the first warning.
        /// </summary>
        public static string GetRIDFromPrimaryMeasureResult(EPrimaryResultId id)
        {
            ELoggerCol col = GetLoggerColFromPrimaryMeasureResult(id);
            return GetRIDFromLoggerCol(col);
        }

        /// <summary>
        /// Chunk ids are matched case-sensitively. Unknown ids fall through to NoCol
        /// without a warning, the same result as the explicitly listed ids that have no logger
        /// column.
        /// </summary>
        public static ELoggerCol GetLoggerColFromModbusChunkId(string identifier)
        {
            switch (identifier)
            {
                case "TFV": return ELoggerCol.TemperatureFluid;    // Temperatur Final Value
                case "TIV": return ELoggerCol.TemperatureAux;  // Temperatur Intelligent Value
                case "PFV": return ELoggerCol.PressureFluid;  // Pressure Final Value
                case "PIV": return ELoggerCol.PressureAux; // Pressure Intelligent Value
                case "SAV": return ELoggerCol.Amplitude;         // Signal Amplitude Value
                case "CFV": return ELoggerCol.SoundSpeed;       // Corrected Flow Value
                case "FMV": return ELoggerCol.FlowVelocity;         // Flow Minute Value
                case "VMV": return ELoggerCol.VolumeFlow;          // Volume Monitor Value
                case "VQP": return ELoggerCol.VolumePos;      // Volume Quantity Positive value
                case "VQN": return ELoggerCol.VolumeNeg;     // Volume Quantity Negative value
                case "NMV": return ELoggerCol.NormVolumeFlow;       // Impulse Monitor Value
                case "NQP": return ELoggerCol.NormVolumePos;      // Impulse Quantity Positive value
                case "NQN": return ELoggerCol.NormVolumeNeg;     // Impulse Quantity Negative value
                case "MMV": return ELoggerCol.MassFlow;         // Mass Monitor Value
                case "MQP": return ELoggerCol.MassPos;     // Mass Quantity Positive value
                case "MQN": return ELoggerCol.MassNeg;    // Mass Quantity Negative value
                case "HMV": return ELoggerCol.ThermalFlow;         // Heat Monitor Value
                case "HQP": return ELoggerCol.HeatPos;     // Heat Quantity Positive value
                case "HQN": return ELoggerCol.HeatNeg;    // Heat Quantity Negative value
                case "KMV": return ELoggerCol.Analytics;  // K-Factor Monitor Value
                case "GCF": return ELoggerCol.GasCompFactor; // Gas Correction Factor
                case "ROV": return ELoggerCol.Density;      // Resistance-Temperature Value
                case "DSN": return ELoggerCol.SNR;    // Diagnostics info for Signal To Noise Ratio for measuring sector (actual position)
                case "DSC": return ELoggerCol.SCNR;     // Diagnostics info for Signal To Noise Ratio between current and last measuring sector (moved)
                case "DVA": return ELoggerCol.VariAmp;         // Diagnostics info for measured / calculated Velocity
                case "DVT": return ELoggerCol.VariTime; // Diagnostics info theoretical / expected Velocity
                case "DDR": return ELoggerCol.DetectionRate;       // Diagnostics info Drift
                case "DEB": return ELoggerCol.DiagErrorBits;        // Diagnostics info Error-Calculation-Base message
                case "PC1": return ELoggerCol.KinematicViscosity;        // Pressure Common Input 1
                // These chunks are known but carry no logger column. They are listed so that it is
                // clear they are deliberately unmapped.
                case "PRA": // Reference Pressure kPa
                case "PRE": // Reference Pressure mA
                case "GRA": // Reference Gas-Density kg/m3
                case "PBA": // Pressure-Base value bar
                case "PBE": // Pressure-Base value mA
                case "DCD1": // Diagnostics Commmon Diagnosis State Chn1 (A)
                case "DCD2": // Diagnostics Commmon Diagnosis State Chn2 (B)
                case "DCDE": // Diagnostics External Devices Common Diagnosis State
                    return ELoggerCol.NoCol;    // no logger info
            }

            return ELoggerCol.NoCol;
        }

        #endregion
    }
}
