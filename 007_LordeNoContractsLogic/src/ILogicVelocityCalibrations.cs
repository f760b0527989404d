/*
 * Groups the single velocity calibration with the weighting factor and pipe calibration lists,
 * each list having its own usage setting held as a transmitter value.
 */
using System.Collections.Generic;

using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicVelocityCalibrations : IEditState
	{
		ILogicVelocityCalibration VelocityCalibration { get; }
		ITransmitterValue<EUsage> WeightingFactorUsage { get; }
		ITransmitterValue<EUsage> LwtPipeCalibrationUsage { get; }

		IEnumerable<ILogicWeightingFactor> WeightingFactors { get; }
		IEnumerable<ILogicPipeCalibration> PipeCalibrations { get; }
	}
}
