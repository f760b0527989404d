/*
 * Describes an 'other' fluid entry: an id, the measurement points using it, and its sound speed
 * range, viscosity, damping, density and gas compression factor.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicOtherFluid : IMedium, IEditState
	{
		int Id { get; }
		IEnumerable<ILogicMeasurementPoint> MeasurementPoints { get; }
		ITransmitterValue SoundSpeedMin { get; }
		ITransmitterValue SoundSpeedMax { get; }
		ITransmitterValue Viscocity { get; }
		ITransmitterValue Damping { get; }
		ITransmitterValue Density { get; }
		ITransmitterValue GasCompressionFactor { get; }
	}
}
