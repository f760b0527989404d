/*
 * Backs the measure sub-tab of the measuring settings. The constructor wraps each editable value
 * of ILogicMeasure once. These cover temperature and pressure for the gas, analytic and HPI norm
 * conditions, a set of on/off modes, and smart damping as a usage value. They also cover three
 * parameter blocks that each pair a factory-default flag with a value. The three norm visibility
 * getters read the equipped state of the underlying values on each call. Headers come from
 * localization resources, and UnsubscribeEvents detaches every wrapper before calling the base.
 */
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class MeasuringMeasureTabViewModel : SetupViewModelBase
    {
        /// <summary>
        /// Kept only for the visibility getters, which look at the raw values rather than at their
        /// wrappers.
        /// </summary>
        private readonly ILogicMeasure m_Measure;

        public MeasuringMeasureTabViewModel(ILogicMeasure measure)
            : base(measure)
        { 
            m_Measure = measure;
            // Each norm group contributes two wrappers, temperature then pressure, which the
            // matching visibility getter below checks together.
            GasNormTemperature = new TransmitterValueGppViewModel(measure.GasNormConditions.NormTemperature);
            GasNormPressure = new TransmitterValueGppViewModel(measure.GasNormConditions.NormPressure);
            AnalyticNormTemperature = new TransmitterValueGppViewModel(measure.AnalyticNormConditions.NormTemperature);
            AnalyticNormPressure = new TransmitterValueGppViewModel(measure.AnalyticNormConditions.NormPressure);
            HpiNormTemperature = new TransmitterValueGppViewModel(measure.HpiNormConditions.NormTemperature);
            HpiNormPressure = new TransmitterValueGppViewModel(measure.HpiNormConditions.NormPressure);
            // Each on/off mode maps one to one onto an enabled flag of the measure object.
            IsMeasureOnPowerOn = new TransmitterValueBoolViewModel(measure.IsMeasureOnPowerOnEnabled);
            IsDelayedMeasure = new TransmitterValueBoolViewModel(measure.IsDelayedMeasureEnabled);
            // SmartDamping is wrapped as a usage value, unlike the neighbouring flags; the
            // miscellaneous tab uses the same wrapper type for its signal processing options.
            SmartDamping = new TransmitterValueUsageViewModel(measure.SmartDamping);
            IsDynamicDamping = new TransmitterValueBoolViewModel(measure.IsDynamicDampingEnabled);
            IsFastFoodMode = new TransmitterValueBoolViewModel(measure.IsFastFoodModeEnabled);
            IsPigDetectionMode = new TransmitterValueBoolViewModel(measure.IsPigDetectionModeEnabled);
            IsFlowDirectionMode = new TransmitterValueBoolViewModel(measure.IsFlowDirectionModeEnabled);
            IsSteamInInlet = new TransmitterValueBoolViewModel(measure.IsSteamInInletEnabled);
            // CareBoot, StayOnChannel and FastFoodAdaption each get a factory-default flag here
            // and their value below; the FastFoodAdaption value is split into separate minutes and
            // seconds wrappers.
            IsCareBootFactoryDefault = new TransmitterValueBoolViewModel(measure.CareBoot.IsFactoryDefault);
            IsStayOnChannelFactoryDefault = new TransmitterValueBoolViewModel(measure.StayOnChannel.IsFactoryDefault);
            IsFastFoodAdaptionFactoryDefault = new TransmitterValueBoolViewModel(measure.FastFootAdaption.IsFactoryDefault);
            CareBoot = new TransmitterValueGppViewModel(measure.CareBoot.CareBootValue);
            StayOnChannel = new TransmitterValueGppViewModel(measure.StayOnChannel.StayOnChannelValue);
            FastFoodAdaptionMinutes = new TransmitterValueGppViewModel(measure.FastFootAdaption.ValueMinutes);
            FastFoodAdaptionSeconds = new TransmitterValueGppViewModel(measure.FastFootAdaption.ValueSeconds);
        }

        public TransmitterValueGppViewModel GasNormTemperature { get; private set; }

        public TransmitterValueGppViewModel GasNormPressure { get; private set; }

        public TransmitterValueGppViewModel AnalyticNormTemperature { get; private set; }

        public TransmitterValueGppViewModel AnalyticNormPressure { get; private set; }

        public TransmitterValueGppViewModel HpiNormTemperature { get; private set; }

        public TransmitterValueGppViewModel HpiNormPressure { get; private set; }

        public TransmitterValueBoolViewModel IsMeasureOnPowerOn { get; private set; }

        public TransmitterValueBoolViewModel IsDelayedMeasure { get; private set; }

        public TransmitterValueBoolViewModel IsFastFoodMode { get; private set; }

        public TransmitterValueBoolViewModel IsPigDetectionMode { get; private set; }

        public TransmitterValueBoolViewModel IsFlowDirectionMode { get; private set; }

        public TransmitterValueBoolViewModel IsSteamInInlet { get; private set; }

        public TransmitterValueUsageViewModel SmartDamping { get; private set; }

        public TransmitterValueBoolViewModel IsCareBootFactoryDefault { get; private set; }

        public TransmitterValueBoolViewModel IsStayOnChannelFactoryDefault { get; private set; }

        public TransmitterValueBoolViewModel IsFastFoodAdaptionFactoryDefault { get; private set; }

        public TransmitterValueBoolViewModel IsDynamicDamping { get; private set; }

        public TransmitterValueGppViewModel CareBoot { get; private set; }

        public TransmitterValueGppViewModel StayOnChannel { get; private set; }

        public TransmitterValueGppViewModel FastFoodAdaptionMinutes { get; private set; }

        public TransmitterValueGppViewModel FastFoodAdaptionSeconds { get; private set; }

        /// <summary>
        /// A norm group is shown while at least one of its two values is equipped and is hidden
        /// only when neither is. For example, temperature not equipped and pressure equipped still
        /// gives true.
        /// </summary>
        public bool IsGasNormVisible
        {
            get { return !m_Measure.GasNormConditions.NormTemperature.IsNotEquipped || !m_Measure.GasNormConditions.NormPressure.IsNotEquipped; }
        }

        /// <summary>
        /// Same rule as the gas group, applied to the analytic norm conditions.
        /// </summary>
        public bool IsAnalyticNormVisible
        {
            get { return !m_Measure.AnalyticNormConditions.NormTemperature.IsNotEquipped || !m_Measure.AnalyticNormConditions.NormPressure.IsNotEquipped; }
        }

        /// <summary>
        /// Same rule for the HPI norm conditions; none of these getters raises a change
        /// notification, so the view reads them when it binds.
        /// </summary>
        public bool IsHpiNormVisible
        {
            get { return !m_Measure.HpiNormConditions.NormTemperature.IsNotEquipped || !m_Measure.HpiNormConditions.NormPressure.IsNotEquipped; }
        }

        /// <summary>
        /// Header texts are read from the resource classes on every get.
        /// </summary>
        public string MiscHeader { get { return LordeNo.Localization.UI.UI.SetupViewDeviceSettingsMeasureMiscHeader; } }
        public string CareBootHeader { get { return LordeNo.Localization.Setup.Setup.MeasuringCareBoot; } }
        public string StayOnChannelHeader { get { return LordeNo.Localization.Setup.Setup.MeasuringStayOnChannel; } }
        public string FastFoodAdaptionHeader { get { return LordeNo.Localization.Setup.Setup.MeasuringFastFoodAdaption; } }

        /// <summary>
        /// Each of the wrappers made in the constructor is detached here; a wrapper added there but
        /// not here keeps its handlers on the measure values.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            GasNormTemperature.UnsubscribeEvents();
            GasNormPressure.UnsubscribeEvents();
            AnalyticNormTemperature.UnsubscribeEvents();
            AnalyticNormPressure.UnsubscribeEvents();
            HpiNormTemperature.UnsubscribeEvents();
            HpiNormPressure.UnsubscribeEvents();
            IsMeasureOnPowerOn.UnsubscribeEvents();
            IsDelayedMeasure.UnsubscribeEvents();
            SmartDamping.UnsubscribeEvents();
            IsDynamicDamping.UnsubscribeEvents();
            IsFastFoodMode.UnsubscribeEvents();
            IsPigDetectionMode.UnsubscribeEvents();
            IsFlowDirectionMode.UnsubscribeEvents();
            IsSteamInInlet.UnsubscribeEvents();
            IsCareBootFactoryDefault.UnsubscribeEvents();
            IsStayOnChannelFactoryDefault.UnsubscribeEvents();
            IsFastFoodAdaptionFactoryDefault.UnsubscribeEvents();
            CareBoot.UnsubscribeEvents();
            StayOnChannel.UnsubscribeEvents();
            FastFoodAdaptionMinutes.UnsubscribeEvents();
            FastFoodAdaptionSeconds.UnsubscribeEvents();
            base.UnsubscribeEvents();
        }
    }
}
