/*
 * Groups the signal settings of a channel: pipe signal detection, gain, window correction and
 * thresholds.
 */
namespace LordeNo.Contracts.DataSource
{
    public interface ISignal
    {
        IPipeSignalDetection PipeSignalDetection { get; }

        IGain Gain { get; }

        IWindowCorrection WindowCorrection { get; }

        IThresholds Thresholds { get; }
    }
}
