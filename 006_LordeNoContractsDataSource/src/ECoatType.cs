/*
 * Which layer an ICoat describes, as read from ICoat.Type.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ECoatType
  {
    Coating = 0,
    Wall = 1,
    Lining1 = 2,
    Lining2 = 3
  }
}
