/*
 * Five options for automatic reading on connect, from No to ClearAndSaveMemory.
 */
namespace LordeNo.Configuration.Contracts
{
    public enum EAutoReadOnConnect
    {
        No,
        Setup,
        SetupAndSnaps,
        Everything,
        ClearAndSaveMemory
    }
}
