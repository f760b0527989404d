/*
 * Protocol for sending after a trigger; Undef is 0, then OwnSpecial, Without, MQTT and SMTP.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ESendAfterTriggerProtocol
  {
    Undef = 0,
    OwnSpecial = 1,
    Without = 2,
    MQTT = 3,
    SMTP = 4
  }
}
