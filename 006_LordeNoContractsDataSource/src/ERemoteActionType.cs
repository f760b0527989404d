/*
 * Byte codes for the remote actions listed in IChannel.RemoteActions.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ERemoteActionType : byte
  {
    SignalLock = 0x00,
    ResetTotalizer = 0x01,
    StopTotalizer = 0x02,
    ActivateFastFood = 0x03,
    NoCalcChanUse = 0x04,
  }
}
