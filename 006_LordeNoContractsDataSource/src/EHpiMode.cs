/*
 * HPI modes, from NoHpi through InterfaceOnly to single or multiple products.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EHpiMode
  {
    NoHpi = 0,
    InterfaceOnly = 1,
    SingleProduct = 2,
    MultiProduct = 3
  }
}
