/*
 * Holds a fixed snapshot of fluid name, temperature and sound speed, each wrapped with a property
 * name; the two numbers also carry their unit definitions.
 */
using LordeNo.Contracts.DataSource;
using System.ComponentModel;

namespace LordeNo.DataSource.Common.Models.Data.Snaps
{
	internal class SignalSnapFluidProperties : ISignalSnapFluidProperties
	{	
	    /// <summary>
	    /// Name, temperature and sound speed are wrapped once here and, with private setters, are
	    /// never replaced.
	    /// </summary>
	    public SignalSnapFluidProperties(string fluidName, double temperature, double soundspeed)
		{
			FluidName = new SignalSnapProperty<string>(fluidName, "FluidName");
            this.FluidTemperature = new QualifiedSignalSnapProperty<double>(temperature, "FluidTemperature", Definitions.Units.Temperature.Celsius2Prec);
            this.Soundspeed = new QualifiedSignalSnapProperty<double>(soundspeed, "FluidSoundspeed", Definitions.Units.SoundSpeed.MeterPerSecond2Prec);
        }

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ISignalSnapProperty<string> FluidName { get; private set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IQualifiedSignalSnapProperty<double> FluidTemperature { get; private set; }

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IQualifiedSignalSnapProperty<double> Soundspeed { get; private set; }
    }
}
