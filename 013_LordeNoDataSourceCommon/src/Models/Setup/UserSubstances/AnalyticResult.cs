/*
 * Pairs an analytic result kind with its default unit, both set once in the constructor and
 * readable only; the change handler is passed to ModelBase.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.DataSource.Common.Models.Setup.UserSubstances 
{
    internal class AnalyticResult : ModelBase, IAnalyticResult
    {
        public AnalyticResult(DataChangedHandler dataChangedHandler, IUnit defaultUnit, EAnalyticResult result)
            :base(dataChangedHandler)
        {
            DefaultUnit = defaultUnit;
            Result = result;
        }
        #region Properties

        public EAnalyticResult Result
        {
            get;
            private set;
        }

        #region DefaultUnit
        public IUnit DefaultUnit { get; private set; }
        #endregion
        #endregion
    }
}
