/*
 * Byte status of a signal snap: valid, user or invalid.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ESignalSnapStatus : byte
  {
    Valid = 0,
    User = 1,
    Invalid = 2,
  }
}
