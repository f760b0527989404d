/*
 * Represents fluid selection: fluid type, application and selection mode, the selected fluid's
 * descriptor and name, a settable selected entry from an available list, the analytic result and
 * unit choices with the analytic measures on offer, and the fluid's sound speed range, density,
 * viscosity and gas compression factor. Events report changes to the selection, to other or user
 * fluid selection, and to both available lists.
 */
using System;
using System.Collections.Generic;

using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicSelectedFluid : IEditState
	{
		ITransmitterValue<EFluidType> FluidType { get; }
		ITransmitterValue<string> Application { get; }
		ITransmitterValue<EFluidSelectionMode> FluidSelectionMode { get; }

		ITransmitterValue<ushort> SelectedFluidDescriptor { get; }
		ITransmitterValue<string> SelectedFluidName { get; }
		ILogicSelectableFluid SelectedFluid { get; set; }
		IEnumerable<ILogicSelectableFluid> AvailableFluids { get; }

		// Analytic properties
		ITransmitterValue<EAnalyticResult> AnalyticMeasureResult { get; }
		ITransmitterValue<uint> AnalyticsConcentrationUnit { get; }
		ITransmitterValue<uint> AnalyticsFractionMassUnit { get; }
		ITransmitterValue<uint> AnalyticsFractionMolUnit { get; }
		ITransmitterValue<uint> AnalyticsFractionVolumeUnit { get; }
		ITransmitterValue<string> AnalyticsUserUnit { get; }
		ITransmitterValue<string> AnalyticsGlobalUnit { get; }

		IEnumerable<ILogicAnalyticMeasure> AvailableAnalyticMeasures { get; }

		// Material properties
		ITransmitterValue<double> SoundspeedMax { get; }
		ITransmitterValue<double> SoundspeedMin { get; }

		/// <summary>
		/// Soundspeed is untyped, unlike the double-typed limits and properties around it.
		/// </summary>
		ITransmitterValue Soundspeed { get; }
		ITransmitterValue<double> Density { get; }
		ITransmitterValue<double> KinematicViscosity { get; }
		ITransmitterValue<double> GasCompressionFactor { get; }

		event EventHandler SelectedFluidChanged;

		event EventHandler OtherFluidSelectedChanged;
		event EventHandler UserFluidSelectedChanged;
		event EventHandler AvailableFluidsChanged;

		event EventHandler AvailableAnalyticMeasuresChanged;

		void CreateNewOtherFluid();
	}
}
