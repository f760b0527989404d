/*
 * Holds an analytic result together with its unlocalized name, both set once at construction.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class AnalyticMeasureFacade : ILogicAnalyticMeasure
    {
        internal AnalyticMeasureFacade(EAnalyticResult result, string unlocalizedName)
        {
            Result = result;
            UnlocalizedName = unlocalizedName;
        }

        public EAnalyticResult Result { get; private set; }

        public string UnlocalizedName { get; private set; }
    }
}
