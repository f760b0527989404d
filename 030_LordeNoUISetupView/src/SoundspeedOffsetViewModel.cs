/*
 * Table row view model for one analytics correction value used as a sound speed offset. It follows
 * the same pattern as the result offset row: it wraps the correction's Value, and
 * UnsubscribeEvents releases that wrapper before calling the base class.
 */
#region Using Directives

using LordeNo.Contracts.Logic;

#endregion

namespace LordeNo.UI.SetupView
{
    public class SoundspeedOffsetViewModel : TableViewModelBase
    {
        public SoundspeedOffsetViewModel(ILogicAnalyticsCorrectionValue soundspeedOffset, bool isFirst, string name): base(soundspeedOffset, isFirst, name)
        {
            SoundspeedOffsetValue = new TransmitterValueGppViewModel(soundspeedOffset.Value);
        }

        public TransmitterValueGppViewModel SoundspeedOffsetValue { get; private set; }

        public override void UnsubscribeEvents()
        {
            SoundspeedOffsetValue.UnsubscribeEvents();
            base.UnsubscribeEvents();
        }
}
}
