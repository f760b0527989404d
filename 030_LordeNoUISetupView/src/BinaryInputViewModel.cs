/*
 * Shows one binary logic input as a setup-table row, adding a negate flag to the base input row.
 */
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
  public class BinaryInputViewModel : InputViewModelBase
  {
    public BinaryInputViewModel(ILogicBinaryInput input, bool isFirstInput) 
      : base(input, input, isFirstInput)
    {
      NegateOutput = new TransmitterValueBoolViewModel(input.NegateInput);
    }

    public TransmitterValueBoolViewModel NegateOutput { get; private set; }

    public override void UnsubscribeEvents()
    {
      NegateOutput.UnsubscribeEvents();
      base.UnsubscribeEvents();
    }
  }
}
