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
        /// Either step can log a warning, and an unknown column ends in MD_eNone.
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
        /// to R4__, SDEB, LCIB, HDES and HDEA. Unknown columns resolve to MD_eNone and so count as
        /// valid.
        /// </summary>
        public static bool ValidForDiagnostics(ELoggerCol loggerCol)
        {
            GPP group = GetGPPIdFromLoggerCol(loggerCol);
            switch (group)
            {
                case GPP.MD_eMeasState:
                case GPP.MD_eVelocityError:
                case GPP.MD_eHCbDensity:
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
            {ELoggerCol.eLoggerColNone, "?RID"},
            {ELoggerCol.eLoggerColSecVErr_DSN, "?RID"},
            {ELoggerCol.eLoggerColSecFlowCnt, "?RID"},
            {ELoggerCol.eLoggerColSecFlowCnt1Bits, "?RID"},
            {ELoggerCol.eLoggerColCorrFlow, "CFLU"},
            {ELoggerCol.eLoggerColDIFTemp, "CDIF"},
            {ELoggerCol.eLoggerColFRZInt, "FSTR"},
            {ELoggerCol.eLoggerColFrVol, "FVOL"},
            {ELoggerCol.eLoggerColFrCntNeg, "FNVO"},
            {ELoggerCol.eLoggerColFrMass, "FMAS"},
            {ELoggerCol.eLoggerColFrHeat, "FHEA"},
            {ELoggerCol.eLoggerColSecKFactInteg, "FKNZ"},
            {ELoggerCol.eLoggerColFrVolPlus, "QVP_"},
            {ELoggerCol.eLoggerColFrVolMinus, "QVN_"},
            {ELoggerCol.eLoggerColFrCntPlus, "QNP_"},
            {ELoggerCol.eLoggerColFrCntMinus, "QNN_"},
            {ELoggerCol.eLoggerColFrMassPlus, "QMP_"},
            {ELoggerCol.eLoggerColFrMassMinus, "QMN_"},
            {ELoggerCol.eLoggerColFrHeatPlus, "QHP_"},
            {ELoggerCol.eLoggerColFrHeatMinus, "QHN_"},
            {ELoggerCol.eLoggerColPrTempFinal, "PTF_"},
            {ELoggerCol.eLoggerColPrTempExtendedUncorrected, "PTX_"},
            {ELoggerCol.eLoggerColPrTempDiff, "PTD_"},
            {ELoggerCol.eLoggerColFrProgAvValid, "PPF_"},
            {ELoggerCol.eLoggerColPrProgMax3secValid, "PPX_"},
            {ELoggerCol.eLoggerColPrOhmTemp, "PROH"},
            {ELoggerCol.eLoggerColPrVKorr, "PVK_"},
            {ELoggerCol.eLoggerColPrVDampErrS, "PVD_"},
            {ELoggerCol.eLoggerColPrDampingMeasPoints, "PDMP"},
            {ELoggerCol.eLoggerColPrGasCorrFactor, "PGCF"},
            {ELoggerCol.eLoggerColModuleCommonInput1, "MCI1"},
            {ELoggerCol.eLoggerColModuleCommonInput2, "MCI2"},
            {ELoggerCol.eLoggerColModuleCommonInput3, "MCI3"},
            {ELoggerCol.eLoggerColModuleCommonInput4, "MCI4"},
            {ELoggerCol.eLoggerColSecGasInt, "SGAI"},
            {ELoggerCol.eLoggerColSecAmp, "SAMP"},
            {ELoggerCol.eLoggerColECSQuality, "SQUA"},
            {ELoggerCol.eLoggerColSecSNRrateFS, "SSC_"},
            {ELoggerCol.eLoggerColSecSNRate, "SSN_"},
            {ELoggerCol.eLoggerColSecVel, "SVA_"},
            {ELoggerCol.eLoggerColSecVelTheoretic, "SVT_"},
            {ELoggerCol.eLoggerColSecDrift, "SDDR"},
            {ELoggerCol.eLoggerColSecVErr, "SDEB"},
            {ELoggerCol.eLoggerColDynTknvalue, "DTKV"},
            {ELoggerCol.eLoggerColDynTknrel, "DTKR"},
            {ELoggerCol.eLoggerColLCIBcompressed, "LCIB"},
            {ELoggerCol.eLoggerColPhysSendStageDownReasonChnA, "R1__"},
            {ELoggerCol.eLoggerColPhysSendStageDownReasonChnB, "R2__"},
            {ELoggerCol.eLoggerColPhysSendStageDownReasonChnC, "R3__"},
            {ELoggerCol.eLoggerColPhysSendStageDownReasonChnD, "R4__"},
            {ELoggerCol.eLoggerColModuleCalcWarnings, "MWTH"},
            {ELoggerCol.eLoggerColModuleCalcStates, "MMSS"},
            {ELoggerCol.eLoggerColMeasState, "GLMS"},
            {ELoggerCol.eLoggerColSecVelPathAlarm, "VPTA"},
            {ELoggerCol.eLoggerColSecVelPathFault, "VPTF"},
            {ELoggerCol.eLoggerColSecVelPathDegrade, "VPTD"},
            {ELoggerCol.eLoggerColDynTknAlarm, "STTA"},
            {ELoggerCol.eLoggerColDynTv, "STTV"},
            {ELoggerCol.eLoggerColSADNoisetrack, "NoiseTrek"},
            {ELoggerCol.eLoggerColSADGntFail, "GainToFail"},
            {ELoggerCol.eLoggerColSADSegOver, "VPathOverflow"},
            {ELoggerCol.eLoggerColSADLowCutted, "LowCutted"},
            {ELoggerCol.eLoggerColSADPicDetected, "PicDetected"},
            {ELoggerCol.eLoggerColSADFastFood, "FastFood"},
            {ELoggerCol.eLoggerColPhysDiagRcvCrossTrafField, "PDRVC"},
            {ELoggerCol.eLoggerColPhysDiagRcvSigStreng, "PDRSS"},
            {ELoggerCol.eLoggerColPhysDiagMeanAmpMeas, "PDMAM"},
            {ELoggerCol.eLoggerColPhysDiagAbsAmpMeas, "PDAAM"},
            {ELoggerCol.eLoggerColPhysDiagMeanGntAdj, "PDMGA"},
            {ELoggerCol.eLoggerColPhysDiagAbsGntAdj, "PDAGA"},
            {ELoggerCol.eLoggerColPhysDiagMeanSignToNr, "PDMSN"},
            {ELoggerCol.eLoggerColPhysDiagAbsSignToNr, "PDASN"},
            {ELoggerCol.eLoggerColPhysDiagMeanSnrChng, "PDMSC"},
            {ELoggerCol.eLoggerColPhysDiagAbsSnrChng, "PDASC"},
            {ELoggerCol.eLoggerColPhysDiagMeanAbsVel, "PDMVC"},
            {ELoggerCol.eLoggerColPhysDiagAbsAbsVel, "PDAVC"},
            {ELoggerCol.eLoggerColPhysDiagMeanSoundSpeed, "PDMSS"},
            {ELoggerCol.eLoggerColPhysDiagAbsSoundSpeed, "PDASS"},
            {ELoggerCol.eLoggerColPhysDiagMeanVelTheor, "PDMVT"},
            {ELoggerCol.eLoggerColPhysDiagAbsVelTheor, "PDAVT"},
            {ELoggerCol.eLoggerColPhysDiagMeanVelAver, "PDMVA"},
            {ELoggerCol.eLoggerColPhysDiagAbsVelAver, "PDAVA"},
            {ELoggerCol.eLoggerColPhCorrWorkSum, "HCBC"},
            {ELoggerCol.eLoggerColAuxHystereseState, "HDBS" },
            {ELoggerCol.eLoggerColCoreHystereseSgas, "HSGS"},
            {ELoggerCol.eLoggerColCoreHystereseSair, "HAPS"},
            {ELoggerCol.eLoggerColCorrHystereseSgasInterp, "HSG_"},
            {ELoggerCol.eLoggerColCorrHystereseSairInterp, "HAPI"},
            {ELoggerCol.eLoggerColCoreHystereseVC, "HVCF"},
            {ELoggerCol.eLoggerColHystLastCorrectedBinUsed, "HSBD"},
            {ELoggerCol.eLoggerColCorrHystereseSpeedOfSound, "HSAP"},
            {ELoggerCol.eLoggerColCoreHystereseDensity, "HDES"},
            {ELoggerCol.eLoggerColCorrHystereseDensity, "HDEA"},
            {ELoggerCol.eLoggerColHystHeatCapacity, "HCPL"},
            {ELoggerCol.eLoggerColFastCorrectionCounter, "HIFS"},
            {ELoggerCol.eLoggerColFastCorrectionPressCoeff, "HIFR"},
            {ELoggerCol.eLoggerColFastCorrectionTempCoeff, "HIFE"},
            {ELoggerCol.eLoggerColBsToStInrange, "HBST"}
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
                case ELoggerCol.eLoggerColNone:
                case ELoggerCol.eLoggerColFrVolPlus:
                case ELoggerCol.eLoggerColFrVolMinus:
                case ELoggerCol.eLoggerColSecVErr:
                    return false;

                case ELoggerCol.eLoggerColLCIBcompressed:
                case ELoggerCol.eLoggerColPhysSendStageDownReasonChnA:
                case ELoggerCol.eLoggerColPhysSendStageDownReasonChnB:
                case ELoggerCol.eLoggerColPhysSendStageDownReasonChnC:
                case ELoggerCol.eLoggerColPhysSendStageDownReasonChnD:
                case ELoggerCol.eLoggerColCorrHystereseDensity:
                case ELoggerCol.eLoggerColCoreHystereseDensity:
                case ELoggerCol.eLoggerColSADNoisetrack:
                case ELoggerCol.eLoggerColSADGntFail:
                case ELoggerCol.eLoggerColSADSegOver:
                case ELoggerCol.eLoggerColSADLowCutted:
                case ELoggerCol.eLoggerColSADPicDetected:
                case ELoggerCol.eLoggerColSADFastFood:
                case ELoggerCol.eLoggerColFrCntPlus:
                case ELoggerCol.eLoggerColFrCntMinus:
                case ELoggerCol.eLoggerColFrMassPlus:
                case ELoggerCol.eLoggerColFrMassMinus:
                case ELoggerCol.eLoggerColFrHeatPlus:
                case ELoggerCol.eLoggerColFrHeatMinus:
                    return false;
            }
            return true;
        }

        public static string GetRIDFromLoggerCol(ELoggerCol colId)
        {
            // The lookup works only for columns listed in m_RidDictionary. Any other column logs a
            // warning and yields an empty string, which GetGPPIdFromRID then does not recognise,
            // so it logs a second warning and returns MD_eNone.
            if (m_RidDictionary.ContainsKey(colId)) return m_RidDictionary[colId];
            s_Log.LogWarning("GetRIDFromLoggerCol - Unknown ColId " + colId);
            return "";
        }

        /// <summary>
        /// Only the four module common input columns count as common inputs. Their codes MCI1 to
        /// MCI4 all resolve to the MD_eNone group.
        /// </summary>
        public static bool IsCommonInput(ELoggerCol col)
        {
            return col == ELoggerCol.eLoggerColModuleCommonInput1
                || col == ELoggerCol.eLoggerColModuleCommonInput2
                || col == ELoggerCol.eLoggerColModuleCommonInput3
                || col == ELoggerCol.eLoggerColModuleCommonInput4;
        }

        public static ELoggerCol GetLoggerColFromRID(string rid)
        {
            // The reverse lookup works only for a code held by exactly one column. "?RID" is
            // shared by four columns, so it, and any code used twice or not at all, logs a warning
            // and yields eLoggerColNone.
            if (m_RidDictionary.Count(kvp => kvp.Value == rid) == 1) return m_RidDictionary.Single(kvp => kvp.Value == rid).Key;
            s_Log.LogWarning("GetLoggerColFromRID - Unknown RID " + rid);
            return ELoggerCol.eLoggerColNone;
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
        /// MD_eFlowCounter. This switch also accepts codes that no logger column uses, so it can be
        /// called with codes from other sources.
        /// </summary>
        public static GPP GetGPPIdFromRID(string RID)
        {
            switch (RID)
            {
                case "CFLU":
                    return GPP.MD_eFlow;
                case "CDIF":
                    return GPP.MD_eFlow;
                case "FSTR":
                    return GPP.MD_eFlowMinute;
                case "FVOL":
                    return GPP.MD_eFlowVolume;
                case "FNVO":
                    return GPP.MD_eFlowVolume;
                case "FMAS":
                    return GPP.MD_eFlowMass;
                case "FHEA":
                    return GPP.MD_eFlowHeat;
                case "FKNZ":
                    return GPP.MD_eKFactor;
                case "QVP_":
                    return GPP.MD_eFlowCounter;
                case "QVN_":
                    return GPP.MD_eFlowCounter;
                case "QVD_":
                    return GPP.MD_eFlowCounter;
                case "QNP_":
                    return GPP.MD_eFlowCounter;
                case "QNN_":
                    return GPP.MD_eFlowCounter;
                case "QND_":
                    return GPP.MD_eFlowCounter;
                case "QMP_":
                    return GPP.MD_eFlowMassCounter;
                case "QMN_":
                    return GPP.MD_eFlowMassCounter;
                case "QMD_":
                    return GPP.MD_eFlowMassCounter;
                case "QHP_":
                    return GPP.MD_eFlowHeatCounter;
                case "QHN_":
                    return GPP.MD_eFlowHeatCounter;
                case "QHD_":
                    return GPP.MD_eFlowHeatCounter;
                case "IVA_":
                    return GPP.MD_eFlowCounter;
                case "IVP_":
                    return GPP.MD_eFlowCounter;
                case "IVN_":
                    return GPP.MD_eFlowCounter;
                case "INA_":
                    return GPP.MD_eFlowCounter;
                case "INP_":
                    return GPP.MD_eFlowCounter;
                case "INN_":
                    return GPP.MD_eFlowCounter;
                case "IMA_":
                    return GPP.MD_eFlowMassCounter;
                case "IMP_":
                    return GPP.MD_eFlowMassCounter;
                case "IMN_":
                    return GPP.MD_eFlowMassCounter;
                case "IHA_":
                    return GPP.MD_eFlowHeatCounter;
                case "IHP_":
                    return GPP.MD_eFlowHeatCounter;
                case "IHN_":
                    return GPP.MD_eFlowHeatCounter;
                case "PTF_":
                    return GPP.MD_eTemperature;
                case "PTX_":
                    return GPP.MD_eTemperature;
                case "PTS_":
                    return GPP.MD_eTemperature;
                case "PTR_":
                    return GPP.MD_eTemperature;
                case "PTD_":
                    return GPP.MD_eTemperature;
                case "PPF_":
                    return GPP.MD_eProgVar;
                case "PPX_":
                    return GPP.MD_eProgVar;
                case "PPS_":
                    return GPP.MD_eProgVar;
                case "PPR_":
                    return GPP.MD_eProgVar;
                case "PPD_":
                    return GPP.MD_eProgVar;
                case "PROH":
                    return GPP.MD_eOhmTemperature;
                case "PVK_":
                    return GPP.MD_eVelocityCorr;
                case "PVD_":
                    return GPP.MD_eDamping;
                case "PDMP":
                    return GPP.MD_eDampMeasPoints;
                case "PGCF":
                    return GPP.MD_eGasCorrFactor;
                case "R1__":
                    return GPP.MD_eMeasState;
                case "R2__":
                    return GPP.MD_eMeasState;
                case "R3__":
                    return GPP.MD_eMeasState;
                case "R4__":
                    return GPP.MD_eMeasState;
                // GLMS, the MCI codes and HSBD have no measurement group on purpose, so they
                // resolve to MD_eNone without a warning.
                case "GLMS":
                    return GPP.MD_eNone;
                case "SGAI":
                    return GPP.MD_eGasInt;
                case "SAMP":
                    return GPP.MD_eAmplitude;
                case "SQUA":
                    return GPP.MD_eEcsQuality;
                case "SSC_":
                    return GPP.MD_eSignalNoise;
                case "SSN_":
                    return GPP.MD_eSignalNoise;
                case "SVA_":
                    return GPP.MD_eVelocity;
                case "SVT_":
                    return GPP.MD_eVelocity;
                case "SDDR":
                    return GPP.MD_eDrift;
                case "SPIG":
                    return GPP.MD_eMeasState;
                case "SDEB":
                    return GPP.MD_eVelocityError;
                case "SDEG":
                    return GPP.MD_eVelocityError;
                case "SDEF":
                    return GPP.MD_eVelocityError;
                case "SDEM":
                    return GPP.MD_eVelocityError;
                case "SDCC":
                    return GPP.MD_eDirectionCorrection;
                case "DTKA":
                    return GPP.MD_eTemperature;
                case "DTKV":
                    return GPP.MD_eTemperature;
                case "DTKR":
                    return GPP.MD_eTemperature;
                case "MCI1":
                    return GPP.MD_eNone;
                case "MCI2":
                    return GPP.MD_eNone;
                case "MCI3":
                    return GPP.MD_eNone;
                case "MCI4":
                    return GPP.MD_eNone;
                case "MWTH":
                    return GPP.MD_eCalcWarnings;
                case "MMSS":
                    return GPP.MD_eFlow;
                case "LCIB":
                    return GPP.MD_eVelocityError;
                case "VPTA":
                    return GPP.MD_eDiagnostic;
                case "VPTF":
                    return GPP.MD_eDiagnostic;
                case "VPTD":
                    return GPP.MD_eDiagnostic;
                case "STTA":
                    return GPP.MD_eTemperature;
                case "STTV":
                    return GPP.MD_eMeasState;
                case "YVCH":
                    return GPP.MD_eVelocityCheck;
                case "YCFL":
                    return GPP.MD_eFlow;
                case "YFST":
                    return GPP.MD_eFlowMinute;
                case "YGAI":
                    return GPP.MD_eGasInt;
                case "YAMP":
                    return GPP.MD_eAmplitude;
                case "YQUA":
                    return GPP.MD_eEcsQuality;
                case "YSNR":
                    return GPP.MD_eSignalNoise;
                case "YSCN":
                    return GPP.MD_eSignalNoise;
                case "YVA_":
                    return GPP.MD_eVelocity;
                case "YVT_":
                    return GPP.MD_eVelocity;
                case "HCBC":
                    return GPP.MD_eFlow;
                case "HDBS":
                    return GPP.MD_eOhmTemperature;
                case "HSG_":
                    return GPP.MD_eHCbSgas;
                case "HAPI":
                    return GPP.MD_eHCbSair;
                case "HDBC":
                    return GPP.MD_eOhmTemperature;
                case "HVCF":
                    return GPP.MD_eHCbCoreVelocity;
                case "HSCF":
                    return GPP.MD_eHCbSoundSpeed;
                case "HSAP":
                    return GPP.MD_eHCbSoundSpeed;
                case "HDES":
                    return GPP.MD_eHCbDensity;
                case "HDEA":
                    return GPP.MD_eHCbDensity;
                case "HVCP":
                    return GPP.MD_eHCbCorrVelocity;
                case "HSGS":
                    return GPP.MD_eHCbSgas;
                case "HAPS":
                    return GPP.MD_eHCbSair;
                case "HSBD":
                    return GPP.MD_eNone;
                case "HCPL":
                    return GPP.MD_eHCbCorrCp;
                case "HIFS":
                    return GPP.MD_eMeasState;
                case "HIFR":
                    return GPP.MD_eMeasState;
                case "HIFE":
                    return GPP.MD_eMeasState;
                case "HBST":
                    return GPP.MD_eMeasState;
                case "NoiseTrek":
                    return GPP.MD_eMeasState;
                case "GainToFail":
                    return GPP.MD_eMeasState;
                case "VPathOverflow":
                    return GPP.MD_eMeasState;
                case "LowCutted":
                    return GPP.MD_eMeasState;
                case "PicDetected":
                    return GPP.MD_eMeasState;
                case "FastFood":
                    return GPP.MD_eMeasState;
                case "PDRVC":
                    return GPP.MD_eVelocityCheck;
                case "PDRSS":
                    return GPP.MD_eVelocityCheck;
                case "PDMAM":
                    return GPP.MD_eAmplitude;
                case "PDAAM":
                    return GPP.MD_eAmplitude;
                case "PDMGA":
                    return GPP.MD_eGasInt;
                case "PDAGA":
                    return GPP.MD_eGasInt;
                case "PDMSN":
                    return GPP.MD_eSignalNoise;
                case "PDASN":
                    return GPP.MD_eSignalNoise;
                case "PDMSC":
                    return GPP.MD_eSignalNoise;
                case "PDASC":
                    return GPP.MD_eSignalNoise;
                case "PDMVC":
                    return GPP.MD_eFlowMinute;
                case "PDAVC":
                    return GPP.MD_eFlowMinute;
                case "PDMSS":
                    return GPP.MD_eFlow;
                case "PDASS":
                    return GPP.MD_eFlow;
                case "PDMVT":
                    return GPP.MD_eVelocityCheck;
                case "PDAVT":
                    return GPP.MD_eVelocityCheck;
                case "PDMVA":
                    return GPP.MD_eVelocityCheck;
                case "PDAVA":
                    return GPP.MD_eVelocityCheck;
                // "Unknown" maps to MD_eNone without a warning. Every other unlisted code,
                // including an empty string or "?RID", takes the default branch and logs a
                // warning.
                case "Unknown":
                    return GPP.MD_eNone;
                default:
                    s_Log.LogWarning("GetGPPIdFromRID - Unknown RID " + RID);
                    return GPP.MD_eNone;
            }
        }

        /// <summary>
        /// Only nine primary results have a logger column. Any other id logs a warning and yields
        /// eLoggerColNone.
        /// </summary>
        public static ELoggerCol GetLoggerColFromPrimaryMeasureResult(EPrimaryResultId id)
        {
            switch (id)
            {
                case EPrimaryResultId.eFlowLoggInd : return ELoggerCol.eLoggerColFRZInt;
                case EPrimaryResultId.eFlowVolumeLoggInd: return ELoggerCol.eLoggerColFrVol;
                case EPrimaryResultId.eFlowVolumeAbsValue: return ELoggerCol.eLoggerColFrCntNeg;
                case EPrimaryResultId.eFlowMassLoggInd: return ELoggerCol.eLoggerColFrMass;
                case EPrimaryResultId.eFlowHeatLoggInd: return ELoggerCol.eLoggerColFrHeat;
                case EPrimaryResultId.eCorrFlowLoggInd: return ELoggerCol.eLoggerColCorrFlow;
                case EPrimaryResultId.eKFactorLoggInd: return ELoggerCol.eLoggerColSecKFactInteg;
                case EPrimaryResultId.eCalcWarningsInd: return ELoggerCol.eLoggerColModuleCalcWarnings;
                case EPrimaryResultId.eCalcStatesInd: return ELoggerCol.eLoggerColModuleCalcStates;
                default:
                    s_Log.LogWarning("GetLoggerColFromPrimaryMeasResult - Unknown primary measure result " + id);
                    return ELoggerCol.eLoggerColNone;
            }
        }

        /// <summary>
        /// An unmapped id becomes eLoggerColNone, whose code is "?RID". An unmapped id therefore
        /// yields "?RID", not an empty string, and logs only the first warning.
        /// </summary>
        public static string GetRIDFromPrimaryMeasureResult(EPrimaryResultId id)
        {
            ELoggerCol col = GetLoggerColFromPrimaryMeasureResult(id);
            return GetRIDFromLoggerCol(col);
        }

        /// <summary>
        /// Chunk ids are matched case-sensitively. Unknown ids fall through to eLoggerColNone
        /// without a warning, the same result as the explicitly listed ids that have no logger
        /// column.
        /// </summary>
        public static ELoggerCol GetLoggerColFromModbusChunkId(string identifier)
        {
            switch (identifier)
            {
                case "TFV": return ELoggerCol.eLoggerColPrTempFinal;    // Temperatur Final Value
                case "TIV": return ELoggerCol.eLoggerColPrTempExtendedUncorrected;  // Temperatur Intelligent Value
                case "PFV": return ELoggerCol.eLoggerColFrProgAvValid;  // Pressure Final Value
                case "PIV": return ELoggerCol.eLoggerColPrProgMax3secValid; // Pressure Intelligent Value
                case "SAV": return ELoggerCol.eLoggerColSecAmp;         // Signal Amplitude Value
                case "CFV": return ELoggerCol.eLoggerColCorrFlow;       // Corrected Flow Value
                case "FMV": return ELoggerCol.eLoggerColFRZInt;         // Flow Minute Value
                case "VMV": return ELoggerCol.eLoggerColFrVol;          // Volume Monitor Value
                case "VQP": return ELoggerCol.eLoggerColFrVolPlus;      // Volume Quantity Positive value
                case "VQN": return ELoggerCol.eLoggerColFrVolMinus;     // Volume Quantity Negative value
                case "NMV": return ELoggerCol.eLoggerColFrCntNeg;       // Impulse Monitor Value
                case "NQP": return ELoggerCol.eLoggerColFrCntPlus;      // Impulse Quantity Positive value
                case "NQN": return ELoggerCol.eLoggerColFrCntMinus;     // Impulse Quantity Negative value
                case "MMV": return ELoggerCol.eLoggerColFrMass;         // Mass Monitor Value
                case "MQP": return ELoggerCol.eLoggerColFrMassPlus;     // Mass Quantity Positive value
                case "MQN": return ELoggerCol.eLoggerColFrMassMinus;    // Mass Quantity Negative value
                case "HMV": return ELoggerCol.eLoggerColFrHeat;         // Heat Monitor Value
                case "HQP": return ELoggerCol.eLoggerColFrHeatPlus;     // Heat Quantity Positive value
                case "HQN": return ELoggerCol.eLoggerColFrHeatMinus;    // Heat Quantity Negative value
                case "KMV": return ELoggerCol.eLoggerColSecKFactInteg;  // K-Factor Monitor Value
                case "GCF": return ELoggerCol.eLoggerColPrGasCorrFactor; // Gas Correction Factor
                case "ROV": return ELoggerCol.eLoggerColPrOhmTemp;      // Resistance-Temperature Value
                case "DSN": return ELoggerCol.eLoggerColSecSNRrateFS;   // Diagnostics info for Signal To Noise Ratio for measuring sector (actual position)
                case "DSC": return ELoggerCol.eLoggerColSecSNRate;      // Diagnostics info for Signal To Noise Ratio between current and last measuring sector (moved)
                case "DVA": return ELoggerCol.eLoggerColSecVel;         // Diagnostics info for measured / calculated Velocity
                case "DVT": return ELoggerCol.eLoggerColSecVelTheoretic; // Diagnostics info theoretical / expected Velocity
                case "DDR": return ELoggerCol.eLoggerColSecDrift;       // Diagnostics info Drift
                case "DEB": return ELoggerCol.eLoggerColSecVErr;        // Diagnostics info Error-Calculation-Base message
                case "PC1": return ELoggerCol.eLoggerColPrVKorr;        // Pressure Common Input 1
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
                    return ELoggerCol.eLoggerColNone;    // no logger info
            }

            return ELoggerCol.eLoggerColNone;
        }

        #endregion
    }
}
