/*
 * Wraps one multi-point calibration point as seven linked transmitter values: reference and duty
 * flow velocity, which are stored in the point, plus volume flows, a duty factor and two duty
 * offsets derived from them. Volume flows are velocity times Area, the pipe's inner cross-section
 * computed from the parent container's outer diameter, wall thickness and lining thickness, and
 * recomputed whenever any of those three changes. Each of the seven values has a ValueChanged
 * handler that converts the new value into a reference or duty velocity, writes it into the
 * calibration point and refreshes the dependent values. A reentrancy flag stops those refreshes
 * from running the handlers again.
 */
namespace LordeNo.Logic
{
    using System;
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Localization.Setup;

    public class CalibrationPointProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// Inner cross-section of the pipe in default units, shared by every velocity/volume
        /// conversion; an Area of zero makes the volume-based setters produce infinite or NaN
        /// velocities.
        /// </summary>
        private double Area { get; set; }

        private readonly MultiPointCalibrationProxy m_MultiPointCalibrationProxy;
        private readonly IMultiPointCalibrationPoint m_CalibrationPoint;
        private readonly TransmitterUnitSelector m_UnitSelector;
        private readonly string m_ChannelId;
        /// <summary>
        /// True while a handler is writing through PerformWithoutUpdates, so that any ValueChanged
        /// raised by that write is ignored.
        /// </summary>
        private bool m_InternalUpdate;

        internal TransmitterValue ReferenceFlowVelocity { get; private set; }
        internal TransmitterValue DutyFlowVelocity { get; private set; }

        internal TransmitterValue ReferenceVolumeFlow { get; private set; }
        internal TransmitterValue DutyVolumeFlow { get; private set; }

        internal TransmitterValue DutyFactor { get; private set; }
        internal TransmitterValue DutyFlowOffset { get; private set; }
        internal TransmitterValue DutyVolumeOffset { get; private set; }

        internal IMultiPointCalibrationPoint CalibrationPoint
        {
            get { return m_CalibrationPoint; }
        }

        internal int Index { get; private set; }

