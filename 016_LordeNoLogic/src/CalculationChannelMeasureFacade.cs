/*
 * Exposes a calculation channel's measurement settings as facade items that each wrap the
 * same-named value on a CalculationChannelProxy: the primary result selection, a unit id per
 * measured quantity and its total, the measuring point name and id, and two damping values. The
 * constructor stores its collaborators, then builds and registers every wrapper, sets initial
 * flags and subscribes to changes of the selected result. When that selection changes, the owning
 * channel's calculation facade is asked to update its unit-dependent values. AddRules adds rules
 * tied to the selection and the measurement task ahead of the base rules, and DestroyItems
 * unsubscribes before the base teardown.
 */
#region Using Directives

using System;
using LordeNo.Contracts.Common;
using LordeNo.Localization;

#endregion

namespace LordeNo.Logic
{
    public class CalculationChannelMeasureFacade : TransmitterItemContainerBase, LordeNo.Contracts.Logic.ILogicChannelMeasure, LordeNo.Contracts.Logic.IEditState
    {
        /// <summary>
        /// Owning channel facade, used only to reach its calculation facade when the selected
        /// result changes.
        /// </summary>
        private readonly CalculationChannelFacade m_CalculationChannelFacade;
        /// <summary>
        /// Source of every wrapped value; Initialize reads it, so it must be assigned before
        /// Initialize runs.
        /// </summary>
        private readonly CalculationChannelProxy m_CalculationChannel;
        /// <summary>
        /// May be null, in which case AddAllRules adds no rules at all.
        /// </summary>
        private readonly MeasurementTask m_MeasurementTask;
        private TransmitterValueStringFacade m_MeasuringPointName;
        private TransmitterValueStringFacade m_MeasuringPointId;
        /// <summary>
        /// Selected primary result; it decides which unit items are relevant and raises the change
        /// that refreshes the calculation.
        /// </summary>
        private TransmitterValueFacade<EPrimaryResultId> m_Measure;
        private TransmitterValueFacade<uint> m_SoundSpeedUnit;
        private TransmitterValueFacade<uint> m_FlowVelocityUnit;
        private TransmitterValueFacade<uint> m_VolumeFlowUnit;
        private TransmitterValueFacade<uint> m_MassFlowUnit;
        private TransmitterValueFacade<uint> m_HeatFlowUnit;
        private TransmitterValueFacade<uint> m_VolumeFlowTotalUnit;
        private TransmitterValueFacade<uint> m_MassFlowTotalUnit;
        private TransmitterValueFacade<uint> m_HeatFlowTotalUnit;
        private TransmitterValueFacade<uint> m_AnalyticsUnit;
        private TransmitterValueFacade<uint> m_AnalyticsTotalUnit;
        private TransmitterValueFacade m_DampingTime;
        private TransmitterValueFacade m_DampingProcErrorDelay;
        public CalculationChannelMeasureFacade(CalculationChannelFacade container, LocalizationInfo nameLocalizationInfo, MeasurementTask measurementTask, CalculationChannelProxy calculationChannel)
            : base(container, nameLocalizationInfo, true)
        {
            // All three fields are set before Initialize because it and the rules read them.
            m_CalculationChannelFacade = container;
            m_CalculationChannel = calculationChannel;
            m_MeasurementTask = measurementTask;
            Initialize();
        }

        public LordeNo.Contracts.Logic.ITransmitterValueString MeasuringPointName { get { return m_MeasuringPointName; } }
        public LordeNo.Contracts.Logic.ITransmitterValueString MeasuringPointId { get { return m_MeasuringPointId; } }
        public LordeNo.Contracts.Logic.ITransmitterValue<EPrimaryResultId> PrimaryMeasureResult { get { return m_Measure; } }
        /// <summary>
        /// Not a stored item: Helpers derives it from this facade's state on every read.
        /// </summary>
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> CurrentMeasureResultUnitId { get { return Helpers.GetPrimaryMeasureResultUnidId(this); } }
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> CurrentMeasureResultTotalUnitId { get { return Helpers.GetPrimaryMeasureResultTotalUnidId(this); } }
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> SoundSpeedUnit { get { return m_SoundSpeedUnit; } }
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> FlowVelocityUnit { get { return m_FlowVelocityUnit; } }
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> VolumeFlowUnit { get { return m_VolumeFlowUnit; } }
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> MassFlowUnit { get { return m_MassFlowUnit; } }
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> HeatFlowUnit { get { return m_HeatFlowUnit; } }
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> VolumeFlowTotalUnit { get { return m_VolumeFlowTotalUnit; } }
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> MassFlowTotalUnit { get { return m_MassFlowTotalUnit; } }
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> HeatFlowTotalUnit { get { return m_HeatFlowTotalUnit; } }
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> AnalyticsUnit { get { return m_AnalyticsUnit; } }
        public LordeNo.Contracts.Logic.ITransmitterValue<uint> AnalyticsTotalUnit { get { return m_AnalyticsTotalUnit; } }
        public LordeNo.Contracts.Logic.ITransmitterValue DampingTime { get { return m_DampingTime; } }
        public LordeNo.Contracts.Logic.ITransmitterValue DampingProcErrorDelay { get { return m_DampingProcErrorDelay; } }

        public override void AddRules()
        {
            // This facade's own rules are registered before the base class rules.
            AddAllRules();
            base.AddRules();
        }

