/*
 * One layer of ECoatType with its material, an enable flag and a qualified thickness.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public interface ICoat
  {
    ECoatType Type { get; }

    IMaterial Material { get; }

    IFluxusProperty<bool> IsEnabled { get; }

    IQualifiedFluxusProperty<double> Thickness { get; }
  }
}
