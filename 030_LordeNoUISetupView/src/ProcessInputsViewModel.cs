/*
 * Keeps a flat, display-ready list of process input rows, in the order binary, current,
 * temperature, voltage, rebuilt from the logic layer. The list is refilled on construction, on
 * Update when the logic reports changes, on UpdateLinkages unconditionally, and whenever an
 * input's active flag or measure changes. Handlers are attached in the constructor to the inputs
 * present at that time and detached by UnsubscribeEvents. ProcessInputData is the row type, and
 * its type name is localized.
 */
using System.Collections.ObjectModel;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
	public class ProcessInputsViewModel : ViewModelBase
	{
		/// <summary>
		/// Cleared and refilled in place rather than replaced, so bound views keep the same
		/// collection instance.
		/// </summary>
		readonly ObservableCollection<ProcessInputData> m_ProcessInputsData;
		readonly ILogicProcessInputs m_ProcessInputs;

		public ProcessInputsViewModel(ILogicProcessInputs processInputs)
			: base(string.Empty)
		{
			m_ProcessInputs = processInputs;
			m_ProcessInputsData = new ObservableCollection<ProcessInputData>();
			Localization = new TransmitterLocalization();

			AddProcessInputs();

			Subscribe();
		}

		public TransmitterLocalization Localization { get; private set; }
		public ObservableCollection<ProcessInputData> ProcessInputsData
		{
			get { return m_ProcessInputsData; }
		}

		public void Update()
		{
			// Rebuilds only when the logic layer flags a change; otherwise the list is left as it
			// is.
			if (m_ProcessInputs.IsChanged)
			{
				AddProcessInputs();
			}
		}

		public void UpdateLinkages()
		{
			AddProcessInputs();
		}

		internal void UnsubscribeEvents()
		{
			Unsubscribe();
		}

		private void AddProcessInputs()
		{
			// Clearing first prevents duplicate rows, since each rebuild appends every input
			// again.
			m_ProcessInputsData.Clear();
			foreach (var binaryInput in m_ProcessInputs.BinaryInputs.BinaryInputs)
			{
				AddProcessInput(binaryInput);
			}
			foreach (var currentInput in m_ProcessInputs.CurrentInputs.CurrentInputs)
			{
				AddProcessInput(currentInput);
			}
			foreach (var temperatureInput in m_ProcessInputs.TemperatureInputs.TemperatureInputs)
			{
				AddProcessInput(temperatureInput);
			}
			foreach (var voltageInput in m_ProcessInputs.VoltageInputs.VoltageInputs)
			{
				AddProcessInput(voltageInput);
			}
		}

		private void AddProcessInput(ILogicProcessInput input)
		{
			var processInputData = TransmitterHelper.CreateProcessInputData(input);

			// An input for which the helper returns no data gets no row.
			if (processInputData == null)
			{
				return;
			}

			m_ProcessInputsData.Add(processInputData);
		}

		private void Subscribe()
		{
			// Detaching first keeps a handler from being attached twice.
			Unsubscribe();

			// Binary inputs have only an active flag to watch; the other kinds also watch their
			// measure.
			foreach (var binaryInput in m_ProcessInputs.BinaryInputs.BinaryInputs)
			{
				binaryInput.IsActive.ValueChanged += OnValueChanged;
			}

			foreach (var currentInput in m_ProcessInputs.CurrentInputs.CurrentInputs)
			{
				currentInput.IsActive.ValueChanged += OnValueChanged;
				currentInput.Measure.ValueChanged += OnValueChanged;
			}

			foreach (var voltageInput in m_ProcessInputs.VoltageInputs.VoltageInputs)
			{
				voltageInput.IsActive.ValueChanged += OnValueChanged;
				voltageInput.Measure.ValueChanged += OnValueChanged;
			}

			foreach (var temperatureInput in m_ProcessInputs.TemperatureInputs.TemperatureInputs)
			{
				temperatureInput.IsActive.ValueChanged += OnValueChanged;
				temperatureInput.Measure.ValueChanged += OnValueChanged;
			}
		}

		private void Unsubscribe()
		{
			// Mirrors Subscribe handler for handler; removing a handler that was never attached
			// has no effect.
			foreach (var binaryInput in m_ProcessInputs.BinaryInputs.BinaryInputs)
			{
				binaryInput.IsActive.ValueChanged -= OnValueChanged;
			}

			foreach (var currentInput in m_ProcessInputs.CurrentInputs.CurrentInputs)
			{
				currentInput.IsActive.ValueChanged -= OnValueChanged;
				currentInput.Measure.ValueChanged -= OnValueChanged;
			}

			foreach (var voltageInput in m_ProcessInputs.VoltageInputs.VoltageInputs)
			{
				voltageInput.IsActive.ValueChanged -= OnValueChanged;
				voltageInput.Measure.ValueChanged -= OnValueChanged;
			}

			foreach (var temperatureInput in m_ProcessInputs.TemperatureInputs.TemperatureInputs)
			{
				temperatureInput.IsActive.ValueChanged -= OnValueChanged;
				temperatureInput.Measure.ValueChanged -= OnValueChanged;
			}
		}

		/// <summary>
		/// Any watched change rebuilds the whole list rather than updating one row.
		/// </summary>
		private void OnValueChanged(object sender, System.EventArgs e)
		{
			AddProcessInputs();
		}
	}

	public class ProcessInputData
	{
		readonly EProcessInputType m_InputType;

		public ProcessInputData(string name, bool isActive, EProcessInputType type, string measure, string connectedLinkages)
		{
			m_InputType = type;
			Name = name;
			IsActive = isActive;
			// The enum member name serves as the lookup key for the localized type text.
			Type = Localizator.GetText(ECategory.ConstValue, System.Enum.GetName(typeof(EProcessInputType), type));
			Measure = measure;
			ConnectedLinkages = connectedLinkages;
		}

		public string Name { get; private set; }
		public bool IsActive { get; set; }
		public string Type { get; private set; }
		public string Measure { get; private set; }
		public string ConnectedLinkages { get; private set; }
	}
}
