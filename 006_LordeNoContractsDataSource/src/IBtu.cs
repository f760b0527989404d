/*
 * Btu settings: flags for transducer at supply, cooling system and keep sign, plus a temperature
 * difference low cut.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public interface IBtu
  {
    IFluxusProperty<bool> IsTransducerAtSupply { get; }

    IFluxusProperty<bool> IsCoolingSystem { get; }

    IFluxusProperty<bool> IsKeepSign { get; }

    IThermalLowCut TempDiffLowCut { get; }
  }
}
