/*
 * Adds one editable flag to the current/voltage input view model: whether this current input is
 * used as the active input. UnsubscribeEvents releases that flag before the base releases the
 * shared values.
 */
namespace LordeNo.UI.SetupView
{
    using Contracts.Logic;
    using Contracts.DataSource;

    public class CurrentInputViewModel : CurrentVoltageInputViewModel
    {
        public CurrentInputViewModel(ILogicCurrentInput input, bool isFirstInput, EProcessInputType processInputType)
            : base(input, isFirstInput, processInputType)
        {
            UseAsActiveInput = new TransmitterValueBoolViewModel(input.UseAsActiveInput);
        }

        public TransmitterValueBoolViewModel UseAsActiveInput { get; private set; }

        public override void UnsubscribeEvents()
        {
            UseAsActiveInput.UnsubscribeEvents();
            base.UnsubscribeEvents();
        }
    }
}
