/*
 * Source quantities for HPI, numbered 0 to 23 without gaps: three sound speed or flow sources at 0
 * to 2, four _SS values at 3 to 6, then the KnzRes_ group from 7 to 23.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EHpiSourceType
  {
    SoundSpeedMeasured = 0,
    VolumeFlow = 1,
    SoundSpeedBC = 2,
    SG_BC_SS = 3,
    ApiBC_SS = 4,
    DichteNorm_SS = 5,
    DichteBetrieb_SS = 6,
    KnzRes_UserValue = 7,
    KnzRes_FractionMol = 8,
    KnzRes_FractionMass = 9,
    KnzRes_FractionVolume = 10,
    KnzRes_KnzLoesung = 11,
    KnzRes_KnzLoesungsmittel = 12,
    KnzRes_Dichte = 13,
    KnzRes_NormDichte = 14,
    KnzRes_Gefrierpunkt = 15,
    KnzRes_nDT = 16,
    KnzRes_NormSoundSpeed = 17,
    KnzRes_UserScale = 18,
    KnzRes_BrixScale = 19,
    KnzRes_OechsleScale = 20,
    KnzRes_MainDirect = 21,
    KnzRes_AuxDirect = 22,
    KnzRes_APInumber = 23
  }
}
