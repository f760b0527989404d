/*
 * Abstract base for setup view models that present unit selectors for each measured quantity and
 * show only the selectors relevant to the channel's primary result. The measure is taken from the
 * edit state, either directly or through a measurement-and-fluid wrapper. Ten enum view models are
 * built from its unit values; each total-unit list is derived from the currently selected rate
 * unit. Handlers on the measure refresh the option lists and visibility flags when the primary
 * result changes, and refresh the matching total unit when a rate unit changes. UnsubscribeEvents
 * detaches these handlers and the child view models.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
	public abstract class TransmitterUnitViewModelBase : SetupViewModelBase
	{
		/// <summary>
		/// Provides the unit values and is the source of every event this class listens to.
		/// </summary>
		private readonly ILogicChannelMeasure m_Measure;

		protected TransmitterUnitViewModelBase(IEditState editState)
			: base(editState)
		{
		    // The edit state is either the channel measure itself or an object that exposes it
		    // through its Measure property.
		    if (editState is ILogicChannelMeasure)
		    {
                m_Measure = editState as ILogicChannelMeasure;
		    }
            else if (editState is ILogicMeasurementAndFluid)
            {
                var measurementAndFluid = editState as ILogicMeasurementAndFluid;
                m_Measure = measurementAndFluid.Measure;
            }

			var soundspeedUnit = m_Measure.SoundSpeedUnit;
			var flowVelocityUnit = m_Measure.FlowVelocityUnit;
			var volumeFlowUnit = m_Measure.VolumeFlowUnit;
			var volumeFlowTotalUnit = m_Measure.VolumeFlowTotalUnit;
			var massFlowUnit = m_Measure.MassFlowUnit;
			var massFlowTotalUnit = m_Measure.MassFlowTotalUnit;
			var heatFlowUnit = m_Measure.HeatFlowUnit;
			var heatFlowTotalUnit = m_Measure.HeatFlowTotalUnit;
			var analyticsUnit = m_Measure.AnalyticsUnit;
			var analyticsTotalUnit = m_Measure.AnalyticsTotalUnit;

			SoundspeedUnit = new TransmitterValueEnumViewModel<uint>(soundspeedUnit, TransmitterHelper.GetTransmitterUnits(EPrimaryResultId.SoundSpeed));
			FlowVelocityUnit = new TransmitterValueEnumViewModel<uint>(flowVelocityUnit, TransmitterHelper.GetTransmitterUnits(EPrimaryResultId.FlowVelocity));
			VolumeFlowUnit = new TransmitterValueEnumViewModel<uint>(volumeFlowUnit, TransmitterHelper.GetTransmitterUnits(EPrimaryResultId.VolumeFlow));
			// The total-unit options depend on the rate unit's current Value, so each rate
			// selector must be created before its total selector. The same order holds for mass
			// and heat flow.
			VolumeFlowTotalUnit = new TransmitterValueEnumViewModel<uint>(volumeFlowTotalUnit, TransmitterHelper.GetTransmitterTotalUnits(EPrimaryResultId.VolumeFlow, VolumeFlowUnit.Value));
			MassFlowUnit = new TransmitterValueEnumViewModel<uint>(massFlowUnit, TransmitterHelper.GetTransmitterUnits(EPrimaryResultId.MassFlow));
			MassFlowTotalUnit = new TransmitterValueEnumViewModel<uint>(massFlowTotalUnit, TransmitterHelper.GetTransmitterTotalUnits(EPrimaryResultId.MassFlow, MassFlowUnit.Value));
			HeatFlowUnit = new TransmitterValueEnumViewModel<uint>(heatFlowUnit, TransmitterHelper.GetTransmitterUnits(EPrimaryResultId.ThermalFlow));
			HeatFlowTotalUnit = new TransmitterValueEnumViewModel<uint>(heatFlowTotalUnit, TransmitterHelper.GetTransmitterTotalUnits(EPrimaryResultId.ThermalFlow, HeatFlowUnit.Value));
			AnalyticsUnit = new TransmitterValueEnumViewModel<uint>(analyticsUnit, TransmitterHelper.GetTransmitterUnits(EPrimaryResultId.Analytics));
			AnalyticsTotalUnit = new TransmitterValueEnumViewModel<uint>(analyticsTotalUnit, TransmitterHelper.GetTransmitterTotalUnits(EPrimaryResultId.Analytics, AnalyticsUnit.Value));

			// Called only after every selector property is set, because the handlers read those
			// properties.
			Subscribe();
		}

		public TransmitterValueEnumViewModel<uint> SoundspeedUnit { get; private set; }

		public TransmitterValueEnumViewModel<uint> FlowVelocityUnit { get; private set; }

		public TransmitterValueEnumViewModel<uint> VolumeFlowUnit { get; private set; }

		public TransmitterValueEnumViewModel<uint> VolumeFlowTotalUnit { get; private set; }

		public TransmitterValueEnumViewModel<uint> MassFlowUnit { get; private set; }

		public TransmitterValueEnumViewModel<uint> MassFlowTotalUnit { get; private set; }

		public TransmitterValueEnumViewModel<uint> HeatFlowUnit { get; private set; }

		public TransmitterValueEnumViewModel<uint> HeatFlowTotalUnit { get; private set; }

		public TransmitterValueEnumViewModel<uint> AnalyticsUnit { get; private set; }

		public TransmitterValueEnumViewModel<uint> AnalyticsTotalUnit { get; private set; }

		/// <summary>
		/// Each flag is true only for its own primary result. Volume flow and norm volume flow
		/// share the volume flow selectors, so at most one group is visible at a time.
		/// </summary>
		public bool IsSoundspeedUnitVisible
		{
			get
			{
				return EPrimaryResultId.SoundSpeed == m_Measure.PrimaryMeasureResult.Value;
			}
		}

		public bool IsFlowVelocityUnitVisible
		{
			get
			{
				return EPrimaryResultId.FlowVelocity == m_Measure.PrimaryMeasureResult.Value;
			}
		}

		public bool IsVolumeFlowUnitVisible
		{
			get
			{
				return EPrimaryResultId.VolumeFlow == m_Measure.PrimaryMeasureResult.Value || EPrimaryResultId.NormVolumeFlow == m_Measure.PrimaryMeasureResult.Value;
			}
		}

		public bool IsMassFlowUnitVisible
		{
			get
			{
				return EPrimaryResultId.MassFlow == m_Measure.PrimaryMeasureResult.Value;
			}
		}

		public bool IsHeatFlowUnitVisible
		{
			get
			{
				return EPrimaryResultId.ThermalFlow == m_Measure.PrimaryMeasureResult.Value;
			}
		}

		public bool IsAnalyticsUnitVisible
		{
			get
			{
				return EPrimaryResultId.Analytics == m_Measure.PrimaryMeasureResult.Value;
			}
		}

		/// <summary>
		/// Detaches this class's own handlers first, then each child selector, then the base class.
		/// </summary>
		public override void UnsubscribeEvents()
		{
			Unsubscribe();

			SoundspeedUnit.UnsubscribeEvents();
			FlowVelocityUnit.UnsubscribeEvents();
			VolumeFlowUnit.UnsubscribeEvents();
			VolumeFlowTotalUnit.UnsubscribeEvents();
			MassFlowUnit.UnsubscribeEvents();
			MassFlowTotalUnit.UnsubscribeEvents();
			HeatFlowUnit.UnsubscribeEvents();
			HeatFlowTotalUnit.UnsubscribeEvents();
			AnalyticsUnit.UnsubscribeEvents();
			AnalyticsTotalUnit.UnsubscribeEvents();

			base.UnsubscribeEvents();
		}

		/// <summary>
		/// Reloads the option lists only for the newly selected result. For norm volume flow, the
		/// volume flow selectors are reloaded using the norm volume flow id. Results not listed in
		/// the switch, such as Analytics, reach only the visibility notifications. All six flags
		/// are raised every time, because any of them may have flipped.
		/// </summary>
		private void OnMeasureChanged(object sender, System.EventArgs e)
		{
			var primaryMeasureResult = m_Measure.PrimaryMeasureResult.Value;

			// update unit values 
			switch (primaryMeasureResult)
			{
				case EPrimaryResultId.SoundSpeed:
					SoundspeedUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterUnits(primaryMeasureResult));
					break;
				case EPrimaryResultId.FlowVelocity:
					FlowVelocityUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterUnits(primaryMeasureResult));
					break;
				case EPrimaryResultId.VolumeFlow:
				case EPrimaryResultId.NormVolumeFlow:
					VolumeFlowUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterUnits(primaryMeasureResult));
					VolumeFlowTotalUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterTotalUnits(primaryMeasureResult, VolumeFlowUnit.Value));
					break;
				case EPrimaryResultId.MassFlow:
					MassFlowUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterUnits(primaryMeasureResult));
					MassFlowTotalUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterTotalUnits(primaryMeasureResult, MassFlowUnit.Value));
					break;
				case EPrimaryResultId.ThermalFlow:
					HeatFlowUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterUnits(primaryMeasureResult));
					HeatFlowTotalUnit.UpdateSourceValues(TransmitterHelper.GetTransmitterTotalUnits(primaryMeasureResult, HeatFlowUnit.Value));
					break;
			}

			OnPropertyChanged(() => IsSoundspeedUnitVisible);
			OnPropertyChanged(() => IsFlowVelocityUnitVisible);
			OnPropertyChanged(() => IsVolumeFlowUnitVisible);
			OnPropertyChanged(() => IsMassFlowUnitVisible);
			OnPropertyChanged(() => IsHeatFlowUnitVisible);
			OnPropertyChanged(() => IsAnalyticsUnitVisible);
		}

		/// <summary>
		/// A change of the measure's volume flow unit recomputes the total-unit options and value
		/// for the new rate unit. The mass and heat flow handlers below do the same for their own
		/// pairs.
		/// </summary>
		private void OnVolumeFlowUnitChanged(object sender, System.EventArgs e)
		{
			TransmitterHelper.UpdateTransmitterTotalValue(EPrimaryResultId.VolumeFlow, VolumeFlowTotalUnit, VolumeFlowUnit.Value);
		}

		private void OnMassFlowUnitChanged(object sender, System.EventArgs e)
		{
			TransmitterHelper.UpdateTransmitterTotalValue(EPrimaryResultId.MassFlow, MassFlowTotalUnit, MassFlowUnit.Value);
		}

		private void OnHeatFlowUnitChanged(object sender, System.EventArgs e)
		{
			TransmitterHelper.UpdateTransmitterTotalValue(EPrimaryResultId.ThermalFlow, HeatFlowTotalUnit, HeatFlowUnit.Value);
		}

		/// <summary>
		/// Removing the handlers first means a repeated Subscribe never attaches a handler twice.
		/// Removing a handler that is not attached has no effect on a C# event.
		/// </summary>
		private void Subscribe()
		{
			Unsubscribe();

			m_Measure.PrimaryMeasureResult.ValueChanged += OnMeasureChanged;

			m_Measure.VolumeFlowUnit.ValueChanged += OnVolumeFlowUnitChanged;
			m_Measure.MassFlowUnit.ValueChanged += OnMassFlowUnitChanged;
			m_Measure.HeatFlowUnit.ValueChanged += OnHeatFlowUnitChanged;
		}

		private void Unsubscribe()
		{
			m_Measure.PrimaryMeasureResult.ValueChanged -= OnMeasureChanged;

			m_Measure.VolumeFlowUnit.ValueChanged -= OnVolumeFlowUnitChanged;
			m_Measure.MassFlowUnit.ValueChanged -= OnMassFlowUnitChanged;
			m_Measure.HeatFlowUnit.ValueChanged -= OnHeatFlowUnitChanged;
		}
	}
}
