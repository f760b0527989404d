/*
 * Byte-sized result-kind codes numbered implicitly from 0; tKnzRes_Count comes out as 22, the
 * number of members before it.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum tKnzResultIs : byte
    {
        /// <summary>
        /// Later members take consecutive values, so inserting or reordering one renumbers every
        /// member after it.
        /// </summary>
        tKnzRes_Nothing = 0,
        tKnzRes_UserIntern,
        tKnzRes_UserValue,
        tKnzRes_FractionMol,
        tKnzRes_FractionMass,
        tKnzRes_FractionVolume,
        tKnzRes_KnzLoesung,
        tKnzRes_KnzLoesungsmittel,
        tKnzRes_Dichte,
        tKnzRes_NormDichte,
        tKnzRes_Gefrierpunkt,
        tKnzRes_nDT,
        tKnzRes_NormSoundSpeed,
        tKnzRes_UserScale,
        tKnzRes_BrixScale,
        tKnzRes_OechsleScale,
        tKnzRes_MainDirect,
        tKnzRes_AuxDirect,
        tKnzRes_APInumber,
        tKnzRes_ViscGrade,
        tKnzRes_Salinity,
        tKnzRes_DryMatter,
        tKnzRes_Count,
    }
}
