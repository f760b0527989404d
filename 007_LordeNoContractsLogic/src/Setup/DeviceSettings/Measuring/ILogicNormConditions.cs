/*
 * Norm conditions as two unit-bearing values: temperature and pressure.
 */
using LordeNo.Contracts.DataProvider;

namespace LordeNo.Contracts.Logic.Setup.DeviceSettings.Measuring
{
	public interface ILogicNormConditions : IEditState
	{
		ITransmitterValue NormTemperature { get; }
		ITransmitterValue NormPressure { get; }
	}
}
