/*
 * One alarm's settings as properties: an enable flag, a source item, a function and mode from
 * EAlarmFunction and EAlarmMode, a trigger with hysteresis, and qualified hold, glitch and fail
 * delay intervals.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public interface IAlarm
  {
    IAlarmIdentifier Identifier { get; }

    IFluxusProperty<bool> IsEnabled { get; }

    IFluxusPropertyWithString SourceItemId { get; }

    IFluxusProperty<EAlarmFunction> Function { get; }

    IFluxusProperty<EAlarmMode> Mode { get; }

    IFluxusProperty<double> Trigger { get; }

    IFluxusProperty<double> Hysterese { get; }

    IQualifiedFluxusProperty<double> HoldInterval { get; }

    IQualifiedFluxusProperty<double> GlitchInterval { get; }

    IQualifiedFluxusProperty<double> FailDelay { get; }
  }
}
