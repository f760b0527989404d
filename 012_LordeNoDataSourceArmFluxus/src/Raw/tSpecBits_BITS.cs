namespace LordeNo.DataSource.ArmFluxus.Raw
{
    /// <summary>
    /// Bits of tBI_CoeffCont.SpecBits: the magic bit (cTK_MagicBit) and the next bit, curve
    /// disabled.
    /// </summary>
    internal enum tSpecBits_BITS : uint
    {
        tSpecBits_BITS_SB_MAGIC_EXIST = NativeConstants.cTK_MagicBit,
        tSpecBits_BITS_SB_DISABLED = 2,
    }
}
