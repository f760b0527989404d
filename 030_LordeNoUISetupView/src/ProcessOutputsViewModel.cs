/*
 * Keeps a flat, display-ready list of process output rows, in the order binary, current,
 * frequency, voltage, rebuilt from the logic layer. The list is refilled on construction, on
 * Update when the logic reports changes, and whenever an output's active flag, source channel or
 * source item changes. Handlers are attached in the constructor to the outputs present at that
 * time and detached by UnsubscribeEvents. ProcessOutputData is the row type, and it joins source
 * channel and name into one text.
 */
using System.Collections.ObjectModel;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
	public class ProcessOutputsViewModel : ViewModelBase
	{
		/// <summary>
		/// Refilled in place rather than replaced, so bound views keep the same collection
		/// instance.
		/// </summary>
		readonly ObservableCollection<ProcessOutputData> m_ProcessOutputsData;
		readonly ILogicProcessOutputs m_ProcessOutputs;

		public ProcessOutputsViewModel(ILogicProcessOutputs processOutputs)
			: base(string.Empty)
		{
			m_ProcessOutputs = processOutputs;
			m_ProcessOutputsData = new ObservableCollection<ProcessOutputData>();
			Localization = new TransmitterLocalization();

			AddProcessOutputs();

			Subscribe();
		}
		
		public TransmitterLocalization Localization { get; private set; }
		public ObservableCollection<ProcessOutputData> ProcessOutputsData
		{
			get { return m_ProcessOutputsData; }
		}

		public void Update()
		{
			// Rebuilds only when the logic layer flags a change.
			if (m_ProcessOutputs.IsChanged)
			{
				AddProcessOutputs();
			}
		}

		internal void UnsubscribeEvents()
		{
			Unsubscribe();
		}
		
		private void AddProcessOutputs()
		{
			// Cleared first because each rebuild appends every output again.
			m_ProcessOutputsData.Clear();
			foreach (var binaryOutput in m_ProcessOutputs.BinaryOutputs.BinaryOutputs)
			{
				AddProcessOutput(binaryOutput);
			}
			foreach (var currentOutput in m_ProcessOutputs.CurrentOutputs.CurrentOutputs)
			{
				AddProcessOutput(currentOutput);
			}
			foreach (var frequencyOutput in m_ProcessOutputs.FrequencyOutputs.FrequencyOutputs)
			{
				AddProcessOutput(frequencyOutput);
			}
			foreach (var voltageOutput in m_ProcessOutputs.VoltageOutputs.VoltageOutputs)
			{
				AddProcessOutput(voltageOutput);
			}
		}

		private void AddProcessOutput(ILogicProcessOutput output)
		{
			var processOutputData = TransmitterHelper.CreateProcessOutputData(output);

			// Outputs the helper returns no data for are left out of the list.
			if (processOutputData == null)
			{
				return;
			}

			m_ProcessOutputsData.Add(processOutputData);
		}

		private void Subscribe()
		{
			// Detaching first means a second Subscribe call cannot attach the handlers twice.
			Unsubscribe();

			// The subscription order differs from the list order, which does not matter because
			// every handler does the same rebuild.
			foreach (var binaryOutput in m_ProcessOutputs.BinaryOutputs.BinaryOutputs)
			{
				SubscribeOutputEvents(binaryOutput);
			}

			foreach (var currentOutput in m_ProcessOutputs.CurrentOutputs.CurrentOutputs)
			{
				SubscribeOutputEvents(currentOutput);
			}

			foreach (var voltageOutput in m_ProcessOutputs.VoltageOutputs.VoltageOutputs)
			{
				SubscribeOutputEvents(voltageOutput);
			}

			foreach (var freqOutput in m_ProcessOutputs.FrequencyOutputs.FrequencyOutputs)
			{
				SubscribeOutputEvents(freqOutput);
			}
		}
		
		private void SubscribeOutputEvents(ILogicProcessOutput output)
		{
			// Null entries in the output lists are skipped.
			if (output == null)
			{
				return;
			}

			output.IsActive.ValueChanged += OnValueChanged;
			// A change to either source field alters the row's Source text, so both fields are
			// watched.
			output.Source.ChannelId.ValueChanged += OnValueChanged;
			output.Source.ItemRid.ValueChanged += OnValueChanged;
		}

		private void Unsubscribe()
		{
			foreach (var binaryOutput in m_ProcessOutputs.BinaryOutputs.BinaryOutputs)
			{
				UnsubscribeOutputEvents(binaryOutput);
			}

			foreach (var currentOutput in m_ProcessOutputs.CurrentOutputs.CurrentOutputs)
			{
				UnsubscribeOutputEvents(currentOutput);
			}

			foreach (var voltageOutput in m_ProcessOutputs.VoltageOutputs.VoltageOutputs)
			{
				UnsubscribeOutputEvents(voltageOutput);
			}

			foreach (var freqOutput in m_ProcessOutputs.FrequencyOutputs.FrequencyOutputs)
			{
				UnsubscribeOutputEvents(freqOutput);
			}
		}

		private void UnsubscribeOutputEvents(ILogicProcessOutput output)
		{
			if (output == null)
			{
				return;
			}

			output.IsActive.ValueChanged -= OnValueChanged;
			output.Source.ChannelId.ValueChanged -= OnValueChanged;
			output.Source.ItemRid.ValueChanged -= OnValueChanged;
		}
		private void OnValueChanged(object sender, System.EventArgs e)
		{
			// Each change rebuilds every row, not only the affected one.
			AddProcessOutputs();
		}
	}

	public class ProcessOutputData
	{
		public ProcessOutputData(string name, bool isActive, string type, string sourceChannel, string sourceName)
		{
			Name = name;
			IsActive = isActive;
			Type = type;
			// Channel "2" and name "Flow" give the text "2: Flow".
			Source = string.Format("{0}: {1}", sourceChannel, sourceName);
		}

		public string Name { get; private set; }
		public bool IsActive { get; set; }
		public string Type { get; private set; }
		public string Source { get; private set; }
	}
}
