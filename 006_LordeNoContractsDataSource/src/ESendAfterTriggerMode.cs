/*
 * Whether sending after a trigger is off or goes over Ethernet.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ESendAfterTriggerMode
  {
    Off = 0,
    Ethernet = 1
  }
}
