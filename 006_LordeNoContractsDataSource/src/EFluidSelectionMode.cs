/*
 * Ways of picking the fluid: auto detection, single, substitution or external selection.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EFluidSelectionMode
  {
    AutoDetect = 0,
    SingleFluid = 1,
    SubstitutionFluid = 2,
    ExternalSelection = 3
  }
}
