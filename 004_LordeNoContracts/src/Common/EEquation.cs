namespace LordeNo.Contracts.Common
{
    /// <summary>
    /// Id of the equation that evaluates a coefficient set; the byte values are stored with the
    /// coefficients.
    /// </summary>
    public enum EEquation : byte
    {
        cTK_Invalid = 0,

        /// <summary>
        /// The media library evaluates it from the constant term up: Coeffs[0] + Coeffs[1]*x + ...
        /// + Coeffs[8]*x^8.
        /// </summary>
        cTK_Polynom = 1,                        // y            = ax³ + bx² + cx + d

        cTK_HilpertArennius = 2,                // y            = ax * EXP(bx)

        cTK_MitzMenHilRich = 3,                 // y            = a + bx ^ (1/4)

        cTK_Clausius = 4,                       // y²           = ax³ + bx² + cx + d

        /// <summary>
        /// xp and xt are the two inputs, with reference points xp0 and xt0.
        /// </summary>
        cTK_DoubleArgs = 5,                     // y(xp, xt)    = c1 + a(xp - xp0) + b(xt - xt0) + c(xp - xp0)(xt - xt0)  

        cTK_DoubleArgVeloc = 6,                 // y(xp, xt)    = c0 * (1 + a(xp - xp0) + b(xt - xt0) + c(xp - xp0)(xt - xt0))  

        cTK_DoubleArgVisk = 7,                  // y(xp, xt)    = a*b/(b + cxp) * (c + 1/EXP([d/100]*[xt - 20]))

        cTK_DoubleArgDicht = 8,                 // y(xt, ?)     = a[1 - b(xt - xt0) + c(xt - xt0) ^ 3 + d(xt - xt0) ^ 4 + e(xt - xt0) ^ 5 + f(xt - xt0) ^ 6]

        cTK_ReziPoly = 9,                       // y            = 1/(ax³ + bx² + cx + d)

        cTK_IvosDoppel = 10,                    // y            = a + bx + cx² + d/x³(cTK_ReziPoly) + e/x³(cTK_Clausius) + fx(cTK_ReziPoly) +gx²(cTK_ReziPoly)

        cTK_HpiSoundSpeed = 11,

        cTK_HpiDichte = 12,


        cTK_AntonieVapor = 13,

        cTK_IvosZweiterStreich = 14,            // y            = a/(a/b + ? )

        cTK_AstmDoppelLog = 15,


        cTK_cMitTundP_3Koeffs = 16,

        cTK_HpiSoundSpeed3pT = 17,

        cTK_DoubleArgSinus = 18,

        cTK_GAS_MolmasseUndZn = 19,

        cTK_TripleS = 20,

        cTK_ViskForGas = 21,

        cTK_Keil2SurfaceTemp = 22,

        cTK_Surface2KeilTemp = 23,

        cTK_HpIonlyCaliFactor = 24,

        cTK_DoubleArgPoly = 25,

        cTK_eASTMDLog = 26,             // y = xp * 10^(Ax² + Bx + C)*ln(10)/(xp*ln(10)+D)

        /// <summary>
        /// Count sentinel, not an equation; new ids go before it.
        /// </summary>
        cTK_EquationsCount = 27,
        // Steam table equation (placeholder curves of invalid coefficients).
        IAPWS_IF97 = 28,
    }
}
