/*
 * Device-wide unit choices for temperature, pressure, length, sound speed, ViscosityKIN, density,
 * damping, conductance and ViscosityDYN, each an unsigned unit identifier. The volume flow unit
 * prefix is enum-typed instead.
 */
namespace LordeNo.Contracts.Logic
{
    using DataSource;

    public interface ILogicGlobalUnits : IEditState
    {
        ITransmitterValue<uint> UnitTemperature { get; }
        ITransmitterValue<uint> UnitPressure { get; }
        ITransmitterValue<uint> UnitLength { get; }
        ITransmitterValue<uint> UnitSoundSpeed { get; }
        ITransmitterValue<uint> UnitViscosityKIN { get; }
        ITransmitterValue<uint> UnitDensity { get; }
        ITransmitterValue<uint> UnitDamping { get; }
        ITransmitterValue<uint> UnitConductance { get; }
        ITransmitterValue<uint> UnitViscosityDYN { get; }
        ITransmitterValue<EVolumeFlowUnitPrefix> VolumeFlowUnitPrefix { get; }
    }
}
