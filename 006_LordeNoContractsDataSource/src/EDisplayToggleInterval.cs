/*
 * Display toggle choices: Auto is 0, and every other value equals its seconds, 1 to 10.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EDisplayToggleInterval
  {
    Auto = 0,
    OneSec = 1,
    TwoSec = 2,
    ThreeSec = 3,
    FourSec = 4,
    FiveSec = 5,
    SixSec = 6,
    SevenSec = 7,
    EightSec = 8,
    NineSec = 9,
    TenSec = 10
  }
}
