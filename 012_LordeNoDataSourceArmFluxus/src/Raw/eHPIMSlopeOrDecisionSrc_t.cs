/*
 * One-byte source codes used by sAllLiquid_t for both BatchSlopeSrc and FluidDecisionSrc, so both
 * fields share this set of 24 values (0x0 to 0x17).
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum eHPIMSlopeOrDecisionSrc_t: byte
    {
        tHPIBSS_SoundSpeedMeasured = 0x0,
        tHPIBSS_VolumeFlow = 0x1,
        tHPIBSS_SoundSpeedBC = 0x2,
        tHPIBSS_SG_BC = 0x3,
        tHPIBSS_ApiBC = 0x4,
        tHPIBSS_DichteNorm = 0x5,
        tHPIBSS_DichteBetrieb = 0x6,
        /// <summary>
        /// The tHPIBSS_KnzRes_ members run without gaps from 0x7 to 0x17, 17 codes in all.
        /// </summary>
        tHPIBSS_KnzRes_UserValue = 0x7,
        tHPIBSS_KnzRes_FractionMol = 0x8,
        tHPIBSS_KnzRes_FractionMass = 0x9,
        tHPIBSS_KnzRes_FractionVolume = 0xa,
        tHPIBSS_KnzRes_KnzLoesung = 0xb,
        tHPIBSS_KnzRes_KnzLoesungsmittel = 0xc,
        tHPIBSS_KnzRes_Dichte = 0xd,
        tHPIBSS_KnzRes_NormDichte = 0xe,
        tHPIBSS_KnzRes_Gefrierpunkt = 0xf,
        tHPIBSS_KnzRes_nDT = 0x10,
        tHPIBSS_KnzRes_NormSoundSpeed = 0x11,
        tHPIBSS_KnzRes_UserScale = 0x12,
        tHPIBSS_KnzRes_BrixScale = 0x13,
        tHPIBSS_KnzRes_OechsleScale = 0x14,
        tHPIBSS_KnzRes_MainDirect = 0x15,
        tHPIBSS_KnzRes_AuxDirect = 0x16,
        tHPIBSS_KnzRes_APInumber = 0x17,
        /// <summary>
        /// 0x18 = 24, one past the last valid code.
        /// </summary>
        tHPIBSS_Count = 0x18,
    }
}
