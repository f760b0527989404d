/*
 * Format of data sent after a trigger: delimited ASCII, JSON or user-defined.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ESendAfterTriggerFormat
  {
    PlainAsciiDelimited = 0,
    JSON = 1,
    UserDefined = 2
  }
}
