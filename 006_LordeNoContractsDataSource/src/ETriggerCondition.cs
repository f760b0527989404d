/*
 * Trigger conditions on an input; Off implicitly takes 0x05, after the window conditions.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ETriggerCondition
  {
    InputGreaterThan = 0x00,
    InputLessThan = 0x01,
    InputError = 0x02,
    InputInsideWindow = 0x03,
    InputOutsideWindow = 0x04,
    Off,
  }
}
