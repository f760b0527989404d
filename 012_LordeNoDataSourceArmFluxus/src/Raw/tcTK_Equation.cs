/*
 * Byte-sized equation selectors numbered implicitly from cTK_Invalid = 0; cTK_EquationsCount comes
 * out as 27, the number of members before it, which the trailing comments record.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum tcTK_Equation : byte
    {
        /// <summary>
        /// Zero marks no valid equation, so a zeroed byte reads as invalid.
        /// </summary>
        cTK_Invalid = 0,        // = 0            INVALID_TK_EQUATION
        /// <summary>
        /// Every later member takes the previous value plus one; inserting a member shifts all
        /// later values and leaves the numbered comments wrong.
        /// </summary>
        cTK_Polynom,               // = 1 
        cTK_HilpertArennius,       // = 2 
        cTK_MitzMenHilRich,        // = 3 
        cTK_Clausius,              // = 4 
        cTK_DoubleArgs,            // = 5 
        cTK_DoubleArgVeloc,        // = 6 
        cTK_DoubleArgVisk,         // = 7 
        cTK_DoubleArgDicht,        // = 8 
        cTK_ReziPoly,              // = 9 
        cTK_IvosDoppel,            // = 10 
        cTK_HPI_SoundSpeed,        // = 11 
        cTK_HPI_Dichte,            // = 12 
        cTK_AntonieVapor,          // = 13
        cTK_IvosZweiterStreich, // = 14
        cTK_ASTMDoppelLog,         // = 15
        cTK_cMitTundP_3Koeffs,     // = 16
        cTK_HPI_SoundSpeed3pT,  // = 17
        cTK_DoubleArgSinus,     // = 18
        cTK_GAS_MolmasseUndZn,  // = 19
        cTK_TripleS,            // = 20
        cTK_ViskForGas,         // = 21
        cTK_Keil2SurfaceTemp,   // = 22
        cTK_Surface2KeilTemp,   // = 23
        cTK_HPIonlyCaliFactor,  // = 24
        cTK_DoubleArgPoly,      // = 25 = BA_DOUBLE_ARG_POLY_KTW
        cTK_eASTMDLog,          // = 26 = BA_eCTW_ASTM_DLOG
        cTK_EquationsCount,     // = 27
    };
}
