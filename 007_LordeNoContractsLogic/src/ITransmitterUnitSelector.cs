using System;

using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	/// <summary>
	/// Selects units for quantities that have no GPP of their own.
	/// </summary>
	public enum EUnitSelectionMode
	{
		Uncorrected = 0,
		CorrectedTo0,
		CorrectedToBc,
		VelocityOfSound,
		Density,
		KinematicViscosity,
		DynamicViscosity,
		TemperatureAux,
		TemperatureNorm,
		PressureAux,
		PressureNorm,
		NormalDensity
	}

	/// <summary>
	/// The channel overload allows units to differ from one channel to another.
	/// </summary>
	public interface ITransmitterUnitSelector
	{
		IUnit GetUnit(GPP gpp);
		IUnit GetUnit(EUnitSelectionMode mode);
		IUnit GetUnit(GPP gpp, string channelId);
		event EventHandler UnitChanged;
	}
}
