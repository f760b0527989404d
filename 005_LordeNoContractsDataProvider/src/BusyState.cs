/*
 * Two-value flag reporting whether a device control is busy or idle.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum BusyState
    {
        Idle,
        Busy
    }
}
