/*
 * Builds the field calibration entry for the setup diagram. The constructor passes the localized
 * field calibration tab header to the base and keeps the calibration logic object.
 * CreateRelevantTransmitters lists the calibration's usage switches and parameters, most with a
 * label function. IsActive is true when Designer.Active is set or when any item in
 * RelevantTransmitters passes IsRelevant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;
using LordeNo.UI.Common;

// ReSharper disable ConvertToLambdaExpression

namespace LordeNo.UI.SetupView
{
    public class FieldCalibrationEntityViewModel : EntityDiagramViewModel
    {
        readonly ILogicFieldCalibration m_FieldCalibration;

        [Obsolete("For WPF Designer Use only")]
        public FieldCalibrationEntityViewModel()
        {}

        public FieldCalibrationEntityViewModel(ILogicFieldCalibration fieldCalibration, IEditStateValueProvider valueProvider)
            : base(global::LordeNo.Localization.UI.UI.SetupViewFieldCalibrationTabHeader, null, valueProvider)
        {
            // Kept for CreateRelevantTransmitters, which reads every transmitter it lists from
            // this object.
            m_FieldCalibration = fieldCalibration;
        }

        public override bool IsActive
        {
            // Any stops at the first relevant item. For example, if every EUsage switch is Off and
            // every bool is false, the result is false unless Designer.Active is set.
            get { return Designer.Active || RelevantTransmitters.TransmitterItems.Select(t => t.Item).Any(IsRelevant); }
        }

        /// <summary>
        /// A transmitter marked irrelevant never counts. An EUsage transmitter counts only when it
        /// is On, and a bool transmitter only when it is true.
        /// </summary>
        bool IsRelevant(ITransmitterValueBase transmitter)
        {
            if (transmitter.IsIrrelevant)
                return false;
            if (transmitter is ITransmitterValue<EUsage>)
                return ((ITransmitterValue<EUsage>)transmitter).Value == EUsage.On;
            if (transmitter is ITransmitterValue<bool>)
                return ((ITransmitterValue<bool>)transmitter).Value;
            // A transmitter of any other value type counts as soon as it is not marked irrelevant.
            return true;
        }

        /// <summary>
        /// This is an iterator, so the body runs only when the result is enumerated, and the order
        /// of yields is the order of the entries. The optional second argument is a function
        /// returning the label text, so the label is read each time it is called rather than fixed
        /// here.
        /// </summary>
        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            var cal = m_FieldCalibration;
            yield return new RelevantTransmitter(cal.ProfileCorrection.Usage);
            yield return new RelevantTransmitter(cal.ProfileCorrection.ReynoldBoundsLaminar, () => Setup.ProfileCorrectionReynoldBoundsLaminar);
            yield return new RelevantTransmitter(cal.ProfileCorrection.ReynoldBoundsTurbolence, () => Setup.ProfileCorrectionReynoldBoundsTurbolent);
            yield return new RelevantTransmitter(cal.ProfileCorrection.TransitionZoneInterpolationType);
            yield return new RelevantTransmitter(cal.VelocityCalibrations.VelocityCalibration.Usage, () => Setup.CalculationScaling);
            yield return new RelevantTransmitter(cal.VelocityCalibrations.WeightingFactorUsage);
            yield return new RelevantTransmitter(cal.VelocityCalibrations.LwtPipeCalibrationUsage);
            yield return new RelevantTransmitter(cal.Limits.GainLimit.Usage, () => Setup.FieldCalibrationGainLimit);
            yield return new RelevantTransmitter(cal.Limits.MaxVelocityLimit.Usage, () => Setup.FieldCalibrationMaxVelocityLimit);
            yield return new RelevantTransmitter(cal.Limits.FlowVelocityLowCut.Usage, () => Setup.FieldCalibrationFlowVelocityLowCut);
            yield return new RelevantTransmitter(cal.Limits.ThermalLowCut.Usage, () => Setup.FieldCalibrationThermalLowCut);
            yield return new RelevantTransmitter(cal.AnalyticsCorrection.Usage, () => Setup.AnalyticsCorrection);
            var rt = new RelevantTransmitter(cal.MultiPointCalibration.IsEnabled, () => Setup.MeasuringMultipointCalibration);
            // The lambda compares IsEnabled's current Value with its DefaultValue each time it is
            // invoked, not when it is created.
            rt.AlsoIrrelevantIf = () => cal.MultiPointCalibration.IsEnabled.Value == cal.MultiPointCalibration.IsEnabled.DefaultValue;
            yield return rt;
        }
    }
}
