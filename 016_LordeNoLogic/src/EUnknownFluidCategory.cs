/*
 * Two-member int enum with the categories ROM (0) and User (1).
 */
namespace LordeNo.Logic
{
  public enum EUnknownFluidCategory : int
  {
    ROM,
    User
  }
}
