/*
 * Logger start choices; each interval value equals its minutes, so OnQuarterHour is 15, and
 * Triggered is 255.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ELoggerStartTime
  {
    Promptly = 0,
    OnFull5Minutes = 5,
    OnFull10Minutes = 10,
    OnQuarterHour = 15,
    OnHalfHour = 30,
    OnFullHour = 60,
    Triggered = 255
  }
}
