/*
 * One calculation of a calculation channel: its source channels, a calculation type or function,
 * and a read-only import error flag. Further settings turn on mean and ignoring of failed inputs,
 * scale values by slope and offset, and set low cuts and high clips separately for positive and
 * negative values, each high clip with its own EClippingModeType.
 */
namespace LordeNo.Contracts.DataSource
{
  using System.Collections.Generic;

  using LordeNo.Contracts.Common;

  public interface ICalculation
  {
    IList<ISourceChannel> SourceChannels { get; }

    IFluxusProperty<ECalculationType> CalculationType { get; }

    IFluxusPropertyWithString CalculationFunction { get; }

    IReadOnlyFluxusProperty<bool> ErrorOnImport { get; }

    IFluxusProperty<bool> IsMean{ get; }

    IFluxusProperty<bool> IsIgnoreFailInput { get; }

    IFluxusProperty<bool> IsScaleValue { get; }

    IBoundedFluxusProperty<double> ScaleSlope { get; }

    IBoundedFluxusProperty<double> ScaleOffset { get; }

    IBoundedFluxusProperty<double> LowCutPositiveValues { get; }

    IBoundedFluxusProperty<double> LowCutNegativeValues { get; }

    IBoundedFluxusProperty<double> HighClipPositiveValues { get; }

    IBoundedFluxusProperty<double> HighClipNegativeValues { get; }

    IFluxusProperty<EClippingModeType> HighClipPositiveValuesClippingMode { get; }

    IFluxusProperty<EClippingModeType> HighClipNegativeValuesClippingMode { get; }
  }
}
