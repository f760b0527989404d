using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Proxy class for multi point calibration setup.
    /// </summary>
    public class MultiPointCalibrationProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// The calibration points
        /// </summary>
        private readonly List<CalibrationPointProxy> m_CalibrationPoints;
        /// <summary>
        /// This flag is set to <c>true</c> if a calibration point is added or removed.
        /// </summary>
        private bool m_IsCalibrationPointsCountChanged;
        /// <summary>
        /// The multi point calibration.
        /// </summary>
        private readonly IMultiPointCalibration m_MultiPointCalibration;
        /// <summary>
        /// The unit selector.
        /// </summary>
        private readonly TransmitterUnitSelector m_UnitSelector;
        /// <summary>
        /// The pipe proxy.
        /// </summary>
        private readonly PipeProxy m_PipeProxy;
        /// <summary>
        /// The fluid proxy.
        /// </summary>
        private readonly FluidProxy m_FluidProxy;
        /// <summary>
        /// The channel id.
        /// </summary>
        private readonly string m_ChannelId;

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiPointCalibrationProxy"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="nameLocalizationInfo">The NameLocalizationInfo.</param>
        /// <param name="multiPointCalibration">The <see cref="IMultiPointCalibration"/>.</param>
        /// <param name="unitSelector">The unit selector.</param>
        /// <param name="pipeProxy">The <see cref="PipeProxy"/>.</param>
        /// <param name="fluidProxy">The <see cref="FluidProxy"/>.</param>
        /// <param name="channelId">The channel id.</param>
        public MultiPointCalibrationProxy(ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo,
            IMultiPointCalibration multiPointCalibration,
            TransmitterUnitSelector unitSelector,
            PipeProxy pipeProxy,
            FluidProxy fluidProxy,
            string channelId)
            : base(container, nameLocalizationInfo)
        {
            // The flag starts cleared so that loading the stored points in Initialize does not
            // count as a change; only AddCalibrationPoint and RemoveCalibrationPoint set it.
            m_IsCalibrationPointsCountChanged = false;
            m_MultiPointCalibration = multiPointCalibration;
            m_UnitSelector = unitSelector;
            m_PipeProxy = pipeProxy;
            m_FluidProxy = fluidProxy;
            m_ChannelId = channelId;

            // The list must exist before Initialize, which fills it from the device points.
            m_CalibrationPoints = new List<CalibrationPointProxy>();

            // Usage starts as NotUsed; it is an internal settable property and no device value is
            // read for it here.
            Usage = EMultiPointCalibrationPointUsage.NotUsed;

            Initialize();
        }



        /// <summary>
        /// Gets the usage.
        /// </summary>
        /// <value>
        /// The usage.
        /// </value>
        internal EMultiPointCalibrationPointUsage Usage { get; set; }

        /// <summary>
        /// Gets the is enabled flag.
        /// </summary>
        /// <value>
        /// The is enabled.
        /// </value>
        internal TransmitterValue<bool> IsEnabled { get; private set; }

        /// <summary>
        /// Gets the is mirror mode flag.
        /// </summary>
        /// <value>
        /// The is mirror mode flag.
        /// </value>
        internal TransmitterValue<bool> IsMirrorMode { get; private set; }

        /// <summary>
        /// Gets the pipe outer diameter.
        /// </summary>
        /// <value>
        /// The pipe outer diameter.
        /// </value>
        internal TransmitterValue PipeOuterDiameter { get; private set; }

        /// <summary>
        /// Gets the pipe wall thickness.
        /// </summary>
        /// <value>
        /// The pipe wall thickness.
        /// </value>
        internal TransmitterValue PipeWallThickness { get; private set; }

        /// <summary>
        /// Gets the pipe lining thickness.
        /// </summary>
        /// <value>
        /// The pipe lining thickness.
        /// </value>
        internal TransmitterValue PipeLiningThickness { get; private set; }
        /// <summary>
        /// Gets the name of the selected fluid.
        /// </summary>
        /// <value>
        /// The name of the selected fluid.
        /// </value>
        internal TransmitterValue<string> SelectedFluidName { get; private set; }

        /// <summary>
        /// Gets the calibration points.
        /// </summary>
        /// <value>
        /// The calibration points.
        /// </value>
        internal IEnumerable<CalibrationPointProxy> CalibrationPoints { get { return m_CalibrationPoints; } }

        /// <summary>
        /// Adds a new calibration point, if supported.
        /// </summary>
        /// <returns>The <see cref="CalibrationPointProxy"/>.</returns>
        internal CalibrationPointProxy AddCalibrationPoint()
        {
            CalibrationPointProxy lastPoint = null;

            // The last point is picked before the new one is created, so new values are based on
            // the previous end of the list.
            if (m_CalibrationPoints.Any())
            {
                lastPoint = m_CalibrationPoints.Last();
            }

            // A null result means no more points can be created; the method then returns null and
            // leaves the list and flag unchanged.
            var newCalibrationPoint = m_MultiPointCalibration.CreateNewPoint();

            if (newCalibrationPoint == null)
            {
                return null;
            }

            if (lastPoint == null)
            {
                // The first point gets duty 1.0, and its reference is left at whatever the new
                // point holds.
                newCalibrationPoint.Duty.Value = 1.0;
            }
            else
            {
                // Each new point is one above the last in both duty and reference. For example,
                // after a point with duty 3.0 and reference 5.0, the new point gets 4.0 and 6.0.
                newCalibrationPoint.Duty.Value = lastPoint.CalibrationPoint.Duty.Value + 1.0;
                newCalibrationPoint.Reference.Value = lastPoint.CalibrationPoint.Reference.Value + 1.0;
            }

            // The index equals the count before adding, so points stay numbered from 0 in order.
            // After a removal, indexes can repeat an existing one because the others are not
            // renumbered.
            var newIndex = m_CalibrationPoints.Count;
            var localization = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.CalibrationPointsContainer, m_ChannelId, "" + newIndex);
            var calibrationPointProxy = new CalibrationPointProxy(this, localization, newCalibrationPoint, m_UnitSelector, m_ChannelId, newIndex);
            m_CalibrationPoints.Add(calibrationPointProxy);
            AddItem(calibrationPointProxy);

            m_IsCalibrationPointsCountChanged = true;

            return calibrationPointProxy;
        }

        /// <summary>
        /// Removes the calibration point.
        /// </summary>
        /// <param name="calibrationPointProxy">The <see cref="CalibrationPointProxy"/>.</param>
        internal void RemoveCalibrationPoint(CalibrationPointProxy calibrationPointProxy)
        {
            // The point leaves both the local list and the child items so that it is no longer
            // shown or applied. The device list only changes on Apply.
            m_CalibrationPoints.Remove(calibrationPointProxy);
            RemoveItem(calibrationPointProxy);

            m_IsCalibrationPointsCountChanged = true;
        }

        /// <summary>
        /// Applies this instance.
        /// </summary>
        public override void Apply()
        {
            // Each point is applied first so that its values are written before the device list is
            // rebuilt from these same objects.
            foreach (var calibrationPointProxy in m_CalibrationPoints)
            {
                calibrationPointProxy.Apply();
            }

            if (m_IsCalibrationPointsCountChanged)
            {
                // Add calibration point for provider.
                m_MultiPointCalibration.Points.Clear();

                foreach (var pointProxy in m_CalibrationPoints)
                {
                    m_MultiPointCalibration.Points.Add(pointProxy.CalibrationPoint);
                }

                // The flag is cleared only after the rebuild, so a later Apply without changes
                // leaves the device list alone.
                m_IsCalibrationPointsCountChanged = false;
            }

            // The base apply runs last, after the point list is in place.
            base.Apply();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // These four values mirror the pipe and fluid pages for display only. Their setters
            // ignore input, and SkipComparison is set on each.
            PipeOuterDiameter = new TransmitterValue(this, Localization.PipeOuterDiameter,
                GetPipeOuterDiameter, d => { }, () => m_UnitSelector.GetUnit(LordeNo.Contracts.Common.GPP.Length)) { SkipComparison = true };
            PipeWallThickness = new TransmitterValue(this, Localization.MultiPointCalibrationWallThickness,
                GetWallThickness, d => { }, GetWallThicknessUnit) { SkipComparison = true };
            PipeLiningThickness = new TransmitterValue(this, Localization.MultiPointCalibrationLining,
                GetLining, d => { }, GetLiningUnit) { SkipComparison = true };
            SelectedFluidName = new TransmitterValue<string>(this, Localization.MultiPointCalibrationFluid, GetFluidName, s => { }) { SkipComparison = true };

            AddItem(PipeOuterDiameter);
            AddItem(PipeWallThickness);
            AddItem(PipeLiningThickness);
            AddItem(SelectedFluidName);

            // Enabled and mirror mode are bound straight to the device settings.
            IsEnabled = new TransmitterValue<bool>(this, Localization.MultiPointCalibrationIsEnabled, m_MultiPointCalibration.IsEnabled);
            IsMirrorMode = new TransmitterValue<bool>(this, Localization.MultiPointCalibrationIsMirrorMode, m_MultiPointCalibration.IsMirrorMode);
            AddItem(IsEnabled);
            AddItem(IsMirrorMode);

            var pointIndex = 0;
            // The existing device points get proxies indexed from 0 in device order.
            foreach (var calibrationPoint in m_MultiPointCalibration.Points)
            {
                var localization = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.CalibrationPointsContainer, m_ChannelId, "" + pointIndex);
                var calibrationPointProxy = new CalibrationPointProxy(this, localization, calibrationPoint, m_UnitSelector, m_ChannelId, pointIndex);
                m_CalibrationPoints.Add(calibrationPointProxy);
                AddItem(calibrationPointProxy);

                pointIndex++;
            }
        }

        /// <summary>
        /// Gets the pipe outer diameter.
        /// </summary>
        /// <returns>The pipe outer diameter.</returns>
        private double GetPipeOuterDiameter()
        {
            var unit = m_PipeProxy.OuterDiameter.Unit;
            // The value is converted to the default unit, matching a TransmitterValue whose unit
            // is looked up separately.
            var defaultValue = unit.ToDefaultValue(m_PipeProxy.OuterDiameter.Value);
            return defaultValue;
        }

        /// <summary>
        /// Gets the wall thickness.
        /// </summary>
        /// <returns>The wall thickness.</returns>
        private double GetWallThickness()
        {
            var transmitterValue = m_PipeProxy.CoatProxies[ECoatType.Wall].Thickness;
            var unit = transmitterValue.Unit;
            // The wall coat thickness is converted to the default unit in the same way as the
            // outer diameter.
            var defaultValue = unit.ToDefaultValue(transmitterValue.Value);
            return defaultValue;
        }

        /// <summary>
        /// Gets the wall thickness unit.
        /// </summary>
        /// <returns>The unit.</returns>
        private IUnit GetWallThicknessUnit()
        {
            var unit = m_PipeProxy.CoatProxies[ECoatType.Wall].Thickness.Unit;

            return unit;
        }

        /// <summary>
        /// Gets the lining.
        /// </summary>
        /// <returns>The lining.</returns>
        private double GetLining()
        {
            // With neither lining enabled the result is 0.0.
            var value = 0.0;

            var proxy1 = m_PipeProxy.CoatProxies[ECoatType.Lining1];
            var proxy2 = m_PipeProxy.CoatProxies[ECoatType.Lining2];

            var unit1 = proxy1.Thickness.Unit;
            var unit2 = proxy2.Thickness.Unit;

            // Only enabled linings count, and an enabled second lining is added to the first. For
            // example, 2 mm and 1 mm give 3 mm in the default unit.
            if (proxy1.IsEnabled.Value)
            {
                value = unit1.ToDefaultValue(proxy1.Thickness.Value);
            }
            if (proxy2.IsEnabled.Value)
            {
                value += unit2.ToDefaultValue(proxy2.Thickness.Value);
            }

            return value;
        }

        /// <summary>
        /// Gets the lining unit.
        /// </summary>
        /// <returns>The unit.</returns>
        private IUnit GetLiningUnit()
        {
            // The first lining's unit is used for display even when only the second lining is
            // enabled.
            var unit = m_PipeProxy.CoatProxies[ECoatType.Lining1].Thickness.Unit;

            return unit;
        }

        /// <summary>
        /// Gets the name of the fluid.
        /// </summary>
        /// <returns>The fluid name.</returns>
        private string GetFluidName()
        {
            var fluidName = m_FluidProxy.FluidName.Value;
            return fluidName;
        }
    }
}
