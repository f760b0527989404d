/*
 * Identifies primary measurement results. The explicit numbers run from -1 to 8, and later members
 * continue implicitly: Temperature is 9 and ResultVProfileAverage is 22. Inserting a member shifts
 * every later value.
 */
namespace LordeNo.Contracts.Common
{
    public enum EPrimaryResultId
    {
        MeasurementPointSpecific = -1,
        FlowVelocity = 0,
        VolumeFlow = 1,
        NormVolumeFlow = 2,
        MassFlow = 3,
        ThermalFlow = 4,
        SoundSpeed = 5,
        Analytics = 6,
        WallThickness = 7,
        MaterialSoundSpeed = 8,
        Temperature,
        Density,
        Energy,
        Pressure,
        Power,
        CompTotalErrorDueToBondilek,
        NotAvailable,
        Invalid,
        Volume,
        NetWeight,
        Mass,
        RelativeDensity,
        WorkingPoint,
        ResultVProfileAverage,
    }

}
