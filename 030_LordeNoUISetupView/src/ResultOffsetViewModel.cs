/*
 * Table row view model for one analytics correction value used as a result offset. The base class
 * receives the value with its first-row flag and name, and the row's Value is wrapped in a Gpp
 * view model. UnsubscribeEvents releases that wrapper before calling the base class.
 */
#region Using Directives

using LordeNo.Contracts.Logic;

#endregion

namespace LordeNo.UI.SetupView
{
    public class ResultOffsetViewModel : TableViewModelBase
    {
        public ResultOffsetViewModel(ILogicAnalyticsCorrectionValue resultOffset, bool isFirst, string name): base(resultOffset, isFirst, name)
        {
            ResultOffsetValue = new TransmitterValueGppViewModel(resultOffset.Value);
        }

        public TransmitterValueGppViewModel ResultOffsetValue { get; private set; }

        public override void UnsubscribeEvents()
        {
            ResultOffsetValue.UnsubscribeEvents();
            base.UnsubscribeEvents();
        }
    }
}
