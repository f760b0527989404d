/*
 * Content sent after a trigger: the primary measurement result or user-defined.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ESendAfterTriggerContent
  {
    PrimaryMeasResult = 0,
    UserDefined = 1
  }
}