        public CalibrationPointProxy(MultiPointCalibrationProxy container, LocalizationInfo nameLocalizationInfo, IMultiPointCalibrationPoint calibrationPoint, TransmitterUnitSelector unitSelector, string channelId, int index)
            : base(container, nameLocalizationInfo, true)
        {
            // update area
            m_MultiPointCalibrationProxy = container;
            // Must follow the assignment of m_MultiPointCalibrationProxy, since RecalculateArea
            // reads the pipe geometry from it; the three subscriptions then keep Area current.
            this.RecalculateArea(this, EventArgs.Empty);
            m_MultiPointCalibrationProxy.PipeLiningThickness.ValueChanged += RecalculateArea;
            m_MultiPointCalibrationProxy.PipeOuterDiameter.ValueChanged += RecalculateArea;
            m_MultiPointCalibrationProxy.PipeWallThickness.ValueChanged += RecalculateArea;

            m_CalibrationPoint = calibrationPoint;
            m_UnitSelector = unitSelector;
            m_ChannelId = channelId;
            Index = index;

            // Each value's localization gets Index shifted by its own offset, so index 3 yields 3
            // for both velocities, 53 for both volume flows, 103 for the factor, 203 for the flow
            // offset and 253 for the volume offset.
            var flowVelocityReferenceInfo = new LocalizationInfo(() => Setup.CalibrationPointReference, "", Index.ToString());
            var flowVelocityDutyInfo = new LocalizationInfo(() => Setup.CalibrationPointDuty, "", Index.ToString());
            var volumeFlowReferenceInfo = new LocalizationInfo(() => Setup.CalibrationPointReference, "", (Index + 50).ToString());
            var volumeFlowDutyInfo = new LocalizationInfo(() => Setup.CalibrationPointDuty, "", (Index + 50).ToString());
            var factorInfo = new LocalizationInfo(() => Setup.CommonFactor, "", (Index + 100).ToString());
            var flowOffsetInfo = new LocalizationInfo(() => Setup.CommonNumericError, "", (Index + 200).ToString());
            var volumeOffsetInfo = new LocalizationInfo(() => Setup.CommonNumericError, "", (Index + 250).ToString());

            // Reference
            ReferenceFlowVelocity = new TransmitterValue(this, flowVelocityReferenceInfo, GetFlowVelocityReference, SetFlowVelocityReference, GetFlowVelocityUnit);
            // Duty
            DutyFlowVelocity = new TransmitterValue(this, flowVelocityDutyInfo, GetFlowVelocityDuty, SetFlowVelocityDuty, GetFlowVelocityUnit);

            // internal value: Setting of ReferenceVolumeFlow does not set ReferenceFlowVelocity
            ReferenceVolumeFlow = new TransmitterValue(this, volumeFlowReferenceInfo, GetVolumeFlowReference, value => { }, GetVolumeFlowUnit) { SkipComparison = true };
            // internal value: Setting of DutyVolumeFlow does not set DutyFlowVelocity
            DutyVolumeFlow = new TransmitterValue(this, volumeFlowDutyInfo, GetVolumeFlowDuty, value => { }, GetVolumeFlowUnit) { SkipComparison = true };

            // internal value: Setting of DutyFactor does not set DutyFlowVelocity
            DutyFactor = new TransmitterValue(this, factorInfo, GetDutyFactor, value => { }, GetFactorUnit) { SkipComparison = true };
            // internal value: Setting of DutyFlowOffset does not set DutyFlowVelocity
            DutyFlowOffset = new TransmitterValue(this, flowOffsetInfo, GetDutyFlowOffset, value => { }, GetFlowVelocityUnit) { SkipComparison = true };
            // internal value: Setting of DutyVolumeOffset does not set DutyFlowVelocity
            DutyVolumeOffset = new TransmitterValue(this, volumeOffsetInfo, GetDutyVolumeOffset, value => { }, GetVolumeFlowUnit) { SkipComparison = true };

            // Handlers are attached only after all seven values are built and added, because every
            // setter they reach refreshes several of these properties at once.
            AddItem(ReferenceFlowVelocity);
            AddItem(DutyFlowVelocity);
            AddItem(ReferenceVolumeFlow);
            AddItem(DutyVolumeFlow);
            AddItem(DutyFactor);
            AddItem(DutyFlowOffset);
            AddItem(DutyVolumeOffset);

            // Each handler passes its new value through PerformWithoutUpdates into one Set method,
            // and each Set method writes only the duty or the reference velocity into the
            // calibration point.
            ReferenceFlowVelocity.ValueChanged += ReferenceFlowVelocityChanged;
            ReferenceVolumeFlow.ValueChanged += ReferenceVolumeFlowOnValueChanged;
            DutyFlowVelocity.ValueChanged += DutyFlowVelocityOnValueChanged;
            DutyVolumeFlow.ValueChanged += DutyVolumeFlowOnValueChanged;
            DutyFactor.ValueChanged += DutyFactorOnValueChanged;
            DutyFlowOffset.ValueChanged += DutyFlowOffsetOnValueChanged;
            DutyVolumeOffset.ValueChanged += DutyVolumeOffsetOnValueChanged;
        }

        /// <summary>
        /// Runs action with m_InternalUpdate set, and clears the flag in finally even if action
        /// throws. A call made while the flag is already set returns without running its action. So
        /// if the refreshes inside a setter raise ValueChanged on the other values, those handlers
        /// do nothing and cannot loop.
        /// </summary>
        private void PerformWithoutUpdates(Action action)
        {
            if (m_InternalUpdate)
                return;

            try
            {
                m_InternalUpdate = true;
                action();
            }
            finally
            {
                m_InternalUpdate = false;
            }
        }

        /// <summary>
        /// A new volume offset is applied by moving the duty velocity; the reference is never
        /// changed.
        /// </summary>
        private void DutyVolumeOffsetOnValueChanged(object sender, EventArgs eventArgs)
        {
            PerformWithoutUpdates(() =>
                                  SetDutyVolumeOffset(DutyVolumeOffset.ValueInDefaultUnit)
                );
        }

        private void DutyFlowOffsetOnValueChanged(object sender, EventArgs eventArgs)
        {
            PerformWithoutUpdates(() =>
                                  SetDutyFlowOffset(DutyFlowOffset.ValueInDefaultUnit)
                );
        }

        /// <summary>
        /// The factor is applied by moving the duty velocity relative to the current reference.
        /// </summary>
        private void DutyFactorOnValueChanged(object sender, EventArgs eventArgs)
        {
            PerformWithoutUpdates(() =>
                                  SetDutyFactor(DutyFactor.ValueInDefaultUnit)
                );
        }

