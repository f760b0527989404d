/*
 * Exposes one measurement channel's settings as values that span a set of ChannelProxy objects:
 * the primary measure result, the unit for each measured quantity and for its totals, the
 * measuring point name and id, and two damping values. Initialize builds each value from a
 * selector over the proxies, registers it as an item and then subscribes to changes. AddRules
 * installs read-only and relevance rules driven by the primary result and the measurement task.
 * Changes to the primary result or a flow unit are copied to the measurement point's calculation
 * channel when it has one, and DestroyItems detaches those handlers before the base teardown.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Common;

namespace LordeNo.Logic {
	/// <summary>
	/// Implements ILogicChannelMeasure by returning the collection facades built in Initialize.
	/// </summary>
	public class MeasureFacade : TransmitterItemFacadeContainerBase<ChannelProxy>, ILogicChannelMeasure {
		/// <summary>
		/// Supplies the measurement task that AddAllRules checks and the calculation channel that
		/// the change handlers write to.
		/// </summary>
		readonly MeasurementPoint m_MeasurementPoint;
		/// <summary>
		/// The same object as the container given to the base constructor, kept with this type so
		/// that UpdateMediaList can be called on it.
		/// </summary>
		readonly MeasurementAndFluidFacade m_MeasurementAndFluidFacade;

		/// <summary>
		/// These fields are assigned only in Initialize, which runs from the constructor, so after
		/// construction they are never null.
		/// </summary>
		TransmitterValueCollectionStringFacade<ChannelProxy> m_MeasuringPointName;
		TransmitterValueCollectionStringFacade<ChannelProxy> m_MeasuringPointId;
		TransmitterValueCollectionFacade<ChannelProxy, EPrimaryResultId> m_PrimaryMeasureResult;
		TransmitterValueCollectionFacade<ChannelProxy, uint> m_SoundSpeedUnit;
		TransmitterValueCollectionFacade<ChannelProxy, uint> m_FlowVelocityUnit;
		TransmitterValueCollectionFacade<ChannelProxy, uint> m_VolumeFlowUnit;
		TransmitterValueCollectionFacade<ChannelProxy, uint> m_MassFlowUnit;
		TransmitterValueCollectionFacade<ChannelProxy, uint> m_HeatFlowUnit;
		TransmitterValueCollectionFacade<ChannelProxy, uint> m_VolumeFlowTotalUnit;
		TransmitterValueCollectionFacade<ChannelProxy, uint> m_MassFlowTotalUnit;
		TransmitterValueCollectionFacade<ChannelProxy, uint> m_HeatFlowTotalUnit;
		TransmitterValueCollectionFacade<ChannelProxy, uint> m_AnalyticsUnit;
		TransmitterValueCollectionFacade<ChannelProxy, uint> m_AnalyticsTotalUnit;
		TransmitterValueCollectionFacade<ChannelProxy> m_DampingTime;
		TransmitterValueCollectionFacade<ChannelProxy> m_DampingProcErrorDelay;

		public MeasureFacade(MeasurementAndFluidFacade container, LocalizationInfo nameLocalizationInfo,
			MeasurementPoint measurementPoint, IEnumerable<ChannelProxy> proxies)
			: base(container, proxies, nameLocalizationInfo) {

			m_MeasurementPoint = measurementPoint;
			m_MeasurementAndFluidFacade = container;
			// Runs after both readonly fields are set, because the handlers it subscribes read
			// them.
			Initialize();
		}

		#region IMeasure implementation

		public ITransmitterValue<EPrimaryResultId> PrimaryMeasureResult {
			get { return m_PrimaryMeasureResult; }

		}

		/// <summary>
		/// Computed by Helpers from this facade on each read rather than stored in a field, and not
		/// registered as an item.
		/// </summary>
		public ITransmitterValue<uint> CurrentMeasureResultUnitId {
			get { return Helpers.GetPrimaryMeasureResultUnidId(this); }

		}

		public ITransmitterValue<uint> CurrentMeasureResultTotalUnitId {
			get { return Helpers.GetPrimaryMeasureResultTotalUnidId(this); }

		}

		public ITransmitterValue<uint> SoundSpeedUnit {
			get { return m_SoundSpeedUnit; }
		}

		public ITransmitterValue<uint> FlowVelocityUnit {
			get { return m_FlowVelocityUnit; }
		}

		public ITransmitterValue<uint> VolumeFlowUnit {
			get { return m_VolumeFlowUnit; }
		}

		public ITransmitterValue<uint> MassFlowUnit {
			get { return m_MassFlowUnit; }
		}

		public ITransmitterValue<uint> HeatFlowUnit {
			get { return m_HeatFlowUnit; }
		}

		public ITransmitterValue<uint> VolumeFlowTotalUnit {
			get { return m_VolumeFlowTotalUnit; }
		}

		public ITransmitterValue<uint> MassFlowTotalUnit {
			get { return m_MassFlowTotalUnit; }
		}

		public ITransmitterValue<uint> HeatFlowTotalUnit {
			get { return m_HeatFlowTotalUnit; }
		}

		public ITransmitterValue<uint> AnalyticsUnit {
			get { return m_AnalyticsUnit; }
		}

		public ITransmitterValue<uint> AnalyticsTotalUnit {
			get { return m_AnalyticsTotalUnit; }
		}

		public ITransmitterValueString MeasuringPointName {
			get { return m_MeasuringPointName; }
		}

		public ITransmitterValueString MeasuringPointId {
			get { return m_MeasuringPointId; }
		}

		public ITransmitterValue DampingTime {
			get { return m_DampingTime; }
		}

		public ITransmitterValue DampingProcErrorDelay {
			get { return m_DampingProcErrorDelay; }
		}
		#endregion IMeasure implementation

		/// <summary>
		/// This class's rules are added before the base class's rules.
		/// </summary>
		public override void AddRules() {
			AddAllRules();
			base.AddRules();
		}

		/// <summary>
		/// The handlers are detached before the base destroys the items, so later value changes are
		/// not forwarded to the calculation channel.
		/// </summary>
		public override void DestroyItems() {
			UnsubscribeEvents();
			base.DestroyItems();
		}

		#region Initialization
		void Initialize() {
			// Each facade reads its value from every proxy in ProxyCollection through the given
			// selector, for example c => c.MeasuringPointName.
			m_MeasuringPointName = new TransmitterValueCollectionStringFacade<ChannelProxy>(this, ProxyCollection,
			                        c => c.MeasuringPointName);
			m_MeasuringPointId = new TransmitterValueCollectionStringFacade<ChannelProxy>(this, ProxyCollection, 
			                        c => c.MeasuringPointId);
			m_PrimaryMeasureResult = new TransmitterValueCollectionFacade<ChannelProxy, EPrimaryResultId>(this, ProxyCollection,
									c => c.PrimaryMeasureResult);
			m_SoundSpeedUnit = new TransmitterValueCollectionFacade<ChannelProxy, uint>(this, ProxyCollection,
									c => c.SoundSpeedUnit);
			m_FlowVelocityUnit = new TransmitterValueCollectionFacade<ChannelProxy, uint>(this, ProxyCollection,
									c => c.FlowVelocityUnit);
			m_VolumeFlowUnit = new TransmitterValueCollectionFacade<ChannelProxy, uint>(this, ProxyCollection,
									c => c.VolumeFlowUnit);
			m_MassFlowUnit = new TransmitterValueCollectionFacade<ChannelProxy, uint>(this, ProxyCollection,
									c => c.MassFlowUnit);
			m_HeatFlowUnit = new TransmitterValueCollectionFacade<ChannelProxy, uint>(this, ProxyCollection,
									c => c.HeatFlowUnit);
			m_VolumeFlowTotalUnit = new TransmitterValueCollectionFacade<ChannelProxy, uint>(this, ProxyCollection,
									c => c.VolumeFlowTotalUnit);
			m_MassFlowTotalUnit = new TransmitterValueCollectionFacade<ChannelProxy, uint>(this, ProxyCollection,
									c => c.MassFlowTotalUnit);
			m_HeatFlowTotalUnit = new TransmitterValueCollectionFacade<ChannelProxy, uint>(this, ProxyCollection,
									c => c.HeatFlowTotalUnit);
			m_AnalyticsUnit = new TransmitterValueCollectionFacade<ChannelProxy, uint>(this, ProxyCollection,
									c => c.AnalyticsUnit);
			m_AnalyticsTotalUnit = new TransmitterValueCollectionFacade<ChannelProxy, uint>(this, ProxyCollection,
									c => c.AnalyticsTotalUnit);
			m_DampingProcErrorDelay = new TransmitterValueCollectionFacade<ChannelProxy>(this, ProxyCollection,
									c => c.DampingProcErrorDelay);
			m_DampingTime = new TransmitterValueCollectionFacade<ChannelProxy>(this, ProxyCollection, c => c.DampingTime);

			// All fifteen values are registered as items of this container, including those that
			// have no change handler.
			AddItem(m_PrimaryMeasureResult);
			AddItem(m_SoundSpeedUnit);
			AddItem(m_FlowVelocityUnit);
			AddItem(m_VolumeFlowUnit);
			AddItem(m_MassFlowUnit);
			AddItem(m_HeatFlowUnit);
			AddItem(m_VolumeFlowTotalUnit);
			AddItem(m_MassFlowTotalUnit);
			AddItem(m_HeatFlowTotalUnit);
			AddItem(m_AnalyticsUnit);
			AddItem(m_AnalyticsTotalUnit);
			AddItem(m_MeasuringPointName);
			AddItem(m_MeasuringPointId);
			AddItem(m_DampingProcErrorDelay);
			AddItem(m_DampingTime);

			// SoundSpeedUnit can never be edited here. The analytics units start irrelevant, and
			// none of the rules in AddAllRules makes them relevant.
			m_SoundSpeedUnit.IsReadOnly = true;
			m_AnalyticsUnit.IsIrrelevant = true;
			m_AnalyticsTotalUnit.IsIrrelevant = true;

			SubscribeEvents();
		}

		void AddAllRules() {
			// When the task's secondary type is relevant and is not NotAvailable, the primary
			// result and all flow and total units become read-only. The type is compared against
			// EPrimaryResultId.NotAvailable.
			Rule.IfRelevantAndEqualsNot(m_MeasurementPoint.GetMeasurementTask.SecondaryMeasurementTaskType,
				EPrimaryResultId.NotAvailable)
				.SetReadOnly(m_PrimaryMeasureResult, FlowVelocityUnit, VolumeFlowUnit, VolumeFlowTotalUnit,
					MassFlowUnit, MassFlowTotalUnit, HeatFlowUnit, HeatFlowTotalUnit);

			// Each unit becomes relevant only for its matching primary result. For example,
			// VolumeFlow and NormVolumeFlow both enable VolumeFlowUnit and VolumeFlowTotalUnit,
			// while MassFlow enables only the mass units.
			Rule.IfRelevantAndEquals(m_PrimaryMeasureResult, EPrimaryResultId.SoundSpeed)
				.SetRelevant(SoundSpeedUnit);
			Rule.IfRelevantAndEquals(m_PrimaryMeasureResult, EPrimaryResultId.FlowVelocity)
				.SetRelevant(FlowVelocityUnit);
			Rule.IfRelevantAndEqualsAny(m_PrimaryMeasureResult, EPrimaryResultId.VolumeFlow, EPrimaryResultId.NormVolumeFlow)
				.SetRelevant(VolumeFlowUnit, VolumeFlowTotalUnit);
			Rule.IfRelevantAndEquals(m_PrimaryMeasureResult, EPrimaryResultId.MassFlow)
				.SetRelevant(MassFlowUnit, MassFlowTotalUnit);
			Rule.IfRelevantAndEquals(m_PrimaryMeasureResult, EPrimaryResultId.ThermalFlow)
				.SetRelevant(HeatFlowUnit, HeatFlowTotalUnit);
		}

		void SubscribeEvents() {
			// Removing first keeps a repeated call from attaching each handler twice. For an
			// ordinary event, removing a handler that is not attached does nothing.
			UnsubscribeEvents();
			// SoundSpeedUnit, the analytics units, the damping values, the name and the id get no
			// handler, so their changes are not copied to the calculation channel.
			m_PrimaryMeasureResult.ValueChanged += OnPrimaryMeasureChanged;
			m_FlowVelocityUnit.ValueChanged += OnFlowVelocityUnitChanged;
			m_VolumeFlowUnit.ValueChanged += OnVolumeFlowUnitChanged;
			m_MassFlowUnit.ValueChanged += OnMassFlowUnitChanged;
			m_HeatFlowUnit.ValueChanged += OnHeatFlowUnitChanged;
			m_VolumeFlowTotalUnit.ValueChanged += OnVolumeFlowTotalUnitChanged;
			m_MassFlowTotalUnit.ValueChanged += OnMassFlowTotalUnitChanged;
			m_HeatFlowTotalUnit.ValueChanged += OnHeatFlowTotalUnitChanged;
		}

		void UnsubscribeEvents() {
			m_PrimaryMeasureResult.ValueChanged -= OnPrimaryMeasureChanged;
			m_FlowVelocityUnit.ValueChanged -= OnFlowVelocityUnitChanged;
			m_VolumeFlowUnit.ValueChanged -= OnVolumeFlowUnitChanged;
			m_MassFlowUnit.ValueChanged -= OnMassFlowUnitChanged;
			m_HeatFlowUnit.ValueChanged -= OnHeatFlowUnitChanged;
			m_VolumeFlowTotalUnit.ValueChanged -= OnVolumeFlowTotalUnitChanged;
			m_MassFlowTotalUnit.ValueChanged -= OnMassFlowTotalUnitChanged;
			m_HeatFlowTotalUnit.ValueChanged -= OnHeatFlowTotalUnitChanged;
		}

		#endregion Initialization

		#region Events
		/// <summary>
		/// The new primary result is copied only if the measurement point has a calculation channel
		/// with a Measure.
		/// </summary>
		void OnPrimaryMeasureChanged(object sender, EventArgs e) {
			var result = m_PrimaryMeasureResult.Value;
			if (m_MeasurementPoint.CalculationChannel != null && m_MeasurementPoint.CalculationChannel.Measure != null)
				m_MeasurementPoint.CalculationChannel.Measure.PrimaryMeasureResult.Value = result;
			// The media list is refreshed even when there is no calculation channel to update.
			m_MeasurementAndFluidFacade.UpdateMediaList();
		}

		void OnFlowVelocityUnitChanged(object sender, EventArgs e) {
			// Each unit handler passes its current value and a selector for the matching unit on
			// the calculation channel's Measure.
			UpdateCalculationChannelUnit(FlowVelocityUnit.Value, measure => measure.FlowVelocityUnit);
		}

		void OnVolumeFlowUnitChanged(object sender, EventArgs e) {
			UpdateCalculationChannelUnit(VolumeFlowUnit.Value, measure => measure.VolumeFlowUnit);
		}

		void OnMassFlowUnitChanged(object sender, EventArgs e) {
			UpdateCalculationChannelUnit(MassFlowUnit.Value, measure => measure.MassFlowUnit);
		}

		void OnHeatFlowUnitChanged(object sender, EventArgs e) {
			UpdateCalculationChannelUnit(HeatFlowUnit.Value, measure => measure.HeatFlowUnit);
		}

		void OnVolumeFlowTotalUnitChanged(object sender, EventArgs e) {
			UpdateCalculationChannelUnit(VolumeFlowTotalUnit.Value, measure => measure.VolumeFlowTotalUnit);
		}

		void OnMassFlowTotalUnitChanged(object sender, EventArgs e) {
			UpdateCalculationChannelUnit(MassFlowTotalUnit.Value, measure => measure.MassFlowTotalUnit);
		}

		void OnHeatFlowTotalUnitChanged(object sender, EventArgs e) {
			UpdateCalculationChannelUnit(HeatFlowTotalUnit.Value, measure => measure.HeatFlowTotalUnit);
		}

		/// <summary>
		/// Returns silently when the calculation channel or its Measure is null. Otherwise it
		/// writes the unit through the selector. For example, changing VolumeFlowUnit to 5 sets
		/// CalculationChannel.Measure.VolumeFlowUnit.Value to 5.
		/// </summary>
		void UpdateCalculationChannelUnit(uint unit, Func<ILogicChannelMeasure, ITransmitterValue<uint>> funcToUnit) {
			if (m_MeasurementPoint.CalculationChannel == null) return;
			var measure = m_MeasurementPoint.CalculationChannel.Measure;
			if (measure == null) return;
			funcToUnit(measure).Value = unit;
		}
		#endregion Events
	}
}
