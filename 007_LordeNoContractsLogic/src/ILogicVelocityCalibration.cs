/*
 * One velocity calibration: a usage setting plus slope and offset as unit-bearing doubles.
 */
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicVelocityCalibration : IEditState
	{
		ITransmitterValue<EUsage> Usage { get; }
		ITransmitterValue Slope { get; }
		ITransmitterValue Offset { get; }
	}
}
