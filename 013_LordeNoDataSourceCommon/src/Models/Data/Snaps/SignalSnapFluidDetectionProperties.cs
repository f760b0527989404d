/*
 * Holds one fixed snapshot of fluid detection values: a relevance flag and the pipe and fluid
 * from/to values, each wrapped with a property name and the time unit MicroSeconds3Prec. All
 * values are set in the constructor and have private setters, so they do not change afterwards.
 */
using LordeNo.Contracts.DataSource;
using System.ComponentModel;

namespace LordeNo.DataSource.Common.Models.Data.Snaps
{
    internal class SignalSnapFluidDetectionProperties : ISignalSnapFluidDetectionProperties
    {
        internal SignalSnapFluidDetectionProperties(bool isRelevant, double pipeFrom, double pipeTo, double fluidFrom, double fluidTo)
        {
            IsRelevant = isRelevant;
            PipeFrom = new QualifiedSignalSnapProperty<double>(pipeFrom, "FluidDetectionModePipeFrom", Definitions.Units.Time.MicroSeconds3Prec);
            PipeTo = new QualifiedSignalSnapProperty<double>(pipeTo, "FluidDetectionModePipeTo", Definitions.Units.Time.MicroSeconds3Prec);
            this.FluidFrom = new QualifiedSignalSnapProperty<double>(fluidFrom, "FluidDetectionModeFluidFrom", Definitions.Units.Time.MicroSeconds3Prec);
            FluidTo = new QualifiedSignalSnapProperty<double>(fluidTo, "FluidDetectionModeFluidTo", Definitions.Units.Time.MicroSeconds3Prec);
        }

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public bool IsRelevant { get; private set; }

		/// <summary>
		/// ExpandableObjectConverter lets a property grid expand the wrapper and show its own
		/// members as children.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IQualifiedSignalSnapProperty<double> PipeFrom { get; private set; }

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IQualifiedSignalSnapProperty<double> PipeTo { get; private set; }

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IQualifiedSignalSnapProperty<double> FluidFrom { get; private set; }

		[TypeConverter(typeof(ExpandableObjectConverter))]
        public IQualifiedSignalSnapProperty<double> FluidTo { get; private set; }
    }
}
