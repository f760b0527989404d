/*
 * Builds the ultrasonic kind of physical channel from one generated channel record. It hands each
 * sub-record to its own wrapper and exposes the flow cut-off and maximum flow velocity limits
 * directly. Every wrapper gets the same change handler, so edits anywhere in the tree report
 * through one path. The flow limits are property objects whose lambdas capture this and read or
 * write the Range records at each call. Their bounds, unit and defaults come from the shared
 * defaults tables.
 */
namespace LordeNo.DataSource.Common
{
	using System;
	using System.ComponentModel;
	using LordeNo.Contracts.DataSource;
	using LordeNo.Contracts.Common;
	using LordeNo.Definitions;
	using static LordeNo.Definitions.Units;
	using ArmFluxus = ArmFluxus;
	using ArmFluxusDefaults = ArmFluxus.ArmFluxusDefaults;


	internal class UltrasonicChannel : PhysicalChannelBase, IUltrasonicChannel
	{
		/// <summary>
		/// Both ranges are kept so the property lambdas below always have a record to reach; each
		/// holds a usage flag plus positive and negative limits.
		/// </summary>
		private readonly Generated.Range m_FlowVelocity;
		private readonly Generated.Range m_CutOffFlow;

		public UltrasonicChannel(
			Generated.PhysicalChannel physicalChannel, 
			LordeNo.Contracts.Common.IUserSubstances userSubstances,
			bool isV25Imported,
			LordeNo.Contracts.DataSource.IMeasuring globalMeasuring, 
			DataChangedHandler dataChangedHandler) : base(physicalChannel, isV25Imported, userSubstances, dataChangedHandler)
		{
			// Missing Flow, MaxFlowVelocity or CutOffFlow parts are replaced by new empty records,
			// so the lambdas never dereference null. In that case the values edited here sit in
			// records held only by this object, and this code does not link them into
			// physicalChannel.
			var pf = physicalChannel.Flow ?? new Generated.PhysicalChannelFlow();
			this.m_FlowVelocity = pf.MaxFlowVelocity ?? new Generated.Range();
			this.m_CutOffFlow = pf.CutOffFlow ?? new Generated.Range();

			Pipe = new Pipe(physicalChannel.Pipe, dataChangedHandler);
			Transducer = new Transducer(physicalChannel.Transducer, dataChangedHandler);
			Signal = new Signal(physicalChannel.Signal, dataChangedHandler);
			// Corrections is the only wrapper that is also given the global measuring settings.
			PhysicalChannelCorrections = new PhysicalChannelCorrections(physicalChannel.Corrections, globalMeasuring, dataChangedHandler);
			PhysicalChannelProfileCorrections = new PhysicalChannelProfileCorrections(physicalChannel.ProfileCorr, dataChangedHandler);
			MiscSetups = new MiscSetups(physicalChannel.MiscSetups, dataChangedHandler);
			// NoiseTrek is defaulted the same way; the other parts above are passed on as they
			// are.
			var noisetrek = physicalChannel.NoiseTrek ?? new Generated.PhysicalChannelNoiseTrek();
			Noisetrek = new Noisetrek(noisetrek, dataChangedHandler);

			// Usage is stored as a raw uint and converted back through EUsg.From on each read.
			FlowCutOffFlowUsageEnum = new Models.FluxusProperty<EUsage>("FlowCutOffFlowUsageEnum",
				v => { SetValue(ref this.m_CutOffFlow.Usage_enum, (uint)v); },
				() => { return ArmFluxus.EUsg.From(this.m_CutOffFlow.Usage_enum); },
					ArmFluxusDefaults.Usages.CutOffFlow.AsEUsage);

			// The positive and negative cut-off limits share the FlowVelocityLowCut range and the
			// same unit.
			FlowCutOffFlowPositive = new Models.QualifiedFluxusProperty<double>("FlowCutOffFlowPositive",
				v => { SetValue(ref this.m_CutOffFlow.Positive, v); },
				() => { return this.m_CutOffFlow.Positive; },
					ArmFluxusDefaults.MinMax.FlowVelocityLowCut.AsDouble,
					Units.FlowVelocity.MetersPerSecond2Prec,
					ArmFluxusDefaults.Values.FlowVelocLowCutPos.AsDouble);

			FlowCutOffFlowNegative = new Models.QualifiedFluxusProperty<double>("FlowCutOffFlowNegative",
				v => { SetValue(ref this.m_CutOffFlow.Negative, v); },
				() => { return this.m_CutOffFlow.Negative; },
					ArmFluxusDefaults.MinMax.FlowVelocityLowCut.AsDouble,
					Units.FlowVelocity.MetersPerSecond2Prec,
					ArmFluxusDefaults.Values.FlowVelocLowCutPos.AsDouble);

			MaxFlowVelocityUsageEnum = new Models.FluxusProperty<EUsage>("MaxFlowVelocityUsageEnum",
				v => { SetValue(ref this.m_FlowVelocity.Usage_enum, (uint)v); },
				() => { return ArmFluxus.EUsg.From(this.m_FlowVelocity.Usage_enum); },
					ArmFluxusDefaults.Usages.MaxFlowVelocity.AsEUsage);

			// The maximum flow velocity limits use the FlowVelocityMax range rather than the
			// low-cut one.
			MaxFlowVelocityPositive = new Models.QualifiedFluxusProperty<double>("MaxFlowVelocityPositive",
				v => { SetValue(ref this.m_FlowVelocity.Positive, v); },
				() => { return this.m_FlowVelocity.Positive; },
					ArmFluxusDefaults.MinMax.FlowVelocityMax.AsDouble,
					Units.FlowVelocity.MetersPerSecond2Prec,
					ArmFluxusDefaults.Values.FlowVelocMaxPos.AsDouble);

			MaxFlowVelocityNegative = new Models.QualifiedFluxusProperty<double>("MaxFlowVelocityNegative",
				v => { SetValue(ref this.m_FlowVelocity.Negative, v); },
				() => { return this.m_FlowVelocity.Negative; },
					ArmFluxusDefaults.MinMax.FlowVelocityMax.AsDouble,
					Units.FlowVelocity.MetersPerSecond2Prec,
					ArmFluxusDefaults.Values.FlowVelocMaxPos.AsDouble);

		}



