namespace LordeNo.DataSource.ArmFluxus.Raw
{
    /// <summary>
    /// Bits of tBI_UserFluidUserAdjusts.InfoOptBits: which user adjustments are in use
    /// (cIOB_UsrFluidAdj_*).
    /// </summary>
    internal enum tKnzBrotherInfoOptBITS : ushort
    {
        BIT_DENSITY_AT_BC_IN_USE = NativeConstants.cIOB_UsrFluidAdj_UseDensityAtBC,
        BIT_CALIBRATION_FACTOR_IN_USE = NativeConstants.cIOB_UsrFluidAdj_UseFlowCaliFactor,
        BIT_ANALYTIC_IN_USE = NativeConstants.cIOB_UsrFluidAdj_UseAnalyticOP,
    }
}
