/*
 * Builds a collection of output view models from a sequence of logic outputs, flags only the first
 * one as first, and releases all their subscriptions on request. The frequency variant adds
 * nothing beyond the voltage one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
	public class VoltageOutputsViewModel : ViewModelBase
	{
		public VoltageOutputsViewModel(IEnumerable<ILogicCurrVoltFreqOutput> logicOutputs, ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode)
			: base(string.Empty)
		{
			CreateOutputViewModels(logicOutputs, measurementTasks, hpiMode);
		}

		public ObservableCollection<CurrentVoltageFrequencyOutputViewModel> Outputs { get; private set; }


		public void UnsubscribeEvents()
		{
			// Outputs is assigned in the constructor, so it is not null when this runs.
			foreach (var output in Outputs)
			{
				output.UnsubscribeEvents();
			}
		}

		private void CreateOutputViewModels(IEnumerable<ILogicCurrVoltFreqOutput> logicOutputs, ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode)
		{
			var outputs = new ObservableCollection<CurrentVoltageFrequencyOutputViewModel>();

			foreach (var logicOutput in logicOutputs)
			{
				// !outputs.Any() is true only while the collection is still empty, so just the
				// first output is flagged; the HART module flag is always false here.
				var output = new CurrentVoltageFrequencyOutputViewModel(logicOutput, !outputs.Any(), measurementTasks, hpiMode, false);
				outputs.Add(output);
			}

			Outputs = outputs;

			OnPropertyChanged(() => Outputs);
		}
	}

	public class FrequencyOutputsViewModel : VoltageOutputsViewModel
	{
		public FrequencyOutputsViewModel(IEnumerable<ILogicCurrVoltFreqOutput> logicOutputs, ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode)
			: base(logicOutputs, measurementTasks, hpiMode)
		{ }
	}
}