        /// <summary>
        /// The edited volume flow is converted to a velocity by dividing by Area.
        /// </summary>
        private void DutyVolumeFlowOnValueChanged(object sender, EventArgs eventArgs)
        {
            PerformWithoutUpdates(() =>
                                  SetVolumeFlowDuty(DutyVolumeFlow.ValueInDefaultUnit)
                );
        }

        private void DutyFlowVelocityOnValueChanged(object sender, EventArgs eventArgs)
        {
            PerformWithoutUpdates(() =>
                                  SetFlowVelocityDuty(DutyFlowVelocity.ValueInDefaultUnit)
                );
        }

        /// <summary>
        /// The edited volume flow is converted to a velocity by dividing by Area.
        /// </summary>
        private void ReferenceVolumeFlowOnValueChanged(object sender, EventArgs eventArgs)
        {
            PerformWithoutUpdates(() =>
                                  SetVolumeFlowReference(ReferenceVolumeFlow.ValueInDefaultUnit)
                );
        }

        private void ReferenceFlowVelocityChanged(object sender, EventArgs eventArgs)
        {
            PerformWithoutUpdates(() =>
                                  SetFlowVelocityReference(ReferenceFlowVelocity.ValueInDefaultUnit)
                );
        }

        /// <summary>
        /// Inner radius is half the outer diameter minus wall and lining thickness, so d = 100, tw
        /// = 5 and tl = 2 give ir = 43 and Area = 1849π ≈ 5808.8. A negative radius still gives a
        /// positive area because it is squared. Only Area changes here; the derived values are not
        /// pushed again.
        /// </summary>
        private void RecalculateArea(object sender, EventArgs eventArgs)
        {
            var d = m_MultiPointCalibrationProxy.PipeOuterDiameter.ValueInDefaultUnit;
            var tw = m_MultiPointCalibrationProxy.PipeWallThickness.ValueInDefaultUnit;
            var tl = m_MultiPointCalibrationProxy.PipeLiningThickness.ValueInDefaultUnit;
            var ir = d / 2;
            ir = ir - tw - tl;

            Area = Math.Pow(ir, 2) * Math.PI;
        }

        private double ReferenceFlowVelocityInDefaultUnits
        {
            get { return m_CalibrationPoint.Reference.Value; }
            // Writes the new reference into the calibration point, then pushes stored and derived
            // values back into the dependent items. ReferenceVolumeFlow must be refreshed before
            // DutyVolumeOffset reads it. With reference 2 and duty 2.1, the factor becomes 1.05
            // and the flow offset 0.1; a reference whose magnitude is below Double.Epsilon gives a
            // factor of 1.
            set
            {
                m_CalibrationPoint.Reference.Value = value;
                ReferenceFlowVelocity.ValueInDefaultUnit = m_CalibrationPoint.Reference.Value;
                ReferenceVolumeFlow.ValueInDefaultUnit = (m_CalibrationPoint.Reference.Value) * Area;
                DutyFactor.ValueInDefaultUnit = Math.Abs(m_CalibrationPoint.Reference.Value) < Double.Epsilon ? 1 : m_CalibrationPoint.Duty.Value / m_CalibrationPoint.Reference.Value;
                DutyFlowOffset.ValueInDefaultUnit = m_CalibrationPoint.Duty.Value - m_CalibrationPoint.Reference.Value;
                DutyVolumeOffset.ValueInDefaultUnit = DutyVolumeFlow.ValueInDefaultUnit - ReferenceVolumeFlow.ValueInDefaultUnit;
            }
        }

        private double DutyFlowVelocityInDefaultUnits
        {
            get { return m_CalibrationPoint.Duty.Value; }
            // Mirrors the reference setter for the duty velocity; DutyVolumeFlow is refreshed
            // before DutyVolumeOffset subtracts the reference volume flow from it.
            set
            {
                m_CalibrationPoint.Duty.Value = value;
                DutyFlowVelocity.ValueInDefaultUnit = m_CalibrationPoint.Duty.Value;
                DutyVolumeFlow.ValueInDefaultUnit = (m_CalibrationPoint.Duty.Value) * Area;
                DutyFactor.ValueInDefaultUnit = Math.Abs(m_CalibrationPoint.Reference.Value) < Double.Epsilon ? 1 : m_CalibrationPoint.Duty.Value / m_CalibrationPoint.Reference.Value;
                DutyFlowOffset.ValueInDefaultUnit = m_CalibrationPoint.Duty.Value - m_CalibrationPoint.Reference.Value;
                DutyVolumeOffset.ValueInDefaultUnit = DutyVolumeFlow.ValueInDefaultUnit - ReferenceVolumeFlow.ValueInDefaultUnit;
            }
        }

