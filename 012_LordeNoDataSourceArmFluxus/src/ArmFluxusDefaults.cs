/*
 * Holds this data source's default tables as static readonly containers: min/max bounds, on/off
 * usage defaults and fixed value defaults, each tagged with an id from its own enum. It also holds
 * the routines that overwrite or restore those tables. Each of the three apply methods walks the
 * items of a blob. For each item it finds the first container in the matching AllDefaults
 * collection whose id, narrowed to byte, equals the item's type, and hands the item to that
 * container; items with no match are logged and skipped. Usage application first marks every usage
 * container unknown, so usages absent from the blob don't keep earlier states. Value and bound
 * containers absent from their blobs keep whatever they held. RestoreDefaultsFromBackup walks the
 * same three collections in the order values, usages, bounds, and calls each container's restore
 * method.
 */
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Fluxus;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataSource.ArmFluxus
{
    /// <summary>
    /// Static holder for the nested MinMax, Usages and Values classes. Their fields are static
    /// readonly, so each container is created once, when its nested class is first touched, and the
    /// field never points at another object afterwards. Whatever the apply and restore methods
    /// change therefore lives inside these container objects, not in the fields themselves.
    /// </summary>
    internal static class ArmFluxusDefaults
    {
        /// <summary>
        /// Trace source shared by the three apply methods. They log an error when a probe field
        /// reads null and a warning for each blob item whose id matches no container. The name
        /// string passed here identifies log lines that come from this class.
        /// </summary>
        private static readonly Source s_Log = new Source("DataSource.ArmFluxus.ArmFluxusDefaults");

        //=========================== MinMax ========================== //
        internal static class MinMax
        {
            /// <summary>
            /// Each bound pairs a tExMinMaxBounds id with a min and a max. ApplyMinMaxFromfluxus
            /// matches incoming blob items against that id narrowed to byte, so the id, not the
            /// field name, decides which item lands here. 1e12f cannot be held exactly as a float
            /// and is stored as the nearest one, 999999995904, on both sides.
            /// </summary>
            internal static readonly MinMaxFloatContainer WithoutBounds             = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_WithoutBounds, -1e12f, 1e12f); // -> Min = -1000000000000 * Max = 1000000000000 * NoDependencies
            /// <summary>
            /// Same ceiling as WithoutBounds but with a floor of 0, so negative values fall below
            /// this bound while WithoutBounds admits them.
            /// </summary>
            internal static readonly MinMaxFloatContainer WithoutBoundsPositive     = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_WithoutBounds, 0f, 1e12f); // -> Min = 0 * Max = 1000000000000 * NoDependencies
            /// <summary>
            /// Integer literals such as -20 and 90 convert implicitly to float in this constructor
            /// call. Every whole number in this span is exactly representable, so the stored limits
            /// equal the written ones.
            /// </summary>
            internal static readonly MinMaxFloatContainer NormTemperature           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_NormTemperature, -20 /* [°C] */, 90 /* [°C] */); // -> Min = -20 [°C] * Max = 90 [°C] * GasArSgNitrogen * tEnumNormCondition/0x00000000 / tENC_Norm{t/0x00000001 / tENC_EU{t/0x00000001}
            internal static readonly MinMaxFloatContainer NormPressure              = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_NormPressure, 0.7f /* Bar */, 1.3f /* Bar */); // -> Min = 0.7 [Bar] * Max = 1.3 [Bar] * GasArSgNitrogen * tEnumNormCondition/0x00000000 / tENC_Norm{t/0x00000001 / tENC_EU{t/0x00000001}
            /// <summary>
            /// Temperature keeps a -250..800 span. FluidTemperatureWI and FluidTemperatureHPI
            /// further down reuse exactly these numbers under their own ids, so each of the three
            /// can be overwritten separately by a blob.
            /// </summary>
            internal static readonly MinMaxFloatContainer Temperature               = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Temperature, -250, 800); // -> Min = -250 [°C] * Max = 800 [°C] * No dependencies
            internal static readonly MinMaxFloatContainer TemperatureDiff           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_TemperatureDiff, -1000, 1000); // -> Min = -1000 [°C] * Max = 1000 [°C] * No dependencies
            internal static readonly MinMaxFloatContainer Soundspeed                = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Soundspeed, 100 /* [m/s] */, 10000 /* [m/s] */); // -> Min = 100 [m/s] * Max = 10000 [m/s] * No dependencies
            /// <summary>
            /// FluidTemperature is narrower (-50..250) than the WI and HPI fluid temperatures that
            /// follow (-250..800). Which span applies depends only on which tExMinMaxBounds id a
            /// caller picks.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidTemperature          = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidTemperature, -50 /* [°C] */, 250 /* [°C] */); // -> Min = -50 [°C] * Max = 250 [°C] * UsrLv_AnzahlMedium!=0x00000000
            internal static readonly MinMaxFloatContainer FluidTemperatureWI        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidTemperature_WIJ, -250, 800); // -> Min = -250 [°C] * Max = 800 [°C] * No dependencies
            internal static readonly MinMaxFloatContainer FluidTemperatureHPI       = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidTemperature_HPI, -250, 800); // -> Min = -250 [°C] * Max = 800 [°C] * No dependencies
            /// <summary>
            /// Difference bounds are symmetric around zero. Here -500..500 gives a total width of
            /// 1000 °C, half the width of TemperatureDiff's -1000..1000.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidTemperatureDif        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidTemperature_DIFF, -500 /* [°C] */, 500 /* [°C] */); // -> Min = -500 [°C] * Max = 500 [°C] * No dependencies
            internal static readonly MinMaxFloatContainer FluidThermalLowCut        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidThermalLowCut, 0, 5); // -> Min = 0 * Max = 5 * No dependencies
            internal static readonly MinMaxFloatContainer FluidTempOffsetProcInp    = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidTempOffsetProcInp, -10, 10); // -> Min = -10 [°C] * Max = 10 [°C] * SAN_AnalogIn/tSensType_Temp/tEnumSensFcnc{t/0x00000009 / tSF_TempProcInp{t/0x00000001}
            /// <summary>
            /// Floor of 0.1 bar rather than 0, so a zero fluid pressure is below this bound. The
            /// 20000f ceiling is an exact float.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidPressure             = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidPressure, 0.1f /* Bar */, 20000f /* Bar */); // -> Min = 0.1 [Bar] * Max = 20000 [Bar] * No dependencies
            internal static readonly MinMaxFloatContainer FluidPressureDif          = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidPressure_DIFF, -1000 /* Bar */, 1000 /* Bar */); // -> Min = -1000 [Bar] * Max = 1000 [Bar] * No dependencies
            /// <summary>
            /// The general fluid sound-speed span of 100..3500 contains the liquid (500..3500) and
            /// gas (150..3500) spans below it. All three share the same 3500 ceiling and differ
            /// only in the floor.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidSoundSpeed           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidSoundSpeed, 100 /* [m/s] */, 3500 /* [m/s] */); // -> Min = 100 [m/s] * Max = 3500 [m/s] * No dependencies
            internal static readonly MinMaxFloatContainer FluidSoundSpeedLiq        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidSoundSpeed_LIQ, 500 /* [m/s] */, 3500 /* [m/s] */); // -> Min = 500 [m/s] * Max = 3500 [m/s] * No dependencies
            internal static readonly MinMaxFloatContainer FluidSoundSpeedGas        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidSoundSpeed_GAS, 150 /* [m/s] */, 3500 /* [m/s] */); // -> Min = 150 [m/s] * Max = 3500 [m/s] * No dependencies
            internal static readonly MinMaxFloatContainer FluidSoundSpeedDiff       = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidSoundSpeed_DIFF, -1000 /* [m/s] */, 1000 /* [m/s] */); // -> Min = -1000 [m/s] * Max = 1000 [m/s] * No dependencies
            /// <summary>
            /// The HPI range bound has a floor of 50, lower than FluidSoundSpeed's 100, and a
            /// ceiling of 3000 rather than 3500.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidSoundSpeedRangeHPI   = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidSoundSpeed_RangeHPI, 50 /* [m/s] */, 3000 /* [m/s] */); // -> Min = 50 [m/s] * Max = 3000 [m/s] * No dependencies
            /// <summary>
            /// Symmetric offset span of ±200 m/s around zero.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidSoundSpeedAnalyticOffset = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidSoundSpeedAnalyticOffset, -200 /* [m/s] */, 200 /* [m/s] */); // -> Min = -200 [m/s] * Max = 200 [m/s] * EMP_0110Err/EmpDevClass_CM_FE_BCorr{{t/0x00000004 / EmpCM_FE_sub_Fire{t/0x00000006}{t/0x00000005 / EmpDevClass_Fire{t/0x00000002}
            /// <summary>
            /// 0.001f is not exact in binary and is stored as the nearest float. A value entered as
            /// exactly 0.001 may therefore compare a hair off from this floor, depending on how
            /// callers convert it.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidDensity              = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidDensity, 0.001f /* [kg/m3] */, 20000f /* [kg/m3] */); // -> Min = 0.001 [kg/m3] * Max = 20000 [kg/m3] * No dependencies
            internal static readonly MinMaxFloatContainer FluidViscosityKIN         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidViscosityKIN, 0.01f /* mm²/s */, 30000f /* mm²/s */); // -> Min = 0.01 [mm²/s] * Max = 30000 [mm²/s] * No dependencies
            /// <summary>
            /// 1e10f is exact as a float because 10^10 = 2^10 × 5^10, and 5^10 = 9765625 fits in
            /// float's 24-bit significand. The 0.0001f floor is not exact and is stored as the
            /// nearest float.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidViscosityDYN         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidViscosityDYN, 0.0001f /* [mPa sec] */, 1e10f /* [mPa sec] */); // -> Min = 0.0001 [mPa sec] * Max = 10000000000 [mPa sec]
            /// <summary>
            /// Min and max are both 0, so the span contains the single value 0. MaterialDamping
            /// below is built the same way.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidDamping              = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidDamping, 0, 0); // -> Min = 0 * Max = 0 * UsrLv_DynamicDamping==0x00000000
            internal static readonly MinMaxFloatContainer FluidGasCompFactor        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidGasCompFactor, 0.001f, 2); // -> Min = 0.001 * Max = 2 * No dependencies
            internal static readonly MinMaxFloatContainer FluidPhWert               = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidPhWert, 0f /* pH */, 14f /* pH */); // -> Min = 0 [pH] * Max = 14 [pH] * No dependencies
            internal static readonly MinMaxFloatContainer FluidMolMasse             = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidMolMasse, 0.1f /* g/mol */, 1000f /* g/mol */); // -> Min = 0.1 [g/mol] * Max = 1000 [g/mol] * No dependencies
            /// <summary>
            /// Reynolds min and max limits get the same 0..10000 span each. Any ordering between
            /// the two values is not expressed by these bounds.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidRenyoldMin           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidRenyoldMIN, 0, 10000); // -> Min = 0 * Max = 10000 * No dependencies
            internal static readonly MinMaxFloatContainer FluidRenyoldMax           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidRenyoldMAX, 0, 10000); // -> Min = 0 * Max = 10000 * No dependencies
            /// <summary>
            /// AnaNothing and AnaUser carry the same ±1e12 as WithoutBounds but under distinct ids.
            /// A blob item for one of them changes only that one.
            /// </summary>
            internal static readonly MinMaxFloatContainer AnaNothing                = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_Nothing, -1e12f, 1e12f); // -> Min = -1000000000000 * Max = 1000000000000 * No dependencies
            internal static readonly MinMaxFloatContainer AnaUser                   = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_User, -1e12f, 1e12f); // -> Min = -1000000000000 * Max = 1000000000000 * No dependencies
            /// <summary>
            /// The fraction spans run from -0.1 to 2 for mole, mass and volume alike, so values
            /// slightly below 0 and up to twice unity lie inside.
            /// </summary>
            internal static readonly MinMaxFloatContainer AnaFractionMol            = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_FractionMol, -0.1f /* mol/mol */, 2f /* mol/mol */); // -> Min = -0.1 [mol/mol] * Max = 2 [mol/mol] * No dependencies
            internal static readonly MinMaxFloatContainer AnaFractionMass           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_FractionMass, -0.1f /* kg/kg */, 2f /* kg/kg */); // -> Min = -0.1 [kg/kg] * Max = 2 [kg/kg] * No dependencies
            internal static readonly MinMaxFloatContainer AnaFractionVolume         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_FractionVolume, -0.1f /* m3/m3 */, 2f /* m3/m3 */); // -> Min = -0.1 [m3/m3] * Max = 2 [m3/m3] * No dependencies
            /// <summary>
            /// Both concentration bounds share -100..3000, with separate ids for the solution and
            /// the solvent.
            /// </summary>
            internal static readonly MinMaxFloatContainer AnaKnzLoesung             = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_KnzLoesung, -100 /* [Keab] */, 3000 /* [Keab] */); // -> Min = -100 [Keab] * Max = 3000 [Keab] * No dependencies
            internal static readonly MinMaxFloatContainer AnaKnzLoesungsmittel      = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_KnzLoesungsmittel, -100 /* [Keab] */, 3000 /* [Keab] */); // -> Min = -100 [Keab] * Max = 3000 [Keab] * No dependencies
            internal static readonly MinMaxFloatContainer AnaGefrierpunkt           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_Gefrierpunkt, -100, 200); // -> Min = -100 [°C] * Max = 200 [°C] * No dependencies
            /// <summary>
            /// Span 1..2 with integer literals. Both ends are exact floats.
            /// </summary>
            internal static readonly MinMaxFloatContainer AnaBrechzahl              = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_Brechzahl, 1, 2); // -> Min = 1 * Max = 2 * No dependencies
            internal static readonly MinMaxFloatContainer AnaUserScale              = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_UserScale, -1000000f, 1000000f); // -> Min = -1000000 * Max = 1000000 * No dependencies
            internal static readonly MinMaxFloatContainer AnaBrixScale              = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_BrixScale, -10, 200); // -> Min = -10 * Max = 200 * No dependencies
            internal static readonly MinMaxFloatContainer AnaOechsleScale           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_OechsleScale, -10, 1000); // -> Min = -10 * Max = 1000 * No dependencies
            /// <summary>
            /// ±1e14f is a hundred times wider than WithoutBounds' ±1e12f. Neither number is exact
            /// as a float, so each is stored as its nearest float.
            /// </summary>
            internal static readonly MinMaxFloatContainer AnaMainDirect             = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_MainDirect, -1e14f, 1e14f); // -> Min = -100000000000000 * Max = 100000000000000 * No dependencies
            internal static readonly MinMaxFloatContainer AnaAuxDirect              = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ANA_AuxDirect, -1e14f, 1e14f); // -> Min = -100000000000000 * Max = 100000000000000 * No dependencies
            /// <summary>
            /// Material sound speed has a floor of 600, higher than the general Soundspeed floor of
            /// 100, with the same 10000 ceiling.
            /// </summary>
            internal static readonly MinMaxFloatContainer MaterialSoundspeed        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_MaterialSoundspeed, 600 /* [m/s] */, 10000 /* [m/s] */); // -> Min = 600 [m/s] * Max = 10000 [m/s] * No dependencies
            /// <summary>
            /// Roughness is capped at 0.005 mm with a floor of 0.
            /// </summary>
            internal static readonly MinMaxFloatContainer MaterialRoughness         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_MaterialRoughness, 0f /* [mm] */, 0.005f /* [mm] */); // -> Min = 0 [mm] * Max = 0.005 [mm] * No dependencies
            internal static readonly MinMaxFloatContainer MaterialDamping           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_MaterialDamping, 0, 0); // -> Min = 0 * Max = 0 * UsrLv_DynamicDamping==0x00000000
            /// <summary>
            /// Angle span 0.01..70 degrees. The nonzero floor keeps 0 itself below the bound.
            /// </summary>
            internal static readonly MinMaxFloatContainer SensEinstrahlwinkel       = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SensEinstrahlwinkel, 0.01f /* [Deg] */, 70f /* [Deg] */); // -> Min = 0.01 [Deg] * Max = 70 [Deg] * No dependencies
            internal static readonly MinMaxFloatContainer SensSoundspeed            = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SensSoundspeed, 1000 /* [m/s] */, 3000 /* [m/s] */); // -> Min = 1000 [m/s] * Max = 3000 [m/s] * No dependencies
            /// <summary>
            /// Path-length span 0.003..0.15 m. Neither end is exact in binary, so both are stored
            /// as nearest floats.
            /// </summary>
            internal static readonly MinMaxFloatContainer SensSchallweglaenge       = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SensSchallweglaenge, 0.003f /* [m] */, 0.15f /* [m] */); // -> Min = 0.003 [m] * Max = 0.15 [m] * EMP_0110Err/EmpDevClass_CM_FE_BCorr{{t/0x00000004 / EmpCM_FE_sub_Fire{t/0x00000006}{t/0x00000005 / EmpDevClass_Fire{t/0x00000002}
            internal static readonly MinMaxFloatContainer SensKantenoffset          = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SensKantenoffset, 0f /* [m] */, 0.3f /* [m] */); // -> Min = 0 [m] * Max = 0.3 [m] * UsrLv_SensLAr3/0x00000002&&UsrLevell_MaxSensorOffsetPerMillionth==0
            /// <summary>
            /// In seconds, 4E-8 is 40 ns and 5E-6 is 5 µs, so the tolerance span covers a factor of
            /// 125 between floor and ceiling.
            /// </summary>
            internal static readonly MinMaxFloatContainer SensToleranz              = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SensToleranz, 4E-8f /* [s] */, 5E-6f /* [s] */); // -> Min = 0.00000004 [s] * Max = 0.000005 [s] * UsrLev_LambWaveZweipunktNull==0x00000002
            /// <summary>
            /// Angle span 0..180 with integer literals. These are exact floats.
            /// </summary>
            internal static readonly MinMaxFloatContainer SensWinkelInlinesensor    = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SensWinkelInlinesensor, 0, 180); // -> Min = 0 * Max = 180 * IT_W2{{t/0x00000006 / tIT2_Preset{t/0x00000001}{t/0x00000004 / tIT2_User{t/0x00000001}
            internal static readonly MinMaxFloatContainer SensWettedWindowInlineThick = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SensWettedWindowInlineThick, 0f, 0.05f); // -> Min (if IndType != Neutral) = 0 * Max = 0.05 * IT_W6{{t/0x00000006 / tIT6_Preset{t/0x00000001}{t/0x00000007 / tIT6_User{t/0x00000001}
            /// <summary>
            /// The first MinMaxIntContainer in this list: the sound-path count is a whole number
            /// from 1 to 16, so it uses the int container type rather than the float one.
            /// </summary>
            internal static readonly MinMaxIntContainer SensSoundpathNumber         = new MinMaxIntContainer(tExMinMaxBounds.tMMB_SensSoundpathNumber, 1, 16); // -> Min = 1 * Max = 16 * IT_W2{{t/0x00000005 / tIT2_Preset{t/0x00000001}{t/0x00000004 / tIT2_User{t/0x00000001}
            internal static readonly MinMaxFloatContainer SensAddCableLength        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SensAddCableLength, 0f, 400f); // -> Min = 0 * Max = 400
            /// <summary>
            /// The floor of -1 is negative, unlike the 0 floors of SensAddCableLength and
            /// SensKantenoffset nearby. 15.000001f rounds to one float step above 15, that is 15 +
            /// 2^-20 ≈ 15.00000095.
            /// </summary>
            internal static readonly MinMaxFloatContainer SensMountigDistance       = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SensMountigDistance, -1, 15.000001f); // -> Min = -1 * Max = 15.000001
            /// <summary>
            /// Integer gain span 0..250. SignalGainToInvalid on the next line has its own id and a
            /// lower ceiling of 120.
            /// </summary>
            internal static readonly MinMaxIntContainer SignalGain                  = new MinMaxIntContainer(tExMinMaxBounds.tMMB_SignalGain, 0, 250); // -> Min = 0 * Max = 250 * USignLv_ManualGain==String0
            internal static readonly MinMaxIntContainer SignalGainToInvalid         = new MinMaxIntContainer(tExMinMaxBounds.tMMB_SignalGainToInvalid, 0, 120); // -> Min = 0 * Max = 120 * USignLv_GainToInvalid==1
            /// <summary>
            /// Amplitude and quality are both 0..100 percent as floats. They have separate ids, so
            /// a blob can move one without the other.
            /// </summary>
            internal static readonly MinMaxFloatContainer SignalAmplitude           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SignalAmplitude, 0f /* % */, 100f /* % */); // -> Min = 0 [%] * Max = 100 [%] * USignLv_PSD==String0
            internal static readonly MinMaxFloatContainer SignalQuality             = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SignalQuality, 0f /* % */, 100f /* % */); // -> Min = 0 [%] * Max = 100 [%] * tENC_QState{{t/0x00000002 / EQS_RELIABLE,EQS_QUESTIONABLE}{t/0x00000003 / EQS_RELIABLE,EQS_QUESTIONABLE,EQS_BAD}
            /// <summary>
            /// SNR and SCNR share -10..200. The negative floor admits ratios below zero on this
            /// scale.
            /// </summary>
            internal static readonly MinMaxFloatContainer SignalSNR                 = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SignalSNR, -10, 200); // -> Min = -10 * Max = 200 * No dependencies
            internal static readonly MinMaxFloatContainer SignalSCNR                = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SignalSCNR, -10, 200); // -> Min = -10 * Max = 200 * No dependencies
            /// <summary>
            /// Ceilings of 126 dB for amplitude variation and 254 µs for time variation. Both are
            /// whole numbers and exact as floats.
            /// </summary>
            internal static readonly MinMaxFloatContainer SignalVariAmp             = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SignalVariAmp, 0 /* dB */, 126 /* dB */); // -> Min = 0 [dB] * Max = 126 [dB] * No dependencies
            internal static readonly MinMaxFloatContainer SignalVariTime            = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_SignalVariTime, 0 /* us */, 254 /* us */); // -> Min = 0 [us] * Max = 254 [us] * No dependencies
            /// <summary>
            /// The absolute and relative PSD threshold spans are 0..3000 and 0..900. The Values
            /// defaults PsdSchwelleAbs 1848 and PsdSchwelleRel 200 lie inside them.
            /// </summary>
            internal static readonly MinMaxFloatContainer CalPsdThresholdAbs        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Cal_PSD_ThresholdAbs, 0, 3000); // -> Min = 0 * Max = 3000 * USig_PSDThreshold==0x00000002
            internal static readonly MinMaxFloatContainer CalPsdThresholdRel        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Cal_PSD_ThresholdRel, 0, 900); // -> Min = 0 * Max = 900 * USig_PSDThreshold==0x00000002
            /// <summary>
            /// Slope and offset calibrations are both symmetric spans: ±2 % and ±1 m/s.
            /// </summary>
            internal static readonly MinMaxFloatContainer CalPreProfileSlope        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Cal_PreProfileSlope, -2f /* % */, 2f /* % */); // -> Min = -2 % * Max = 2 % * No dependencies
            internal static readonly MinMaxFloatContainer CalPreProfileOffset       = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Cal_PreProfileOffset, -1f /* m/s */, 1f /* m/s */); // -> Min = -1 [m/s] * Max = 1 [m/s] * No dependencies
            internal static readonly MinMaxFloatContainer CalDSPWindowCorr          = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Cal_DSPWindowCorr, 0f /* [%] */, 3f /* [%] */); // -> Min = 0 [%] * Max = 3 [%] * No dependencies
            internal static readonly MinMaxFloatContainer CalLwTdispersion          = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Cal_LWTdispersion, 0, 1.5f); // -> Min = 0 * Max = 1.5 * No dependencies
            internal static readonly MinMaxFloatContainer CalChannelWichtung        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Cal_ChannelWichtung, 0.3f, 2f); // -> Min = 0.3 * Max = 2 * No dependencies
            /// <summary>
            /// 0.9..1.1 is a ±10 % band around a factor of 1. Neither 0.9 nor 1.1 is exact in
            /// binary.
            /// </summary>
            internal static readonly MinMaxFloatContainer CalLwtPipeCalibration     = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Cal_LwtPipeCalibration, 0.9f, 1.1f); // -> Min = 0.9 * Max = 1.1 * No dependencies
            /// <summary>
            /// Signed velocity span of ±100. FlowVelocityMax on the next line keeps the same
            /// ceiling but a floor of 0.
            /// </summary>
            internal static readonly MinMaxFloatContainer FlowVelocity              = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FlowVelocity, -100, 100); // -> Min = -100 * Max = 100 * No dependencies
            internal static readonly MinMaxFloatContainer FlowVelocityMax           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FlowVelocityMax, 0, 100); // -> Min = 0 * Max = 100 * No dependencies
            /// <summary>
            /// The low-cut ceiling is 0.2 m/s. The Values default FlowVelocLowCutPos of 0.025 lies
            /// inside this span.
            /// </summary>
            internal static readonly MinMaxFloatContainer FlowVelocityLowCut        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FlowVelocityLowCut, 0f /* m/s */, 0.2f /* m/s */); // -> Min = 0 [m/s] * Max = 0.2 [m/s] * No dependencies
            /// <summary>
            /// The four NT timing bounds are integer spans 0..9999 with separate ids.
            /// </summary>
            internal static readonly MinMaxIntContainer NtTTtoNtTimeout             = new MinMaxIntContainer(tExMinMaxBounds.tMMB_NT_TTtoNT_Timeout, 0, 9999); // -> Min = 0 * Max = 9999 * No dependencies
            internal static readonly MinMaxIntContainer NtNTtoTtTimeout             = new MinMaxIntContainer(tExMinMaxBounds.tMMB_NT_NTtoTT_Timeout, 0, 9999); // -> Min = 0 * Max = 9999 * No dependencies
            internal static readonly MinMaxIntContainer NtCheckTTfromNtTime         = new MinMaxIntContainer(tExMinMaxBounds.tMMB_NT_CheckTTfromNT_Time, 0, 9999); // -> Min = 0 * Max = 9999 * No dependencies
            internal static readonly MinMaxIntContainer NtKeepCheckingTime          = new MinMaxIntContainer(tExMinMaxBounds.tMMB_NT_KeepChecking_Time, 0, 9999); // -> Min = 0 * Max = 9999 * UsrLv_NTKeepChecking_BOL/0x00000001
            /// <summary>
            /// Same 0.001..20000 span as FluidDensity, but under its own HPI id.
            /// </summary>
            internal static readonly MinMaxFloatContainer HPISg                     = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_HPI_SG, 0.001f, 20000f); // -> Min = 0.001 * Max = 20000 * No dependencies
            internal static readonly MinMaxFloatContainer HPIApi                    = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_HPI_API, -10, 300); // -> Min = -10 * Max = 300 * No dependencies
            /// <summary>
            /// VCF and CPL share a 0.5..1.5 band around 1.
            /// </summary>
            internal static readonly MinMaxFloatContainer HPIVcf                    = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_HPI_VCF, 0.5f, 1.5f); // -> Min = 0.5 * Max = 1.5 * No dependencies
            internal static readonly MinMaxFloatContainer HPICpl                    = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_HPI_CPL, 0.5f, 1.5f); // -> Min = 0.5 * Max = 1.5 * No dependencies
            internal static readonly MinMaxFloatContainer HPISlopeApi               = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_HPI_SlopeAPI, -100, 100); // -> Min = -100 * Max = 100 * No dependencies
            internal static readonly MinMaxFloatContainer HPICaliFactor             = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_HPI_CaliFactor, 0f, 2f); // -> Min = 0 * Max = 2 * No dependencies
            /// <summary>
            /// 10 * 60 is a constant expression folded to 600 at compile time, so the stored max is
            /// 600.
            /// </summary>
            internal static readonly MinMaxIntContainer DampingTime                 = new MinMaxIntContainer(tExMinMaxBounds.tMMB_DampingTime, 0 /* sec */, 10 * 60 /* sec */); // -> Min = 0 [sec] * Max = 10 * 60 [sec]
            /// <summary>
            /// 100 * 60 folds to 6000, ten times DampingTime's ceiling.
            /// </summary>
            internal static readonly MinMaxIntContainer HPISlopeDamping             = new MinMaxIntContainer(tExMinMaxBounds.tMMB_HPISlopeDamping, 0, 100 * 60); // -> Min = 0 * Max = 100 * 60 * No dependencies
            /// <summary>
            /// Reuses the 1e12f ceiling, stored as 999999995904, with a floor of 0.
            /// </summary>
            internal static readonly MinMaxFloatContainer HPISlopeThreshold         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_HPISlopeThreshold, 0f, 1e12f); // -> Min = 0 * Max = 1000000000000 * BatchSlopeOnOff==0x00000001
            internal static readonly MinMaxIntContainer HPISlopeGlitchInterval      = new MinMaxIntContainer(tExMinMaxBounds.tMMB_HPISlopeGlitchInterval, 0 /* sec */, 20 * 60 /* sec */); // -> Min = 0 [sec] * Max = 1200 [sec] * BatchSlopeOnOff==0x00000001
            /// <summary>
            /// The field name and its tExMinMaxBounds id differ: this container is registered under
            /// tMMB_HPIMinDurationInterface. A blob item with that id lands here.
            /// </summary>
            internal static readonly MinMaxIntContainer HPISlopeStretchInterface    = new MinMaxIntContainer(tExMinMaxBounds.tMMB_HPIMinDurationInterface, 0, 60 * 60); // -> Min = 0 * Max = 3600 * Enum_HPIGetMeasMode==HPIMaMo_Interf_Extd
            /// <summary>
            /// Integer span 0..600.
            /// </summary>
            internal static readonly MinMaxIntContainer ProcErrorDelay              = new MinMaxIntContainer(tExMinMaxBounds.tMMB_ProcErrorDelay, 0, 600); // -> Min = 0 * Max = 600 * No dependencies
            /// <summary>
            /// The three alarm timing bounds each allow 0..60 seconds as floats.
            /// </summary>
            internal static readonly MinMaxFloatContainer AlarmGlitchInterval       = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_AlarmGlitchInterval, 0f /* sec */, 60f /* sec */); // -> Min = 0 [sec] * Max = 60 [sec] * No dependencies
            internal static readonly MinMaxFloatContainer AlarmHoldInterval         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_AlarmHoldInterval, 0f /* sec */, 60f /* sec */); // -> Min = 0 [sec] * Max = 60 [sec] * No dependencies
            internal static readonly MinMaxFloatContainer AlarmFailDelay            = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_AlarmFailDelay, 0f /* sec */, 60f /* sec */); // -> Min = 0 [sec] * Max = 60 [sec] * No dependencies
            /// <summary>
            /// Written as 60f * 12 * 60, the product is computed in float. 43200 is an exact float,
            /// so no rounding occurs.
            /// </summary>
            internal static readonly MinMaxFloatContainer LoggerStoragerate         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Logger_Storagerate, 1f /* sec */, 60f * 12 * 60 /* sec */); // -> Min = 1 [sec] * Max = 43200 [sec] * LOG_ChannelUse!=3
            internal static readonly MinMaxFloatContainer LoggerStoragerateTrgNotActive = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Logger_StoragerateTrgNotActive, 1, 60 * 12 * 60); // -> Min = 1 * Max = 43200 * LOG_ChannelUse!=3
            /// <summary>
            /// Span 0.01..1. The Values default LogStrorageRateFastFood of 0.05 lies inside it.
            /// </summary>
            internal static readonly MinMaxFloatContainer LoggerFastFoodStorageRate = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Logger_FastFoodStorageRate, 0.01f, 1f); // -> Min = 0.01 * Max = 1 * LOG_ChannelUse!=3
            internal static readonly MinMaxFloatContainer LoggerPreTriggerStorageTime = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Logger_PreTriggerStorageTime, 0 /* sec */, 60f * 10f /* sec */); // -> Min = 0 [sec] * Max = 600 [sec] * LOG_ChannelUse!=3
            internal static readonly MinMaxFloatContainer LoggerPostTriggerStorageTime = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Logger_PostTriggerStorageTime, 0 /* sec */, 60f * 60f /* sec */); // -> Min = 0 [sec] * Max = 3600 [sec] * LOG_ChannelUse!=3
            /// <summary>
            /// DisplayToggle and TotalizerTimeout are integer spans with a floor of 1, so 0 lies
            /// below both.
            /// </summary>
            internal static readonly MinMaxIntContainer DisplayToggle             = new MinMaxIntContainer(tExMinMaxBounds.tMMB_DisplayToggle, 1, 10); // -> Min = 1 * Max = 10 * No dependencies
            internal static readonly MinMaxIntContainer TotalizerTimeout          = new MinMaxIntContainer(tExMinMaxBounds.tMMB_TotalizerTimeout, 1, 60); // -> Min = 1 * Max = 60 * No dependencies
            /// <summary>
            /// Integer precision span 0..5. The Values default UserValPrecisionAuto of 2 lies
            /// inside it.
            /// </summary>
            internal static readonly MinMaxIntContainer RealUserValPrecision      = new MinMaxIntContainer(tExMinMaxBounds.tMMB_RealUserValPrecision, 0, 5); // -> Min = 0 * Max = 5 * No dependencies
            /// <summary>
            /// 65535 is ushort.MaxValue. A floor of 1 keeps port 0 outside, and the Values default
            /// TcpDefaultPort of 50001 lies inside.
            /// </summary>
            internal static readonly MinMaxIntContainer CommIpPort                = new MinMaxIntContainer(tExMinMaxBounds.tMMB_COMM_IpPort, 1, 65535); // -> Min = 1 * Max = 65535 * No dependencies
            /// <summary>
            /// The device-address spans differ per bus: standard 1..254, BACnet and Modbus 1..127,
            /// PA 0..126, M-Bus 0..250. Each Values address default checks against its own line.
            /// </summary>
            internal static readonly MinMaxIntContainer CommDevAdrStandard        = new MinMaxIntContainer(tExMinMaxBounds.tMMB_COMM_DevAdrStandard, 1, 254); // -> Min = 1 * Max = 254 * No dependencies
            internal static readonly MinMaxIntContainer CommDevAdrBacnet          = new MinMaxIntContainer(tExMinMaxBounds.tMMB_COMM_DevAdrBacnet, 1, 127); // -> Min = 1 * Max = 127 * No dependencies
            internal static readonly MinMaxIntContainer CommDevAdrModbus          = new MinMaxIntContainer(tExMinMaxBounds.tMMB_COMM_DevAdrModbus, 1, 127); // -> Min = 1 * Max = 127 * No dependencies
            internal static readonly MinMaxIntContainer CommDevAdrPa              = new MinMaxIntContainer(tExMinMaxBounds.tMMB_COMM_DevAdrPA, 0, 126); // -> Min = 0 * Max = 126 * No dependencies
            internal static readonly MinMaxIntContainer CommDevAdrMbus            = new MinMaxIntContainer(tExMinMaxBounds.tMMB_COMM_DevAdrMBUS, 0, 250); // -> Min = 0 * Max = 250 * No dependencies
            /// <summary>
            /// 4194302 equals 2^22 - 2. The Values default BacNetDeviceInstance of 457000 lies
            /// inside.
            /// </summary>
            internal static readonly MinMaxIntContainer CommBacNetDeviceInstance  = new MinMaxIntContainer(tExMinMaxBounds.tMMB_COMM_BacNetDeviceInstance, 0, 4194302); // -> Min = 0 * Max = 4194302 * No dependencies
            /// <summary>
            /// MaxMaster is 0..127 and MaxInfoFrames is 1..9. The Values defaults 10 and 9 fall
            /// inside, with 9 at the top.
            /// </summary>
            internal static readonly MinMaxIntContainer CommBacNetMaxMaster       = new MinMaxIntContainer(tExMinMaxBounds.tMMB_COMM_BacNetMaxMaster, 0, 127); // -> Min = 0 * Max = 127 * No dependencies
            internal static readonly MinMaxIntContainer CommBacNetMaxInfoFrames   = new MinMaxIntContainer(tExMinMaxBounds.tMMB_COMM_BacNetMaxInfoFrames, 1, 9); // -> Min = 1 * Max = 9 * No dependencies
            /// <summary>
            /// Every pipe geometry bound uses the 15.000001f ceiling, one float step above 15. The
            /// floors differ: 0.00001 for coating and lining, 0.0012 outer, 0.000001 wall and 0.001
            /// inner.
            /// </summary>
            internal static readonly MinMaxFloatContainer PipeCoatingThickness      = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_CoatingThickness, 0.00001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.00001 [m] * Max = 15.000001 [m] * IT_W3{{t/0x00000007 / tIT3_Preset{t/0x00000001}{t/0x00000009 / tIT3_User{t/0x00000001}
            internal static readonly MinMaxFloatContainer PipeOuterDiameter         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_OuterDiameter, 0.0012f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.0012 [m] * Max = 15.000001 [m] * IT_W3{{t/0x00000007 / tIT3_Preset{t/0x00000001}{t/0x00000009 / tIT3_User{t/0x00000001}
            internal static readonly MinMaxFloatContainer PipeWallThickness         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_WallThickness, 0.000001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.000001 [m] * Max = 15.000001 [m] * IT_W3{{t/0x00000007 / tIT3_Preset{t/0x00000001}{t/0x00000009 / tIT3_User{t/0x00000001}
            internal static readonly MinMaxFloatContainer PipeLiningThickness       = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_LiningThickness, 0.00001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.00001 [m] * Max = 15.000001 [m] * IT_W3{{t/0x00000007 / tIT3_Preset{t/0x00000001}{t/0x00000009 / tIT3_User{t/0x00000001}
            internal static readonly MinMaxFloatContainer PipeInnerDiameter         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_InnerDiameter, 0.001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.001 [m] * Max = 15.000001 [m] * IT_W3{{t/0x00000007 / tIT3_Preset{t/0x00000001}{t/0x00000009 / tIT3_User{t/0x00000001}
            /// <summary>
            /// The IDM limit bound starts at 0, while the per-frequency default bounds below start
            /// at 0.1 or less.
            /// </summary>
            internal static readonly MinMaxFloatContainer PipeIdmLimitCfg           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDMLimit_Cfg, 0, 15.000001f); // -> Min = 0 * Max = 15.000001 * UsrLevel_ShowIDMSettings!=0x00000000
            /// <summary>
            /// The default IDM floors step down with frequency: 0.1 from 100 to 500 kHz, then 0.05
            /// at 1 MHz, about 0.02, about 0.01, and 0.006 at 8 MHz. The IDMmin defaults in Values
            /// sit at or above each floor.
            /// </summary>
            internal static readonly MinMaxFloatContainer PipeIdmDefault100KHz      = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_Default_100kHz, 0.1f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.1 [m] * Max = 15.000001 [m] * UsrLevel_ShowIDMSettings!=0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmDefault150KHz      = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_Default_150kHz, 0.1f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.1 [m] * Max = 15.000001 [m] * UsrLevel_ShowIDMSettings!=0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmDefault200KHz      = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_Default_200kHz, 0.1f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.1 [m] * Max = 15.000001 [m] * UsrLevel_ShowIDMSettings!=0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmDefault300KHz      = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_Default_300kHz, 0.1f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.1 [m] * Max = 15.000001 [m] * UsrLevel_ShowIDMSettings!=0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmDefault500KHz      = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_Default_500kHz, 0.1f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.1 [m] * Max = 15.000001 [m] * UsrLevel_ShowIDMSettings!=0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmDefault_1MHz       = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_Default_1MHz, 0.05f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.05 [m] * Max = 15.000001 [m] * UsrLevel_ShowIDMSettings!=0x00000000
            /// <summary>
            /// 0.020000001f is one float step above 0.02f: 0.02f stores as about 0.0199999996, this
            /// literal as about 0.0200000014. Writing 0.02f instead would lower the stored floor
            /// slightly.
            /// </summary>
            internal static readonly MinMaxFloatContainer PipeIdmDefault_2MHz       = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_Default_2MHz, 0.020000001f, 15.000001f); // -> Min = 0.02 * Max = 15.000001 * UsrLevel_ShowIDMSettings!=0x00000000
            /// <summary>
            /// 0.010000001f is likewise one float step above 0.01f, about 0.0100000007 instead of
            /// 0.0099999998. The Values default IDMmin4Mhz uses the same literal, so the two
            /// compare equal.
            /// </summary>
            internal static readonly MinMaxFloatContainer PipeIdmDefault4Mhz        = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_Default_4Mhz, 0.010000001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.01 [m] * Max = 15.000001 [m] * UsrLevel_ShowIDMSettings!=0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmDefault_8MHz       = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_Default_8MHz, 0.006f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.006 [m] * Max = 15.000001 [m] * UsrLevel_ShowIDMSettings!=0x00000000
            /// <summary>
            /// All eight user IDM bounds share a floor of 0.001 and the 15.000001f ceiling, with
            /// one id per frequency.
            /// </summary>
            internal static readonly MinMaxFloatContainer PipeIdmUser100KHz         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_User_100kHz, 0.001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.001 [m] * Max = 15.000001 [m] * IDM_100_SetCount==0x00000000/0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmUser150KHz         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_User_150kHz, 0.001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.001 [m] * Max = 15.000001 [m] * IDM_150_SetCount==0x00000000/0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmUser200KHz         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_User_200kHz, 0.001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.001 [m] * Max = 15.000001 [m] * IDM_200_SetCount==0x00000000/0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmUser300KHz         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_User_300kHz, 0.001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.001 [m] * Max = 15.000001 [m] * IDM_300_SetCount==0x00000000/0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmUser500KHz         = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_User_500kHz, 0.001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.001 [m] * Max = 15.000001 [m] * IDM_500_SetCount==0x00000000/0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmUser_1MHz          = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_User_1MHz, 0.001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.001 [m] * Max = 15.000001 [m] * IDM_1000_SetCount==0x00000000/0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmUser_2MHz          = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_User_2MHz, 0.001f, 15.000001f); // -> Min = 0.001 * Max = 15.000001 * IDM_2000_SetCount==0x00000000/0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmUser4Mhz           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_User_4Mhz, 0.001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.001 [m] * Max = 15.000001 [m] * IDM_4000_SetCount==0x00000000/0x00000000
            internal static readonly MinMaxFloatContainer PipeIdmUser_8MHz          = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Pipe_IDM_User_8MHz, 0.001f /* [m] */, 15.000001f /* [m] */); // -> Min = 0.001 [m] * Max = 15.000001 [m] * IDM_8000_SetCount==0x00000000/0x00000000
            /// <summary>
            /// Bulk factor span 0..100, and both absorption coefficients 0..1 as floats.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidBulkFactor           = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidBulkFactor, 0, 100); // -> Min = 0 * Max = 100 * No dependencies
            internal static readonly MinMaxFloatContainer FluidAbsorbtionsMaxCoeff  = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidAbsorptionsMaxCoeff, 0, 1); // -> Min = 0 * Max = 1 * No dependencies
            internal static readonly MinMaxFloatContainer FluidAbsorbtionsMaxCoeffFRQ = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidAbsorptionsMaxCoeffFRQ, 0, 1); // -> Min = 0 * Max = 1 * No dependencies
            /// <summary>
            /// Span 0..1 under the HPI post-stretching id.
            /// </summary>
            internal static readonly MinMaxFloatContainer HPIInterfacePostStretching  = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_HPI_InterfacePostStretching, 0, 1); // -> Min (if IndType != Neutral) = 0 * Max = 1 * No dependencies
            /// <summary>
            /// float.MinValue..float.MaxValue covers every finite float, so no finite value lies
            /// outside. The same holds for Humidity and Symmetry on the next lines.
            /// </summary>
            internal static readonly MinMaxFloatContainer FluidRefractionIndexDiff    = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_FluidRefractionIndexDiff, float.MinValue, float.MaxValue); // -> Min = -340282346638528860000000000000000000000 * Max = 340282346638528860000000000000000000000 * No dependencies
            internal static readonly MinMaxFloatContainer Humidity                    = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Humidity, float.MinValue, float.MaxValue); // -> Min = -340282346638528860000000000000000000000 * Max = 340282346638528860000000000000000000000 * No dependencies
            internal static readonly MinMaxFloatContainer Symmetry                    = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Symmetry, float.MinValue, float.MaxValue); // -> Min = -340282346638528860000000000000000000000 * Max = 340282346638528860000000000000000000000 * No dependencies
            /// <summary>
            /// ViscGrade has a floor of 1; Salinity and DryMatter start at 0.
            /// </summary>
            internal static readonly MinMaxFloatContainer ViscGrade                   = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_ViscGrade, 1, 1000); // -> Min = 1 * Max = 1000 * No dependencies
            internal static readonly MinMaxFloatContainer Salinity                    = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_Salinity, 0, 300); // -> Min = 0 * Max = 300 * No dependencies
            internal static readonly MinMaxFloatContainer DryMatter                   = new MinMaxFloatContainer(tExMinMaxBounds.tMMB_DryMatter, 0, 100); // -> Min = 0 * Max = 100 * No dependencies
            /// <summary>
            /// The three integer bounds share names with a Usages entry and a Values entry. Each
            /// lives in its own collection with its own id enum, so a blob for one kind doesn't
            /// touch the others.
            /// </summary>
            internal static readonly MinMaxIntContainer CareBootInterval              = new MinMaxIntContainer(tExMinMaxBounds.tMMB_CareBootInterval, 60, 36000); // -> Min = 60 * Max = 36000 * No dependencies
            internal static readonly MinMaxIntContainer FastFoodAdaption              = new MinMaxIntContainer(tExMinMaxBounds.tMMB_FastFoodAdaption, 10, 50000); // -> Min = 10 * Max = 50000 * No dependencies
            internal static readonly MinMaxIntContainer StayOnChannel                 = new MinMaxIntContainer(tExMinMaxBounds.tMMB_StayOnChannel, 1, 10); // -> Min = 1 * Max = 10 * No dependencies
            /// <summary>
            /// Generic bounds built without a tExMinMaxBounds id, unlike every field above. Their
            /// ranges come from fixed literals or from the numeric type's own limits.
            /// </summary>
            internal static class User
            {
                /// <summary>
                /// Builds a fresh container on every call rather than caching one, so the upper
                /// limit reflects the GPP's unit list at the moment of the call. The false third
                /// argument differs from the true used by the static fields below.
                /// </summary>
                internal static IMinMaxContainer<uint> CreateGppUnitContainer(GPP gpp)
                {
                    // The max is the unit count minus one, a zero-based index: 5 units give 0..4.
                    // The subtraction is done in uint, so with a count of 0 it wraps in the
                    // default unchecked context to uint.MaxValue.
                    return new CustomMinMaxContainer<uint>(0, (uint)Definitions.Units.GetGPPUnits(gpp).Count - 1, false);
                }
                /// <summary>
                /// Bit spans 0..1 in a byte container. Byte, UnsignedShort, UnsignedInt and Int
                /// span their type's full range, so any value of that type lies inside;
                /// IntPercentage narrows int to 0..100.
                /// </summary>
                internal static readonly CustomMinMaxContainer<byte> Bit                = new CustomMinMaxContainer<byte>(0, 1, true);
                internal static readonly CustomMinMaxContainer<byte> Byte               = new CustomMinMaxContainer<byte>(byte.MinValue, byte.MaxValue, true);
                internal static readonly CustomMinMaxContainer<ushort> UnsignedShort    = new CustomMinMaxContainer<ushort>(ushort.MinValue, ushort.MaxValue, true);
                internal static readonly CustomMinMaxContainer<uint> UnsignedInt        = new CustomMinMaxContainer<uint>(uint.MinValue, uint.MaxValue, true);
                internal static readonly CustomMinMaxContainer<int> Int                 = new CustomMinMaxContainer<int>(int.MinValue, int.MaxValue, true);
                internal static readonly CustomMinMaxContainer<int> IntPercentage       = new CustomMinMaxContainer<int>(0, 100, true);
            }
        }

        /// <summary>
        /// Pairs each tFactoryDefaultUsages id with an initial EUsage.
        /// ApplyFactoryDefaultUsageFromfluxus matches blob items against these ids. GetDefaultUsage
        /// picks among such a container and two shared constants.
        /// </summary>
        internal static class Usages
        {
            /// <summary>
            /// Maps a stored usage code to a default container. EnumUsageOnDefault gives the shared
            /// On constant and EnumUsageOffDefault the shared Off constant. Every other code leaves
            /// the container's own AsEUsage view, which is assigned first.
            /// </summary>
            internal static IDefaultContainer<EUsage> GetDefaultUsage(uint currentValue, UsageDefaultContainer lordeNoDefaultContainer)
            {
                IDefaultContainer<EUsage> res = lordeNoDefaultContainer.AsEUsage;
                // Casting a uint to the enum never throws, and an undefined number matches no
                // case. For example, a currentValue outside tEnumUsage falls through and returns
                // lordeNoDefaultContainer.AsEUsage.
                switch ((tEnumUsage)currentValue)
                {
                    case tEnumUsage.EnumUsageOnDefault:
                        // Returns the same shared instance for every usage that holds this code,
                        // whatever lordeNoDefaultContainer was passed.
                        res = defaultOn;
                        break;
                    case tEnumUsage.EnumUsageOffDefault:
                        res = defaultOff;
                        break;
                }
                return res;
            }
            /// <summary>
            /// These two constants come before the UsageDefaultContainer fields, and static fields
            /// initialize in textual order, so they exist first. GetDefaultUsage reads them only
            /// when called.
            /// </summary>
            internal static readonly IDefaultContainer<EUsage> defaultOff = new CustomDefaultContainer<EUsage>(EUsage.Off);
            internal static readonly IDefaultContainer<EUsage> defaultOn = new CustomDefaultContainer<EUsage>(EUsage.On);
            /// <summary>
            /// The EUsage argument is the initial state; an applied blob may replace it.
            /// ApplyFactoryDefaultUsageFromfluxus resets every container here to unknown before
            /// applying, so only ids present in the blob get a known state afterwards.
            /// </summary>
            internal static readonly UsageDefaultContainer SwiftDamping                         = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_SwiftDamping, EUsage.On);
            internal static readonly UsageDefaultContainer DynamicDamping                       = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_DynamicDamping, EUsage.Off);
            internal static readonly UsageDefaultContainer MultiPointCalibration                = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_MultiPointCalibration, EUsage.Off);
            internal static readonly UsageDefaultContainer DspHwCheck                           = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_DspHWCheck, EUsage.Off);
            internal static readonly UsageDefaultContainer SmallPipePerLambda                   = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_SmallPipePerLambda, EUsage.On);
            internal static readonly UsageDefaultContainer KVRPipeCorr                          = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_KVRPipeCorr, EUsage.On);
            internal static readonly UsageDefaultContainer LambWaveAdvance                      = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_LambWaveAdvance, EUsage.On);
            internal static readonly UsageDefaultContainer AlphaCorrection                      = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_AlphaCorrection, EUsage.On);
            internal static readonly UsageDefaultContainer AlphaCorrWithWedgeTemp               = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_AlphaCorrWithWedgeTemp, EUsage.On);
            internal static readonly UsageDefaultContainer SteamInInlet                         = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_SteamInInlet, EUsage.On);
            /// <summary>
            /// EUsage.FactoryDefault appears on six entries: GasMeasure, HPIMeasure, PigDetection,
            /// HpIalwaysDetectFluid, HPIDetectFluidAfterNewBatch and EmptyPipeDetectActivate. The
            /// rest start On or Off.
            /// </summary>
            internal static readonly UsageDefaultContainer GasMeasure                           = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_GasMeasure, EUsage.FactoryDefault);
            internal static readonly UsageDefaultContainer HPIMeasure                           = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_HPIMeasure, EUsage.FactoryDefault);
            internal static readonly UsageDefaultContainer PigDetection                         = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_PigDetection, EUsage.FactoryDefault);
            internal static readonly UsageDefaultContainer EmptyPipeDetectionEnable             = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_EmptyPipeDetectionEnable, EUsage.Off);
            internal static readonly UsageDefaultContainer DSPTurbulentMode                     = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_DSPTurbulentMode, EUsage.Off);
            internal static readonly UsageDefaultContainer NoiseTrek                            = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_NoiseTrek, EUsage.Off);
            internal static readonly UsageDefaultContainer TempDiffLowCut                       = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_TempDiffLowCut, EUsage.Off);
            internal static readonly UsageDefaultContainer HpIalwaysDetectFluid                 = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_HPIalwaysDetectFluid, EUsage.FactoryDefault);
            internal static readonly UsageDefaultContainer HPIDetectFluidAfterNewBatch          = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_HPIDetectFluidAfterNewBatch, EUsage.FactoryDefault);
            internal static readonly UsageDefaultContainer GainToInvalid                        = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_GainToInvalid, EUsage.Off);
            internal static readonly UsageDefaultContainer Psd                                  = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_PSD, EUsage.On);
            internal static readonly UsageDefaultContainer ProfileCorr                          = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_ProfileCorr, EUsage.On);
            internal static readonly UsageDefaultContainer MaxFlowVelocity                      = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_MaxFlowVelocity, EUsage.Off);
            internal static readonly UsageDefaultContainer CutOffFlow                           = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_CutOffFlow, EUsage.On);
            internal static readonly UsageDefaultContainer GainDamping                          = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_GainDamping, EUsage.On);
            internal static readonly UsageDefaultContainer TransTimeStats                       = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_TransTimeStats, EUsage.Off);
            internal static readonly UsageDefaultContainer Sound2Temp                           = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_Sound2Temp, EUsage.Off);
            internal static readonly UsageDefaultContainer VeryLowFlow                          = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_VeryLowFlow, EUsage.Off);
            internal static readonly UsageDefaultContainer WindowAdjust                         = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_WindowAdjust, EUsage.Off);
            internal static readonly UsageDefaultContainer SiCNR                                = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_SiCNR, EUsage.On);
            internal static readonly UsageDefaultContainer TlMaxMean                            = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_tL_MaxMean, EUsage.Off);
            internal static readonly UsageDefaultContainer TransmEnergyFixedHi                  = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_TransmEnergyFixedHi, EUsage.Off);
            /// <summary>
            /// The only entry built from the UsageDefaultContainerNotSynchronizing subclass. Its
            /// field type is still the base UsageDefaultContainer, so lookups and the apply loop
            /// treat it like the others.
            /// </summary>
            internal static readonly UsageDefaultContainer DSPUserThreshold                     = new UsageDefaultContainerNotSynchronizing(tFactoryDefaultUsages.tFDU_DSPThreshold, EUsage.Off);
            internal static readonly UsageDefaultContainer DSPWindowCorr                        = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_DSPWindowCorr, EUsage.Off);
            internal static readonly UsageDefaultContainer LWTDispersion                        = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_LWT_Dispersion, EUsage.Off);
            internal static readonly UsageDefaultContainer LwtPipeWallCalibration               = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_LwtPipeWallCalibration, EUsage.Off);
            internal static readonly UsageDefaultContainer PreProfileCalibration                = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_PreProfileCalibration, EUsage.Off);
            internal static readonly UsageDefaultContainer ChannelWeighting                     = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_ChannelWichtung, EUsage.Off);
            internal static readonly UsageDefaultContainer FluidSoundSpeedCorr                  = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_FluidSoundSpeedCorr, EUsage.Off);
            internal static readonly UsageDefaultContainer FlowVelocityCorr                     = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_FlowVelocityCorr, EUsage.Off);
            internal static readonly UsageDefaultContainer ReynFactorCorr                       = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_ReynFactorCorr, EUsage.Off);
            internal static readonly UsageDefaultContainer KnzFinalCorr                         = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_KNZFinalCorr, EUsage.Off);
            internal static readonly UsageDefaultContainer AnalyticCorrection                   = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_AnalyticCorrection, EUsage.Off);
            internal static readonly UsageDefaultContainer EmptyPipeDetectActivate              = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_EmptyPipeDetectActivate, EUsage.FactoryDefault);
            internal static readonly UsageDefaultContainer LambWaveZweiPunktNull                = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_LambWaveZweiPunktNull, EUsage.On);
            internal static readonly UsageDefaultContainer HPiForceExtOnlyIfBatchIsStable       = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_HPIForceExtOnlyIfBatchIsStable, EUsage.On);
            internal static readonly UsageDefaultContainer AnaAllowKeepLastValue                = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_AnaAllowKeepLastValue, EUsage.Off);
            internal static readonly UsageDefaultContainer NoiseTrekParallelBeam                = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_NoiseTrekParallelBeam, EUsage.Off);
            internal static readonly UsageDefaultContainer UserMenuFlatMenu                     = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_UserMenu_FlatMenu, EUsage.Off);
            internal static readonly UsageDefaultContainer UserMenuMeasPointView                = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_UserMenu_MeasPointView, EUsage.Off);
            /// <summary>
            /// CareBootInterval, FastFoodAdaption, StayOnChannel and TimeOutTotalizing also exist
            /// in Values, and three of them in MinMax. Each of these is a separate object, matched
            /// by its own tFactoryDefaultUsages id.
            /// </summary>
            internal static readonly UsageDefaultContainer CareBootInterval                     = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_CareBootInterval, EUsage.Off);
            internal static readonly UsageDefaultContainer FastFoodAdaption                     = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_FastFoodAdaption, EUsage.Off);
            internal static readonly UsageDefaultContainer StayOnChannel                        = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_StayOnChannel, EUsage.Off);
            internal static readonly UsageDefaultContainer TimeOutTotalizing                    = new UsageDefaultContainer(tFactoryDefaultUsages.tFDU_TimeOutTotalizing, EUsage.On);
        }
        /// <remarks>Divided into MinMax, Usages and Values - in order to provide for a more efficient lookup on parsing.</remarks>
        internal static class Values
        {
            /// <summary>
            /// Each value default pairs a tFactoryDefaultValues id with a float or int default.
            /// ApplyFactoryDefaultValueFromFluxus matches blob items on that id. Entries whose id
            /// is missing from a blob keep their current value.
            /// </summary>
            internal static readonly FloatValueDefault NormTemperatureGas           = new FloatValueDefault(tFactoryDefaultValues.tFDV_NormTemperature_GAS, 0); // -> 0 [°C]
            /// <summary>
            /// 1.01325f is not exact in binary and is stored as the nearest float. The gas,
            /// analytic and HPI pressure defaults use the same literal.
            /// </summary>
            internal static readonly FloatValueDefault NormPressureGas              = new FloatValueDefault(tFactoryDefaultValues.tFDV_NormPressure_GAS, 1.01325f); // -> 1.01325 [Bar]
            internal static readonly FloatValueDefault NormTemperatureAna           = new FloatValueDefault(tFactoryDefaultValues.tFDV_NormTemperature_ANA, 20); // -> 20 [°C]
            internal static readonly FloatValueDefault NormPressureAna              = new FloatValueDefault(tFactoryDefaultValues.tFDV_NormPressure_ANA, 1.01325f); // -> 1.01325 [Bar]
            /// <summary>
            /// 15.555556f is stored as the nearest float and differs from the 0 °C gas default and
            /// the 20 °C analytic default above.
            /// </summary>
            internal static readonly FloatValueDefault NormTemperatureHPI           = new FloatValueDefault(tFactoryDefaultValues.tFDV_NormTemperature_HPI, 15.555556f /* [°C] */); // -> 15.555556 [°C]
            internal static readonly FloatValueDefault NormPressureHPI              = new FloatValueDefault(tFactoryDefaultValues.tFDV_NormPressure_HPI, 1.01325f /* Bar */); // -> 1.01325 [Bar]
            internal static readonly IntValueDefault TimeOutTotalizing              = new IntValueDefault(tFactoryDefaultValues.tFDV_TimeOutTotalizing, 30); // -> 30 [sec]
            /// <summary>
            /// The liquid and gas defaults are 100 and 50, so the gas value is half the liquid one.
            /// </summary>
            internal static readonly FloatValueDefault CFluidRangeThatsAutowinLiq   = new FloatValueDefault(tFactoryDefaultValues.tFDV_CFluidRangeThatsAUTOWIN_LIQ, 100f); // -> 100 [°C]
            internal static readonly FloatValueDefault CFluidRangeThatsAutowinGas   = new FloatValueDefault(tFactoryDefaultValues.tFDV_CFluidRangeThatsAUTOWIN_GAS, 50f); // -> 50 [°C]
            internal static readonly FloatValueDefault CalPreProfSlopeSmallerIsOff  = new FloatValueDefault(tFactoryDefaultValues.tFDV_CAL_PreProfSlopeSmallerIsOFF, 0.01f); // -> 0.01 * UsrLv_CAL_PreProfileMessung==0x00000001
            /// <summary>
            /// ReynMinLimit 1000 lies below ReynMaxLimit 3000, and both lie inside the 0..10000
            /// spans of FluidRenyoldMin and FluidRenyoldMax.
            /// </summary>
            internal static readonly FloatValueDefault ReynMinLimit                 = new FloatValueDefault(tFactoryDefaultValues.tFDV_ReynMinLimit, 1000); // -> 1000 * UsrLv_ReynSwitchOnOff!=0x00000000
            internal static readonly FloatValueDefault ReynMaxLimit                 = new FloatValueDefault(tFactoryDefaultValues.tFDV_ReynMaxLimit, 3000); // -> 3000 * UsrLv_ReynExternSwitch==0x00000000
            internal static readonly FloatValueDefault LaminarKalfaktor             = new FloatValueDefault(tFactoryDefaultValues.tFDV_LaminarKalfaktor, 0.75f); // -> 0.75 * UsrLv_ReynSwitchOnOff!=0x00000000
            internal static readonly IntValueDefault LtiTypeOfInterpolation         = new IntValueDefault(tFactoryDefaultValues.tFDV_LTI_TypeOfInterpolation, 0); // -> 0 * UsrLv_RSC7_Temp_Interpolation==0x00000003
            /// <summary>
            /// Both PSD thresholds fall inside their MinMax spans: 1848 in 0..3000 and 200 in
            /// 0..900.
            /// </summary>
            internal static readonly FloatValueDefault PsdSchwelleAbs               = new FloatValueDefault(tFactoryDefaultValues.tFDV_PSD_SchwelleABS, 1848); // -> 1848 * USig_PSDThreshold==0x00000002
            internal static readonly FloatValueDefault PsdSchwelleRel               = new FloatValueDefault(tFactoryDefaultValues.tFDV_PSD_SchwelleREL, 200); // -> 200 * USig_PSDThreshold==0x00000002
            /// <summary>
            /// The positive and negative velocity defaults are mirrored: ±0.025 for the low cut and
            /// ±10 for the maximum. The negative ones are stored as negative numbers, even though
            /// their trailing comments quote magnitudes.
            /// </summary>
            internal static readonly FloatValueDefault FlowVelocLowCutPos           = new FloatValueDefault(tFactoryDefaultValues.tFDV_FlowVelocLowCutPOS, 0.025f /* [m/s] */); // -> 0.025 [m/s]
            internal static readonly FloatValueDefault FlowVelocLowCutNeg           = new FloatValueDefault(tFactoryDefaultValues.tFDV_FlowVelocLowCutNEG, -0.025f); // -> 0.025 [m/s] (Inverted positive value)
            internal static readonly FloatValueDefault FlowVelocMaxPos              = new FloatValueDefault(tFactoryDefaultValues.tFDV_FlowVelocMaxPOS, 10); // -> 10 [m/s]
            internal static readonly FloatValueDefault FlowVelocMaxNeg              = new FloatValueDefault(tFactoryDefaultValues.tFDV_FlowVelocMaxNEG, -10); //-> 10 [m/s]
            internal static readonly FloatValueDefault ThermalLowCut                = new FloatValueDefault(tFactoryDefaultValues.tFDV_ThermalLowCut, 1); // -> 1 * UsrLv_ThermLowCutActivate==0x00000001
            /// <summary>
            /// The serial defaults are plain integers stored as given. RS232, FieldBus and Refracto
            /// share 8/3/1/1, Debug differs only in bauds (13), Modbus and M-Bus use parity 2, and
            /// BacNet uses bauds 10.
            /// </summary>
            internal static readonly IntValueDefault ComDebugBauds                  = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_Debug_Bauds, 13); // -> 13
            internal static readonly IntValueDefault ComDebugDataBits               = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_Debug_DataBits, 3); // -> 3
            internal static readonly IntValueDefault ComDebugParity                 = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_Debug_Parity, 1); // -> 1
            internal static readonly IntValueDefault ComDebugStopbits               = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_Debug_Stopbits, 1); // -> 1
            internal static readonly IntValueDefault ComRS232Bauds                  = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_RS232_Bauds, 8); // -> 8
            internal static readonly IntValueDefault ComRS232DataBits               = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_RS232_DataBits, 3); // -> 3
            internal static readonly IntValueDefault ComRS232Parity                 = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_RS232_Parity, 1); // -> 1
            internal static readonly IntValueDefault ComRS232Stopbits               = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_RS232_Stopbits, 1); // -> 1
            internal static readonly IntValueDefault ComFieldBusBauds               = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_FieldBus_Bauds, 8); // -> 8
            internal static readonly IntValueDefault ComFieldBusDataBits            = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_FieldBus_DataBits, 3); // -> 3
            internal static readonly IntValueDefault ComFieldBusParity              = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_FieldBus_Parity, 1); // -> 1
            internal static readonly IntValueDefault ComFieldBusStopbits            = new IntValueDefault(tFactoryDefaultValues.tFDV_COM_FieldBus_Stopbits, 1); // -> 1
            /// <summary>
            /// FieldBus and Modbus device addresses both default to 1, which lies inside their
            /// MinMax spans (1..254 and 1..127).
            /// </summary>
            internal static readonly IntValueDefault FieldBusDeviceAdr              = new IntValueDefault(tFactoryDefaultValues.tFDV_FieldBusDeviceAdr, 1); // -> 1
            internal static readonly IntValueDefault ModbusDevAdr                   = new IntValueDefault(tFactoryDefaultValues.tFDV_MODBUS_DevAdr, 1); // -> 1
            internal static readonly IntValueDefault ModbusBauds                    = new IntValueDefault(tFactoryDefaultValues.tFDV_MODBUS_Bauds, 8); // -> 8
            internal static readonly IntValueDefault ModbusDataBits                 = new IntValueDefault(tFactoryDefaultValues.tFDV_MODBUS_DataBits, 3); // -> 3
            internal static readonly IntValueDefault ModbusParity                   = new IntValueDefault(tFactoryDefaultValues.tFDV_MODBUS_Parity, 2); // -> 2
            internal static readonly IntValueDefault ModbusStopBits                 = new IntValueDefault(tFactoryDefaultValues.tFDV_MODBUS_StopBits, 1); // -> 1
            internal static readonly IntValueDefault BacNetDevAdr                   = new IntValueDefault(tFactoryDefaultValues.tFDV_BacNet_DevAdr, 1); // -> 1
            internal static readonly IntValueDefault BacNetBauds                    = new IntValueDefault(tFactoryDefaultValues.tFDV_BacNet_Bauds, 10); // -> 10
            internal static readonly IntValueDefault BacNetDataBits                 = new IntValueDefault(tFactoryDefaultValues.tFDV_BacNet_DataBits, 3); // -> 3
            internal static readonly IntValueDefault BacNetParity                   = new IntValueDefault(tFactoryDefaultValues.tFDV_BacNet_Parity, 1); // -> 1
            internal static readonly IntValueDefault BacNetStopBits                 = new IntValueDefault(tFactoryDefaultValues.tFDV_BacNet_StopBits, 1); // -> 1
            /// <summary>
            /// 457000 lies inside CommBacNetDeviceInstance's 0..4194302.
            /// </summary>
            internal static readonly IntValueDefault BacNetDeviceInstance           = new IntValueDefault(tFactoryDefaultValues.tFDV_BacNet_DeviceInstance, 457000); // -> 457000
            internal static readonly IntValueDefault BacNetMaxMaster                = new IntValueDefault(tFactoryDefaultValues.tFDV_BacNet_MaxMaster, 10); // -> 10
            internal static readonly IntValueDefault BacNetMaxInfoFrames            = new IntValueDefault(tFactoryDefaultValues.tFDV_BacNet_MaxInfoFrames, 9); // -> 9
            internal static readonly IntValueDefault MbusDevAdr                     = new IntValueDefault(tFactoryDefaultValues.tFDV_MBUS_DevAdr, 0); // -> 0
            internal static readonly IntValueDefault MbusBaudsp                     = new IntValueDefault(tFactoryDefaultValues.tFDV_MBUS_Bauds, 6); // -> 6
            internal static readonly IntValueDefault MbusDataBits                   = new IntValueDefault(tFactoryDefaultValues.tFDV_MBUS_DataBits, 3); // -> 3
            internal static readonly IntValueDefault MbusParity                     = new IntValueDefault(tFactoryDefaultValues.tFDV_MBUS_Parity, 2); // -> 2
            internal static readonly IntValueDefault MbusStopBits                   = new IntValueDefault(tFactoryDefaultValues.tFDV_MBUS_StopBits, 1); // -> 1
            internal static readonly IntValueDefault PaDevAdr                       = new IntValueDefault(tFactoryDefaultValues.tFDV_PA_DevAdr, 126); // -> 126
            /// <summary>
            /// 50001 lies inside CommIpPort's 1..65535.
            /// </summary>
            internal static readonly IntValueDefault TcpDefaultPort                 = new IntValueDefault(tFactoryDefaultValues.tFDV_TCP_DefaultPort, 50001); // -> 50001
            /// <summary>
            /// The address and gateway default to the integer 0, while the mask defaults to 24.
            /// </summary>
            internal static readonly IntValueDefault TcpIP4Adr                      = new IntValueDefault(tFactoryDefaultValues.tFDV_TCP_IP4_Adr, 0); // -> 0
            internal static readonly IntValueDefault TcpIP4Mask                     = new IntValueDefault(tFactoryDefaultValues.tFDV_TCP_IP4_Mask, 24); // -> 24
            internal static readonly IntValueDefault TcpIP4Gateway                  = new IntValueDefault(tFactoryDefaultValues.tFDV_TCP_IP4_Gateway, 0); // -> 0
            /// <summary>
            /// The storage-rate defaults are 10 s and 60 s, inside the 1..43200 logger spans. The
            /// fast rate of 0.05 lies inside the 0.01..1 span.
            /// </summary>
            internal static readonly FloatValueDefault LogStrorageRate              = new FloatValueDefault(tFactoryDefaultValues.tFDV_LOG_StrorageRate, 10); // -> 10 [sec]
            internal static readonly FloatValueDefault LogStrorageRateWithoutTrg    = new FloatValueDefault(tFactoryDefaultValues.tFDV_LOG_StrorageRateWithoutTrg, 60); // -> 60 [sec]
            internal static readonly FloatValueDefault LogStrorageRateFastFood      = new FloatValueDefault(tFactoryDefaultValues.tFDV_LOG_StrorageRateFastFood, 0.05f); // -> 0.05
            /// <summary>
            /// The IDM minimums are 0.2 m from 100 to 500 kHz. Each sits above the matching
            /// PipeIdmDefault floor of 0.1.
            /// </summary>
            internal static readonly FloatValueDefault IDMmin100KHz                 = new FloatValueDefault(tFactoryDefaultValues.tFDV_IDMmin_100kHz, 0.2f); // -> 0.2 [m]
            internal static readonly FloatValueDefault IDMmin150KHz                 = new FloatValueDefault(tFactoryDefaultValues.tFDV_IDMmin_150kHz, 0.2f); // -> 0.2 [m]
            internal static readonly FloatValueDefault IDMmin200KHz                 = new FloatValueDefault(tFactoryDefaultValues.tFDV_IDMmin_200kHz, 0.2f); // -> 0.2 [m]
            internal static readonly FloatValueDefault IDMmin300KHz                 = new FloatValueDefault(tFactoryDefaultValues.tFDV_IDMmin_300kHz, 0.2f); // -> 0.2 [m]
            internal static readonly FloatValueDefault IDMmin500KHz                 = new FloatValueDefault(tFactoryDefaultValues.tFDV_IDMmin_500kHz, 0.2f); // -> 0.2 [m]
            /// <summary>
            /// 0.080000006f is one float step above 0.08f: about 0.0800000057 versus 0.0799999982.
            /// It lies above the 1 MHz bound floor of 0.05.
            /// </summary>
            internal static readonly FloatValueDefault IDMmin_1MHz                  = new FloatValueDefault(tFactoryDefaultValues.tFDV_IDMmin_1MHz, 0.080000006f); // -> 0.08 [m]
            /// <summary>
            /// 0.030000001f is one float step above 0.03f, about 0.0300000012 instead of
            /// 0.0299999993. It lies above the 2 MHz floor of 0.020000001f.
            /// </summary>
            internal static readonly FloatValueDefault IDMmin_2MHz                  = new FloatValueDefault(tFactoryDefaultValues.tFDV_IDMmin_2MHz, 0.030000001f); // -> 0.03 [m]
            /// <summary>
            /// Same literal as the 4 MHz MinMax floor, so this default sits exactly on that bound.
            /// The 8 MHz default on the next line likewise equals its floor of 0.006f.
            /// </summary>
            internal static readonly FloatValueDefault IDMmin4Mhz                   = new FloatValueDefault(tFactoryDefaultValues.tFDV_IDMmin_4Mhz, 0.010000001f); // -> 0.01 [m]
            internal static readonly FloatValueDefault IDMmin_8MHz                  = new FloatValueDefault(tFactoryDefaultValues.tFDV_IDMmin_8MHz, 0.006f); // -> 0.006 [m]
            /// <summary>
            /// Capacity counts: 32 user fluids, 16 analytics and 16 materials.
            /// </summary>
            internal static readonly IntValueDefault UserFluidsMax                  = new IntValueDefault(tFactoryDefaultValues.tFDV_UserFluidsMAX, 32); // -> 32
            internal static readonly IntValueDefault UserAnalyticsMax               = new IntValueDefault(tFactoryDefaultValues.tFDV_UserAnalyticsMAX, 16); // -> 16
            internal static readonly IntValueDefault UserMaterialsMax               = new IntValueDefault(tFactoryDefaultValues.tFDV_UserMaterialsMAX, 16); // -> 16
            internal static readonly IntValueDefault UserValPrecisionAuto           = new IntValueDefault(tFactoryDefaultValues.tFDV_UserValPrecisionAUTO, 2); // -> 2
            /// <summary>
            /// Whole-number limits: 64 calibration items and 1000 for the impulse-width default.
            /// </summary>
            internal static readonly IntValueDefault MaxCntAnalyticFieldCaliItems   = new IntValueDefault(tFactoryDefaultValues.tFDV_MaxCntAnalyticFieldCaliItems, 64); // -> 64
            internal static readonly IntValueDefault MaxImpulseWidthMs              = new IntValueDefault(tFactoryDefaultValues.tFDV_MaxImpulseWidth_ms, 1000); // -> 1000
            internal static readonly IntValueDefault UsrLvCanSelectTransdDataSrc    = new IntValueDefault(tFactoryDefaultValues.tFDV_UsrLv_CanSelectTransdDataSrc, 0); // -> 0
            /// <summary>
            /// 102400 is 100 × 1024.
            /// </summary>
            internal static readonly IntValueDefault SetupEmbedFilesMaxSumSize      = new IntValueDefault(tFactoryDefaultValues.tFDV_SetupEmbedFilesMaxSumSize, 102400); // -> 102400
            internal static readonly IntValueDefault SetupEmbedSystemFilesMaxEntries= new IntValueDefault(tFactoryDefaultValues.tFDV_SetupEmbedSystemFilesMaxEntries, 10); // -> 10
            internal static readonly IntValueDefault SupportedSendOutProtokols      = new IntValueDefault(tFactoryDefaultValues.tFDV_SupportedSendOutProtokols, 0); // -> 0
            /// <summary>
            /// Plain integer defaults of 26 and 22, stored as given.
            /// </summary>
            internal static readonly IntValueDefault HighestContainerEquationEnum   = new IntValueDefault(tFactoryDefaultValues.tFDV_HIGH_ContainerEquation, 26); // -> 26
            internal static readonly IntValueDefault HighestAnalyticAlgoEnum        = new IntValueDefault(tFactoryDefaultValues.tFDV_HIGH_AnalyticAlgo, 22); // -> 22
            /// <summary>
            /// The Refracto serial settings use FloatValueDefault while the other COM blocks use
            /// IntValueDefault. The integer literals convert implicitly to float, and small whole
            /// numbers like these are exact.
            /// </summary>
            internal static readonly FloatValueDefault COMRefractoBauds             = new FloatValueDefault(tFactoryDefaultValues.tFDV_COM_Refracto_Bauds, 8); // -> 8
            internal static readonly FloatValueDefault COMRefractoDataBits          = new FloatValueDefault(tFactoryDefaultValues.tFDV_COM_Refracto_DataBits, 3); // -> 3
            internal static readonly FloatValueDefault COMRefractoParity            = new FloatValueDefault(tFactoryDefaultValues.tFDV_COM_Refracto_Parity, 1); // -> 1
            internal static readonly FloatValueDefault COMRefractoStopBits          = new FloatValueDefault(tFactoryDefaultValues.tFDV_COM_Refracto_Stopbits, 1); // -> 1
            internal static readonly FloatValueDefault RefractoDeviceAdr            = new FloatValueDefault(tFactoryDefaultValues.tFDV_RefractoDeviceAdr, 1); // -> 1
            internal static readonly FloatValueDefault EquPressureSchlauch          = new FloatValueDefault(tFactoryDefaultValues.tFDV_EquPressureSchlauch, 0); // -> 0 [kPa]
            /// <summary>
            /// CareBootInterval and FastFoodAdaption default to 0, and their matching usages in
            /// Usages start Off. StayOnChannel defaults to 1.
            /// </summary>
            internal static readonly IntValueDefault CareBootInterval               = new IntValueDefault(tFactoryDefaultValues.tFDV_CareBootInterval, 0); // -> 0 [sec]
            internal static readonly IntValueDefault FastFoodAdaption               = new IntValueDefault(tFactoryDefaultValues.tFDV_FastFoodAdaption, 0); // -> 0
            internal static readonly IntValueDefault StayOnChannel                  = new IntValueDefault(tFactoryDefaultValues.tFDV_StayOnChannel, 1); // -> 1
            /// <summary>
            /// Generic default constants built without a tFactoryDefaultValues id. They aren't
            /// reached by the id-matched apply loop, which needs an id to compare.
            /// </summary>
            internal static class User
            {
                internal static readonly IDefaultContainer<byte> ByteZero           = new CustomDefaultContainer<byte>(0);
                internal static readonly IDefaultContainer<ushort> UnsignedShortZero= new CustomDefaultContainer<ushort>(0);
                internal static readonly IDefaultContainer<uint> UnsignedIntZero    = new CustomDefaultContainer<uint>(0);
                internal static readonly IDefaultContainer<int> IntZero             = new CustomDefaultContainer<int>(0);
                internal static readonly IDefaultContainer<bool> BoolFalse          = new CustomDefaultContainer<bool>(false);
                internal static readonly IDefaultContainer<bool> BoolTrue           = new CustomDefaultContainer<bool>(true);
                internal static readonly IDefaultContainer<string> StringEmpty      = new CustomDefaultContainer<string>(string.Empty);
                /// <summary>
                /// Each double default is built from a float literal widened to double. Whole
                /// numbers such as 0f, 1f, 10f, 50f, 60f and 100f widen exactly, so the stored
                /// doubles are exactly 0, 1, 10, 50, 60 and 100.
                /// </summary>
                internal static readonly IDefaultContainer<double> DoubleZero       = new CustomDefaultContainer<double>(0f);
                internal static readonly IDefaultContainer<double> DoubleOne        = new CustomDefaultContainer<double>(1f);
                internal static readonly IDefaultContainer<double> DoubleTen        = new CustomDefaultContainer<double>(10f);
                internal static readonly IDefaultContainer<double> DoubleOneHundred = new CustomDefaultContainer<double>(100f);
                internal static readonly IDefaultContainer<double> DoubleFifty      = new CustomDefaultContainer<double>(50f);
                internal static readonly IDefaultContainer<double> DoubleSixty      = new CustomDefaultContainer<double>(60f);
                
            }
            
        }
        //==================================================================== //

        internal static void RestoreDefaultsFromBackup()
        {
            //Values
            foreach (var v in ValueDefaultContainerBase.AllDefaults)
            {
                // Value defaults are restored first, then usages, then bounds. Each container
                // restores itself, so the order matters only if one container's restore reads
                // another's state.
                v.RestoreFromBackup();
            }

            //Usages
            foreach (var u in UsageDefaultContainer.AllDefaults)
            {
                // Usage containers reset by SetToUnknown during an apply return here to whatever
                // their backup holds.
                u.RestoreFromBackup();
            }

            //MinMaxContainers
            foreach (var m in MinMaxContainerBase.AllDefaults)
            {
                // Bound containers use RestoreBackupValues, a different method name from the
                // RestoreFromBackup used for values and usages.
                m.RestoreBackupValues();
            }
        }

        /// <summary>
        /// Copies each blob item into the value default with the same id. Unmatched items are
        /// warned about and skipped, and containers with no item in the blob keep their current
        /// values, because there is no reset step here.
        /// </summary>
        internal static void ApplyFactoryDefaultValueFromFluxus(FactoryDefaultValueBlob blob)
        {
            // Reading a Values field forces that nested class's static fields to initialize before
            // AllDefaults is searched. A null read only logs an error; the loop below still runs.
            if (Values.BacNetBauds == null)
                s_Log.LogError("ArmFluxusDefaults.Values.BacNetBauds not initialized");

            foreach (var item in blob.FactoryDefaultValueItems)
            {
                // The item's id is read as a 16-bit unsigned value.
                ushort type = item.Type.AsInt16;
                // Narrowing the container id to byte means an item id above 255 matches nothing.
                // For example, id 263 yields the not-found warning. Where two containers narrow to
                // the same byte, FirstOrDefault returns the earlier one in AllDefaults. Each item
                // scans the whole collection, so the cost is items × containers.
                ValueDefaultContainerBase valDef = ValueDefaultContainerBase.AllDefaults.FirstOrDefault(v => (byte)v.Type == type);

                // The continue keeps one unknown id from stopping the rest of the blob.
                if (valDef == null)
                {
                    s_Log.LogWarning($"Item {type} not found in ValueDefaults");
                    continue;
                }

                // The container decodes the item itself.
                valDef.ApplyValueDefaultFromFluxus(item);
            }

        }

        /// <summary>
        /// Applies a usage blob in two passes. Every usage container is set to unknown first, then
        /// the blob items are matched by id. Afterwards, any container whose id wasn't in the blob
        /// stays unknown rather than keeping its previous state.
        /// </summary>
        internal static void ApplyFactoryDefaultUsageFromfluxus(FactoryDefaultUsageBlob blob)
        {
            // Touching a Usages field forces that class's static fields to exist before the loops
            // below. A null value only logs an error and doesn't stop the method.
            if (Usages.LambWaveZweiPunktNull == null)
                s_Log.LogError("ArmFluxusDefaults.Usages.LambWaveZweiPunktNull not initialized");

            // This reset must run before the apply loop. Running it afterwards would wipe the
            // values just applied, and skipping it would let states from an earlier blob survive
            // for ids this blob omits.
            foreach (UsageDefaultContainer udc in UsageDefaultContainer.AllDefaults)
            {
                udc.SetToUnknown();
            }
            foreach (var item in blob.FactoryDefaultUsageItems)
            {
                ushort type = item.Type.AsInt16;
                // The same byte-narrowed, first-match lookup as for values: item ids above 255
                // never match, and the earliest container wins on a shared low byte.
                UsageDefaultContainer usage = UsageDefaultContainer.AllDefaults.FirstOrDefault(u => (byte)u.Type == type);

                if (usage == null)
                {
                    // Unmatched ids are logged and skipped. Containers that no item reaches stay
                    // unknown from the reset pass.
                    s_Log.LogWarning($"Item {type} not found in UsageDefaults");
                    continue;
                }

                usage.ApplyUsageDefaultFromFluxus(item);
            }

        }

        /// <summary>
        /// Applies a bounds blob by id with no reset pass, unlike the usage method. Bounds missing
        /// from the blob keep their current min and max.
        /// </summary>
        internal static void ApplyMinMaxFromfluxus(MinMaxBlob blob)
        {
            // Reading a MinMax field forces that class's static containers to initialize before
            // AllDefaults is searched. A null value only logs an error.
            if (MinMax.FlowVelocity == null)
                s_Log.LogError("ArmFluxusDefaults.MinMax.FlowVelocity not initialized");

            // Iterates blob.MinMaxBounds in order. If two items share an id, both are applied to
            // the same container, the later one last.
            foreach (var item in blob.MinMaxBounds)
            {
                ushort type = item.Type.AsInt16;
                // The same byte-narrowed, first-match lookup as the other two methods, so ids
                // above 255 always end in the warning below.
                MinMaxContainerBase mnmx = MinMaxContainerBase.AllDefaults.FirstOrDefault(m => (byte)m.Type == type);

                if (mnmx == null)
                {
                    s_Log.LogWarning($"Item {type} not found in MinMaxDefaults");
                    continue;
                }

                // The matched container reads its own new limits from the item.
                mnmx.ApplyMinMaxFromFluxus(item);
            }
        }

    }
}
