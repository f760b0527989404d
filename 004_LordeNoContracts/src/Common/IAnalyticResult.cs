/*
 * Pairs an analytic result kind with its default unit.
 */
namespace LordeNo.Contracts.Common
{
    public interface IAnalyticResult
    {
        EAnalyticResult Result { get; }

        IUnit DefaultUnit { get; }

    }
}
