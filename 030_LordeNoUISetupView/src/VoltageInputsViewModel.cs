/*
 * Builds one current/voltage input view model per logic input, each created with the voltage input
 * type, and recreates them on a linkage update after detaching the old ones.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
	public class VoltageInputsViewModel : ViewModelBase
	{
		private readonly IList<ILogicCurrentVoltageInput> m_LogicInputs;
		private readonly EProcessInputType m_ProcessInputType;

		public VoltageInputsViewModel(IList<ILogicCurrentVoltageInput> logicInputs)
			: base(string.Empty)
		{
			m_LogicInputs = logicInputs;
			// Fixed to voltage and handed to every item view model.
			m_ProcessInputType = EProcessInputType.Voltage;
			CreateCurrentVoltageInputViewModels();
		}

		public ObservableCollection<CurrentVoltageInputViewModel> Inputs { get; private set; }


		public void UpdateLinkages()
		{
			// Old items are detached before the collection is replaced.
			UnsubscribeEvents();
			CreateCurrentVoltageInputViewModels();
		}

		public void UnsubscribeEvents()
		{
			foreach (var input in Inputs)
			{
				input.UnsubscribeEvents();
			}
		}

		private void CreateCurrentVoltageInputViewModels()
		{
			var inputs = new ObservableCollection<CurrentVoltageInputViewModel>();

			foreach (var logicInput in m_LogicInputs)
			{
				// Only the first input in the list gets the first-input flag.
				var input = new CurrentVoltageInputViewModel(logicInput, !inputs.Any(), m_ProcessInputType);
				inputs.Add(input);
			}

			Inputs = inputs;

			OnPropertyChanged(() => Inputs);
		}
	}
}
