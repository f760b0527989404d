using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tRMExtremLimitsMainAux
    {
        /// <summary>
        /// Main and Aux each hold 24 bytes, so the struct is 48 bytes.
        /// </summary>
        internal tRMExtremLimits Main_L;   // Flow and Conductance
        internal tRMExtremLimits Aux_L;    // Temperature, Pressure  and Sound Speed
    }
}
