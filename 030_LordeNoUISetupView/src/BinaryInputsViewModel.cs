/*
 * Builds one row view model per binary logic input and rebuilds the whole list when linkages are
 * updated. Old rows are unsubscribed before new ones are created, so replaced rows stop reacting
 * to their transmitter values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
  public class BinaryInputsViewModel : ViewModelBase
  {
    private readonly IList<ILogicBinaryInput> m_LogicInputs;

    public BinaryInputsViewModel(IList<ILogicBinaryInput> logicInputs)
      : base("")
    {
      m_LogicInputs = logicInputs;
      CreateBinaryInputViewModels();
    }

    public ObservableCollection<BinaryInputViewModel> Inputs { get; private set; }

    public void UpdateLinkages()
    {
      UnsubscribeEvents();
      CreateBinaryInputViewModels();
    }

    public void UnsubscribeEvents()
    {
      foreach (var input in Inputs)
      {
        input.UnsubscribeEvents();
      }
    }

    private void CreateBinaryInputViewModels()
    {
      var inputs = new ObservableCollection<BinaryInputViewModel>();
      foreach (var logicInput in m_LogicInputs)
      {
        // `!inputs.Any()` is true only on the first pass; with three inputs, only the first row
        // gets isFirst set to true.
        var binaryInput = new BinaryInputViewModel(logicInput, !inputs.Any());
        inputs.Add(binaryInput);
      }
      // A new collection replaces the old one rather than being refilled, so listeners learn of
      // the new rows only through this property change.
      Inputs = inputs;
      OnPropertyChanged(() => Inputs);
    }
  }
}
