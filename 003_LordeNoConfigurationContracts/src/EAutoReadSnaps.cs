/*
 * Three levels for automatically reading snaps: No, Monitoring or Always.
 */
namespace LordeNo.Configuration.Contracts
{
    public enum EAutoReadSnaps
    {
        No,
        Monitoring,
        Always
    }
}
