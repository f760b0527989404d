/*
 * Wraps a channel's fluid record as a working point made of two temperatures, two pressures and a
 * concentration value. Each is a property object whose lambdas read or write the matching field of
 * the record at call time. Every property gets its range and default here, from the shared
 * defaults tables or from values given inline.
 */
namespace LordeNo.DataSource.Common
{
	using LordeNo.Contracts.DataSource;
	using LordeNo.Contracts.Common;
	using ArmFluxus = ArmFluxus;
	using ArmFluxusDefaults = ArmFluxus.ArmFluxusDefaults;
	using LordeNo.Definitions;

	internal class WorkingPoint : ModelBase, IWorkingPoint
	{
		private readonly Generated.PhysicalChannelFluid m_Fluid;

		public WorkingPoint(Generated.PhysicalChannelFluid fluid, DataChangedHandler dataChangedHandler) : base(dataChangedHandler)
		{
			this.m_Fluid = fluid;

			// One combined min/max set built from three default ranges. Both temperature
			// properties share it, so they are bounded alike.
			var TEMP_A = new ArmFluxus.MinMaxContainerCombo<double>(
				ArmFluxusDefaults.MinMax.FluidTemperature.AsDouble,
				ArmFluxusDefaults.MinMax.FluidTemperatureHPI.AsDouble,
				ArmFluxusDefaults.MinMax.FluidTemperatureWI.AsDouble);

			// The main and auxiliary temperatures differ only in their field and default, 20.0
			// against 40.0.
			Temperature = new Models.QualifiedFluxusProperty<double>("Temperature",
				v => { SetValue(ref this.m_Fluid.Temperature, v); },
				() => { return this.m_Fluid.Temperature; },
					TEMP_A,
					Units.Temperature.Celsius2Prec,
					new ArmFluxus.CustomDefaultContainer<double>(20.0));


			TemperatureAux = new Models.QualifiedFluxusProperty<double>("TemperatureAux",
				v => { SetValue(ref this.m_Fluid.TemperatureAux, v); },
				() => { return this.m_Fluid.TemperatureAux; },
					TEMP_A,
					Units.Temperature.Celsius2Prec,
					new ArmFluxus.CustomDefaultContainer<double>(40.0));

			// Both pressures share the FluidPressure range, the BarA3Prec unit and a default of
			// 1.0.
			Pressure = new Models.QualifiedFluxusProperty<double>("Pressure",
				v => { SetValue(ref this.m_Fluid.Pressure, v); },
				() => { return this.m_Fluid.Pressure; },
					ArmFluxusDefaults.MinMax.FluidPressure.AsDouble,
					Units.Pressure.BarA3Prec,
					new ArmFluxus.CustomDefaultContainer<double>(1.0));

			PressureAux = new Models.QualifiedFluxusProperty<double>("PressureAux",
				v => { SetValue(ref this.m_Fluid.PressureAux, v); },
				() => { return this.m_Fluid.PressureAux; },
					ArmFluxusDefaults.MinMax.FluidPressure.AsDouble,
					Units.Pressure.BarA3Prec,
					new ArmFluxus.CustomDefaultContainer<double>(1.0));

			// Named Analytics but bound to the record's Concentration field. It uses the range
			// marked WithoutBounds, takes no unit argument and defaults to zero.
			Analytics = new Models.BoundedFluxusProperty<double>("Analytics",
				v => { SetValue(ref this.m_Fluid.Concentration, v); },
				() => { return this.m_Fluid.Concentration; },
					ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
					ArmFluxusDefaults.Values.User.DoubleZero);
		}

		public IQualifiedFluxusProperty<double> Temperature {get; private set;}
		public IQualifiedFluxusProperty<double> TemperatureAux {get; private set;}
		public IQualifiedFluxusProperty<double> Pressure {get; private set;}
		public IQualifiedFluxusProperty<double> PressureAux {get; private set;}
		public IBoundedFluxusProperty<double> Analytics {get; private set;}
	}
}
