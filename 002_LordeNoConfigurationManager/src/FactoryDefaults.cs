using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.FactoryDefaults
{
    /// <summary>
    /// Factory default values of the configuration; the connection kind is the one the migration
    /// to 1.23.3 gives old files.
    /// </summary>
    public static class FactoryDefaults
    {
        public const EDeviceConnectionKindLevel1 CONNECTIONKIND_LEVEL1 = EDeviceConnectionKindLevel1.GalriroX2;
        public const EDeviceConnectionKindLevel2 CONNECTIONKIND_LEVEL2 = EDeviceConnectionKindLevel2.USB;
    }
}
