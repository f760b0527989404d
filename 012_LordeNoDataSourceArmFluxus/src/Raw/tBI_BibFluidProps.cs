/*
 * Packed fluid-property record: a description and hash, two uint bit fields, then a run of
 * tBI_CoeffCont blocks with the steam and magic-bit helpers placed between them.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tBI_BibFluidProps
    {
        internal tBI_DescAndHash DescAndHash;

        internal uint InfoBits;

        internal uint PropertyBits;

        internal tBI_CoeffCont SoundSpeed;

        internal tBI_CoeffCont Density;

        internal tBI_CoeffCont KinViscosity;

        internal tBI_CoeffCont RealGasFactorZn;

        internal tBI_CoeffCont GasCompFactor;

        internal tBI_CoeffCont Enthalpy;

        /// <summary>
        /// SteamCoeffs sits between Enthalpy and EquilibriumPressure, so its size decides where
        /// every later field starts.
        /// </summary>
        internal tBI_BibSteamCoeffs SteamCoeffs;

        internal tBI_CoeffCont EquilibriumPressure;

        internal tBI_MagicBitHelper MagicBitHelper;

        internal tBI_CoeffCont DensityOverSoundspeed_kgm3;
    }
}