        public override void DestroyItems()
        {
            // The handler is detached first so later changes to m_Measure do not call into the
            // calculation facade while or after items are torn down.
            UnsubscribeEvents();
            base.DestroyItems();
        }

        #region Implementation

        #region Helpers

        private void Initialize()
        {
            // Every wrapper is created first and then registered with AddItem in the same order.
            m_Measure = new TransmitterValueFacade<EPrimaryResultId>(this, m_CalculationChannel.PrimaryMeasureResult);
            m_SoundSpeedUnit = new TransmitterValueFacade<uint>(this, m_CalculationChannel.SoundSpeedUnit);
            m_FlowVelocityUnit = new TransmitterValueFacade<uint>(this, m_CalculationChannel.FlowVelocityUnit);
            m_VolumeFlowUnit = new TransmitterValueFacade<uint>(this, m_CalculationChannel.VolumeFlowUnit);
            m_MassFlowUnit = new TransmitterValueFacade<uint>(this, m_CalculationChannel.MassFlowUnit);
            m_HeatFlowUnit = new TransmitterValueFacade<uint>(this, m_CalculationChannel.HeatFlowUnit);
            m_VolumeFlowTotalUnit = new TransmitterValueFacade<uint>(this, m_CalculationChannel.VolumeFlowTotalUnit);
            m_MassFlowTotalUnit = new TransmitterValueFacade<uint>(this, m_CalculationChannel.MassFlowTotalUnit);
            m_HeatFlowTotalUnit = new TransmitterValueFacade<uint>(this, m_CalculationChannel.HeatFlowTotalUnit);
            m_AnalyticsUnit = new TransmitterValueFacade<uint>(this, m_CalculationChannel.AnalyticsUnit);
            m_AnalyticsTotalUnit = new TransmitterValueFacade<uint>(this, m_CalculationChannel.AnalyticsTotalUnit);
            m_MeasuringPointName = new TransmitterValueStringFacade(this, m_CalculationChannel.MeasuringPointName);
            m_MeasuringPointId = new TransmitterValueStringFacade(this, m_CalculationChannel.MeasuringPointId);
            m_DampingProcErrorDelay = new TransmitterValueFacade(this, m_CalculationChannel.DampingProcErrorDelay);
            m_DampingTime = new TransmitterValueFacade(this, m_CalculationChannel.DampingTime);
            AddItem(m_Measure);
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
            // SoundSpeedUnit starts read-only and both analytics units start irrelevant; no rule
            // below changes the analytics units.
            m_SoundSpeedUnit.IsReadOnly = true;
            m_AnalyticsUnit.IsIrrelevant = true;
            m_AnalyticsTotalUnit.IsIrrelevant = true;
            // Subscribing comes last, once m_Measure exists.
            SubscribeEvents();
        }

        private void AddAllRules()
        {
            // Without a measurement task the unit relevance rules below are skipped too, so those
            // unit items keep their default relevance.
            if (m_MeasurementTask == null)
                return;
            // Whenever the task's secondary type is relevant and not NotAvailable, the result
            // selection and the velocity, volume, mass and heat units are locked. SoundSpeedUnit
            // is not listed because Initialize already made it read-only.
            Rule.IfRelevantAndEqualsNot<EPrimaryResultId>(m_MeasurementTask.SecondaryMeasurementTaskType, EPrimaryResultId.NotAvailable)
                .SetReadOnly(m_Measure, FlowVelocityUnit, VolumeFlowUnit, VolumeFlowTotalUnit, MassFlowUnit, MassFlowTotalUnit, HeatFlowUnit, HeatFlowTotalUnit);
            // Each unit group becomes relevant only for its own selection; for example, choosing
            // MassFlow makes MassFlowUnit and MassFlowTotalUnit relevant.
            Rule.IfRelevantAndEquals(m_Measure, EPrimaryResultId.SoundSpeed)
                .SetRelevant(SoundSpeedUnit);
            Rule.IfRelevantAndEquals(m_Measure, EPrimaryResultId.FlowVelocity)
                .SetRelevant(FlowVelocityUnit);
            Rule.IfRelevantAndEqualsAny(m_Measure, EPrimaryResultId.VolumeFlow, EPrimaryResultId.VolumeFlow)
                .SetRelevant(VolumeFlowUnit, VolumeFlowTotalUnit);
            Rule.IfRelevantAndEquals(m_Measure, EPrimaryResultId.MassFlow)
                .SetRelevant(MassFlowUnit, MassFlowTotalUnit);
            Rule.IfRelevantAndEquals(m_Measure, EPrimaryResultId.ThermalFlow)
                .SetRelevant(HeatFlowUnit, HeatFlowTotalUnit);
        }

        private void SubscribeEvents()
        {
            // Removing first keeps a repeated call from attaching the handler twice; removing a
            // handler that is not attached does nothing in C#.
            UnsubscribeEvents();
            m_Measure.ValueChanged += OnMeasureChanged;
        }

        private void UnsubscribeEvents()
        {
            m_Measure.ValueChanged -= OnMeasureChanged;
        }
        #endregion

        #region Events

        private void OnMeasureChanged(object sender, EventArgs e)
        {
            // If the channel has no calculation facade, the change is ignored.
            var calculation = m_CalculationChannelFacade.GetCalculationFacade();
            if (calculation != null)
                calculation.UpdateValuesDependsOnMeasureUnit();
        }
        #endregion

        #endregion
    }
}