		/// <summary>
		/// ExpandableObjectConverter lets a property grid open the nested object and show its own
		/// properties.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IPipe Pipe { get; private set; }
		/// <summary>
		/// A fixed value, so this class always reports itself as Ultrasonic.
		/// </summary>
		public override LordeNo.Contracts.DataSource.EPhysicalChannelType Type { get { return LordeNo.Contracts.DataSource.EPhysicalChannelType.Ultrasonic; } }
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ITransducer Transducer { get; private set; }
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ISignal Signal { get; private set; }
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IMiscSetups MiscSetups { get; private set; }
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public INoisetrek Noisetrek { get; private set; }
		
		public IFluxusProperty<EUsage> FlowCutOffFlowUsageEnum { get; private set; }
		public IQualifiedFluxusProperty<double> FlowCutOffFlowPositive { get; private set; }
		public IQualifiedFluxusProperty<double> FlowCutOffFlowNegative { get; private set; }

		public IFluxusProperty<EUsage> MaxFlowVelocityUsageEnum { get; private set; }
		public IQualifiedFluxusProperty<double> MaxFlowVelocityPositive { get; private set; }
		public IQualifiedFluxusProperty<double> MaxFlowVelocityNegative { get; private set; }

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public LordeNo.Contracts.DataSource.IPhysicalChannelCorrections PhysicalChannelCorrections { get; private set; }
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IPhysicalChannelProfileCorrections PhysicalChannelProfileCorrections { get; private set; }
	}
}
