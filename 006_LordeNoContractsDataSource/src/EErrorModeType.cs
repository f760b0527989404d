/*
 * What an output shows on error: min, hold, max or error output.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EErrorModeType
  {
    MinOutput = 0,
    HoldOutput = 1,
    MaxOutput = 2,
    ErrorOutput = 3
  }
}
