/*
 * Working point values, all unit-bearing doubles. They cover temperature and pressure, each with
 * an Aux variant, analytics quantities for concentration, mass, mol and volume fractions,
 * densities, sound speed, global and user, and WorkingPointAnalyticsValue.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicWorkingPoint : IEditState
	{
		ITransmitterValue Temperature { get; }
		ITransmitterValue TemperatureAux { get; }
		ITransmitterValue Pressure { get; }
		ITransmitterValue PressureAux { get; }
		ITransmitterValue AnalyticsConcentration { get; }
		ITransmitterValue AnalyticsFractionMass { get; }
		ITransmitterValue AnalyticsFractionMol { get; }
		ITransmitterValue AnalyticsFractionVolume { get; }
		ITransmitterValue AnalyticsDensity { get; }
		ITransmitterValue AnalyticsNormDensity { get; }
		ITransmitterValue AnalyticsSoundSpeed { get; }
		ITransmitterValue AnalyticsGlobal { get; }
		ITransmitterValue AnalyticsUser { get; }
		ITransmitterValue WorkingPointAnalyticsValue { get; }
	}
}
