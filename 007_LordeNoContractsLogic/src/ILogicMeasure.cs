/*
 * Collects the measure settings: three nested sections, three sets of norm conditions (gas,
 * analytic and one named Hpi), boolean switches for start-up and mode behaviour, and two usage
 * choices for damping and multipoint calibration.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic.Setup.DeviceSettings.Measuring;

namespace LordeNo.Contracts.Logic
{
    public interface ILogicMeasure : IEditState
    {
        ILogicCareBoot CareBoot { get; }
        ILogicFastFoodAdaption FastFootAdaption { get; }
        ILogicStayOnChannel StayOnChannel { get; }

        /// <summary>
        /// The three norm-condition properties share one interface type, so the same editing code
        /// can serve each of them.
        /// </summary>
        ILogicNormConditions GasNormConditions { get; }
        ILogicNormConditions AnalyticNormConditions { get; }
        ILogicNormConditions HpiNormConditions { get; }

        ITransmitterValue<bool> IsMeasureOnPowerOnEnabled { get; }
        ITransmitterValue<bool> IsDelayedMeasureEnabled { get;  }

        ITransmitterValue<bool> IsFastFoodModeEnabled { get; }
        ITransmitterValue<bool> IsPigDetectionModeEnabled { get; }
        ITransmitterValue<bool> IsFlowDirectionModeEnabled { get; }

        ITransmitterValue<bool> IsSteamInInletEnabled { get; }
        ITransmitterValue<bool> IsDynamicDampingEnabled { get; }

        ITransmitterValue<EUsage> SmartDamping { get; }
        ITransmitterValue<EUsage> MultipointCalibrationUsage { get; }
    }
}
