/*
 * Marks whether a progress event starts, continues or completes an activity.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum ProgressKind
    {
        ActivityStarted,
        ActivityContinued,
        ActivityCompleted,
    }
}
