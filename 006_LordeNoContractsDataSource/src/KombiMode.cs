/*
 * Values 0 to 4 for the KombiMode setting of a process output.
 */
namespace LordeNo.Contracts.DataSource
{
    public enum KombiMode
    {
        Binary = 0,
        FrimalImpulse = 1,
        Impulse = 2,
        Frequency = 3,
        ImpulseAsFrequency = 4
    }
}
