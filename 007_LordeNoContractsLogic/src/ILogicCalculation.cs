/*
 * Describes one calculation channel's editable settings: its channel identifier, the source
 * channels it reads, calculation type and function text, mean and ignore-failed-input switches,
 * and scaling, low-cut and high-clip groups.
 */
namespace LordeNo.Contracts.Logic
{
    using System.Collections.Generic;
    using Common;
    using DataSource;

    public interface ILogicCalculation : IEditState
    {
        string ChannelId { get; }
        IEnumerable<ICalculationSource> SourceChannels { get; }
        ITransmitterValue<ECalculationType> CalculationType { get; }
        ITransmitterValue<string> CalculationFunction { get; }
        ITransmitterValue<bool> IsMean { get; }
        ITransmitterValue<bool> IgnoreFailInput { get; }
        ICalculationScaling Scaling { get; }
        ICalculationLowCutValues LowCutValues { get; }
        ICalculationHighClipValues HighClipValues { get; }
    }
}
