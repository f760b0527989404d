/*
 * Supplies the min and max bounds for a given GPP.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public interface IBoundProvider
  {
    IMinMaxContainer<double> GetBounds(GPP gpp);
  }
}
