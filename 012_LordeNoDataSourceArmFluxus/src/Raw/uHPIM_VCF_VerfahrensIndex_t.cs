using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    // Note for reading the InfoSlots:
    // VERY IMPORTANT: uHPIM_VCF_VerfahrensIndex_t representates an union. depending on the selected ProcessType the value gos into AsASTM1250 or AsASTM4311 or AsTP25 with other values!
    [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Ansi, Pack = 1)]
    internal struct uHPIM_VCF_VerfahrensIndex_t
    {
        /// <summary>
        /// All views share offset 0, so only one of them is valid at a time.
        /// </summary>
        [FieldOffset(0)]
        internal byte AsByte;
        [FieldOffset(0)]
        internal eHPIM_ASTM1250_types_t AsASTM1250;
        [FieldOffset(0)]
        internal eHPIM_ASTM4311_types_t AsASTM4311;
        [FieldOffset(0)]
        internal eHPIM_TP25_types_t AsTP25;
        [FieldOffset(0)]
        internal eHPIM_VCFbyDensity_types_t AsVCFDensity;
    }
}
