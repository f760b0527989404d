/*
 * Presents a physical channel's profile-correction settings as transmitter values under this
 * container: a usage switch, laminar and turbulent Reynolds bounds, the transition-zone
 * interpolation type, a disturbance-source distance, a laminar K factor and eight LT coefficients.
 * Each value is bound directly to the matching member of IPhysicalChannelProfileCorrections, and
 * this class adds no conversion of its own. The constructor stores the corrections and the unit
 * selector first, because Initialize reads both.
 */
namespace LordeNo.Logic
{
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Logic.Contracts;

    public class CalibrationProfileCorrectionProxy : TransmitterItemContainerBase
    {
        private readonly TransmitterUnitSelector m_UnitSelector;
        private readonly IPhysicalChannelProfileCorrections m_Corrections;

        public CalibrationProfileCorrectionProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IPhysicalChannelProfileCorrections physicalChannelProfileCorrections, TransmitterUnitSelector unitSelector) : base(container, nameLocalizationInfo, true)
        {
            m_Corrections = physicalChannelProfileCorrections;
            m_UnitSelector = unitSelector;
            // Must run after both fields are set, because Initialize dereferences m_Corrections
            // for every value and hands m_UnitSelector to DisturbSourceDistance.
            Initialize();
        }

        public TransmitterValue<EUsage> Usage { get; private set; }
        public TransmitterValue ReynoldBoundsLaminar { get; private set; }
        public TransmitterValue ReynoldBoundsTurbolence { get; private set; }
        public TransmitterValue<EInterpolationType> TransitionZoneInterpolationType { get; private set; }
        public TransmitterValue DisturbSourceDistance { get; private set; }

        public TransmitterValue FactorKLaminar { get; private set; }
        public TransmitterValue CoefficientLt0 { get; private set; }
        public TransmitterValue CoefficientLt1 { get; private set; }
        public TransmitterValue CoefficientLt2 { get; private set; }
        public TransmitterValue CoefficientLt3 { get; private set; }
        public TransmitterValue CoefficientLt4 { get; private set; }
        public TransmitterValue CoefficientLt5 { get; private set; }
        public TransmitterValue CoefficientLt6 { get; private set; }
        public TransmitterValue CoefficientLt7 { get; private set; }

        private void Initialize()
        {
            // Usage has its own UsageTransmitterValue type and the interpolation type uses a
            // generic enum value. The Reynolds bounds each get a fixed GPPUnit built per call,
            // which differs from the coefficient unit only in its last argument.
            Usage = new UsageTransmitterValue(this, Localization.ProfileCorrectionUsage, m_Corrections.Usage);
            ReynoldBoundsLaminar = new TransmitterValue(this, Localization.ProfileCorrectionReynoldBoundsLaminar, m_Corrections.ReynoldLaminar, () => new GPPUnit(string.Empty, 1, 0, 0));
            ReynoldBoundsTurbolence = new TransmitterValue(this, Localization.ProfileCorrectionReynoldBoundsTurbolent, m_Corrections.ReynoldTurbolent, () => new GPPUnit(string.Empty, 1, 0, 0));
            TransitionZoneInterpolationType = new TransmitterValue<EInterpolationType>(this, Localization.ProfileCorrectionTransitionZoneInterpolation, m_Corrections.TypeOfInterpolationEnum);
            // Only the distance takes its unit from the unit selector, so it is the one value here
            // whose unit depends on the selector's state.
            DisturbSourceDistance = new TransmitterValue(this, Localization.ProfileCorrectionDisturbSourceDistance, m_UnitSelector, m_Corrections.DisturbSourceDistance, string.Empty);

            FactorKLaminar = new TransmitterValue(this, Localization.ProfileCorrectionFactorKLaminar, m_Corrections.KLaminar, GetCoeffUnit);
            CoefficientLt0 = new TransmitterValue(this, Localization.ProfileCorrectionCoeffLt0, m_Corrections.LTCoeffs0, GetCoeffUnit);
            CoefficientLt1 = new TransmitterValue(this, Localization.ProfileCorrectionCoeffLt1, m_Corrections.LTCoeffs1, GetCoeffUnit);
            CoefficientLt2 = new TransmitterValue(this, Localization.ProfileCorrectionCoeffLt2, m_Corrections.LTCoeffs2, GetCoeffUnit);
            CoefficientLt3 = new TransmitterValue(this, Localization.ProfileCorrectionCoeffLt3, m_Corrections.LTCoeffs3, GetCoeffUnit);
            CoefficientLt4 = new TransmitterValue(this, Localization.ProfileCorrectionCoeffLt4, m_Corrections.LTCoeffs4, GetCoeffUnit);
            CoefficientLt5 = new TransmitterValue(this, Localization.ProfileCorrectionCoeffLt5, m_Corrections.LTCoeffs5, GetCoeffUnit);
            CoefficientLt6 = new TransmitterValue(this, Localization.ProfileCorrectionCoeffLt6, m_Corrections.LTCoeffs6, GetCoeffUnit);
            CoefficientLt7 = new TransmitterValue(this, Localization.ProfileCorrectionCoeffLt7, m_Corrections.LTCoeffs7, GetCoeffUnit);

            // Items are registered in the same order they are declared, settings first and
            // coefficients last.
            AddItem(Usage);
            AddItem(ReynoldBoundsLaminar);
            AddItem(ReynoldBoundsTurbolence);
            AddItem(TransitionZoneInterpolationType);
            AddItem(DisturbSourceDistance);

            AddItem(FactorKLaminar);
            AddItem(CoefficientLt0);
            AddItem(CoefficientLt1);
            AddItem(CoefficientLt2);
            AddItem(CoefficientLt3);
            AddItem(CoefficientLt4);
            AddItem(CoefficientLt5);
            AddItem(CoefficientLt6);
            AddItem(CoefficientLt7);
        }

        /// <summary>
        /// Builds a new GPPUnit on each call; the K factor and all eight LT coefficients share it.
        /// </summary>
        private IUnit GetCoeffUnit()
        {
            return new GPPUnit(string.Empty, 1, 0, 3);
        }
    }
}