        /// <summary>
        /// The getters read the calibration point live and recompute derived quantities from the
        /// current Area on each call.
        /// </summary>
        private double GetFlowVelocityReference()
        {
            return ReferenceFlowVelocityInDefaultUnits;
        }

        private double GetFlowVelocityDuty()
        {
            return DutyFlowVelocityInDefaultUnits;
        }

        private double GetVolumeFlowReference()
        {
            return ReferenceFlowVelocityInDefaultUnits * Area;
        }

        private double GetVolumeFlowDuty()
        {
            return DutyFlowVelocityInDefaultUnits * Area;
        }

        /// <summary>
        /// Returns 1 when the reference is effectively zero, which also keeps this from dividing by
        /// zero.
        /// </summary>
        private double GetDutyFactor()
        {
            if (Math.Abs(ReferenceFlowVelocityInDefaultUnits) < double.Epsilon)
                return 1;

            return DutyFlowVelocityInDefaultUnits / ReferenceFlowVelocityInDefaultUnits;
        }

        private double GetDutyFlowOffset()
        {
            return DutyFlowVelocityInDefaultUnits - ReferenceFlowVelocityInDefaultUnits;
        }

        private double GetDutyVolumeOffset()
        {
            return GetVolumeFlowDuty() - GetVolumeFlowReference();
        }

        private void SetFlowVelocityReference(double value)
        {
            ReferenceFlowVelocityInDefaultUnits = value;
        }

        private void SetFlowVelocityDuty(double value)
        {
            DutyFlowVelocityInDefaultUnits = value;
        }

        /// <summary>
        /// With Area 0.5, a volume flow of 1.05 sets the reference velocity to 2.1.
        /// </summary>
        private void SetVolumeFlowReference(double value)
        {
            var actualVolumeFlow = value ;

            ReferenceFlowVelocityInDefaultUnits = actualVolumeFlow / Area;
        }

        private void SetVolumeFlowDuty(double value)
        {
            var actualVolumeFlow = value ;

            DutyFlowVelocityInDefaultUnits = actualVolumeFlow / Area;
        }

        /// <summary>
        /// Duty becomes reference times factor, so reference 2 and factor 1.05 give a duty of 2.1;
        /// with a zero reference the duty is set to 0 for any factor.
        /// </summary>
        private void SetDutyFactor(double factor)
        {
            DutyFlowVelocityInDefaultUnits = ReferenceFlowVelocityInDefaultUnits * factor;
        }

        /// <summary>
        /// Duty becomes reference plus offset, so reference 2 and offset 0.1 give 2.1.
        /// </summary>
        private void SetDutyFlowOffset(double offset)
        {
            DutyFlowVelocityInDefaultUnits = ReferenceFlowVelocityInDefaultUnits + offset;
        }

        /// <summary>
        /// Rebuilds the duty from the reference volume flow plus the offset, divided by Area:
        /// reference 2, Area 0.5 and offset 0.1 give (1 + 0.1) / 0.5 = 2.2.
        /// </summary>
        private void SetDutyVolumeOffset(double offset)
        {
            DutyFlowVelocityInDefaultUnits = (GetVolumeFlowReference() + offset) / Area;
        }

        /// <summary>
        /// Velocity and volume units are both looked up by this proxy's channel id on each call.
        /// </summary>
        private IUnit GetFlowVelocityUnit()
        {
            var flowVelocityUnit = m_UnitSelector.GetUnit(GPP.FlowVelocity, m_ChannelId);
            return flowVelocityUnit;
        }

        private IUnit GetVolumeFlowUnit()
        {
            var volumeFlowUnit = m_UnitSelector.GetUnit(GPP.VolumeFlow, m_ChannelId);
            return volumeFlowUnit;
        }

        /// <summary>
        /// Builds a new fixed GPPUnit with an empty name on each call, independent of the channel.
        /// </summary>
        private IUnit GetFactorUnit()
        {
            return new GPPUnit(string.Empty, 1, 0, 2);
        }
    }
}
