/*
 * Builds one setup view model per temperature input and rebuilds them all when linkages change.
 * Each TemperatureInputViewModel wraps the input's measure, sensor type, offset and trigger
 * settings in value view models bound to the logic values. Its UnsubscribeEvents releases each of
 * those and then the base input's subscriptions. UpdateLinkages unsubscribes the current items
 * before it replaces the collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
	public class TemperatureInputsViewModel : ViewModelBase
	{
		/// <summary>
		/// Kept so the view models can be recreated from the same inputs on a linkage update.
		/// </summary>
		private readonly IList<ILogicTemperatureInput> m_LogicInputs;

		public TemperatureInputsViewModel(IList<ILogicTemperatureInput> logicInputs)
			: base(string.Empty)
		{
			m_LogicInputs = logicInputs;
			CreateTemperatureInputViewModels();
		}

		public ObservableCollection<TemperatureInputViewModel> Inputs { get; private set; }


		public void UpdateLinkages()
		{
			UnsubscribeEvents();
			CreateTemperatureInputViewModels();
		}

		public void UnsubscribeEvents()
		{
			// Inputs is assigned in the constructor, so it is not null when this runs.
			foreach (var input in Inputs)
			{
				input.UnsubscribeEvents();
			}
		}

		private void CreateTemperatureInputViewModels()
		{
			var inputs = new ObservableCollection<TemperatureInputViewModel>();

			foreach (var logicInput in m_LogicInputs)
			{
				// !inputs.Any() is true only for the first input, so just that one is flagged as
				// first.
				var input = new TemperatureInputViewModel(logicInput, !inputs.Any());
				inputs.Add(input);
			}

			Inputs = inputs;

			// A new collection instance replaces the old one, so the change is announced for
			// bindings to pick up.
			OnPropertyChanged(() => Inputs);
		}
	}

    public class TemperatureInputViewModel : InputViewModelBase
	{
		public TemperatureInputViewModel(ILogicTemperatureInput input, bool isFirstInput)
			: base(input, input, isFirstInput)
		{
			// The measure view model is told it serves a temperature input.
			Measure = new TransmitterValueGppEnumViewModel(input.Measure, EProcessInputType.Temperature);
			SensorType = new TransmitterValueEnumViewModel<ETemperatureSensorType>(input.TemperatureSensor.Type);
			IsOffsetEnabled = new TransmitterValueBoolViewModel(input.TemperatureSensor.OffsetIsEnabled);
			OffsetValue = new TransmitterValueGppViewModel(input.TemperatureSensor.OffsetValue);
			ActivateTrigger = new TransmitterValueBoolViewModel(input.Trigger.IsEnabled);
			TriggerConditions = new TransmitterValueEnumViewModel<ETriggerCondition>(input.Trigger.Condition);
			TriggerValue = new TransmitterValueGppViewModel(input.Trigger.Value);
			TriggerHysteresis = new TransmitterValueGppViewModel(input.Trigger.Hysteresis);
			TriggerWindowCenter = new TransmitterValueGppViewModel(input.Trigger.WindowCenter);
			TriggerWindowWidth = new TransmitterValueGppViewModel(input.Trigger.WindowWidth);
			TriggerGlitchInterval = new TransmitterValueGppViewModel(input.Trigger.GlitchInterval);
		}

		public TransmitterValueGppEnumViewModel Measure { get; private set; }
		public TransmitterValueEnumViewModel<ETemperatureSensorType> SensorType { get; private set; }
		public TransmitterValueBoolViewModel IsOffsetEnabled { get; private set; }
		public TransmitterValueGppViewModel OffsetValue { get; private set; }

		public TransmitterValueBoolViewModel ActivateTrigger { get; private set; }
		public TransmitterValueEnumViewModel<ETriggerCondition> TriggerConditions { get; private set; }
		public TransmitterValueGppViewModel TriggerValue { get; private set; }
		public TransmitterValueGppViewModel TriggerHysteresis { get; private set; }
		public TransmitterValueGppViewModel TriggerWindowCenter { get; private set; }
		public TransmitterValueGppViewModel TriggerWindowWidth { get; private set; }
		public TransmitterValueGppViewModel TriggerGlitchInterval { get; private set; }

		/// <summary>
		/// Releases all eleven value view models before the base class subscriptions; a value view
		/// model added to the constructor must also be released here.
		/// </summary>
		public override void UnsubscribeEvents()
		{
			Measure.UnsubscribeEvents();
			SensorType.UnsubscribeEvents();
			IsOffsetEnabled.UnsubscribeEvents();
			OffsetValue.UnsubscribeEvents();

			ActivateTrigger.UnsubscribeEvents();
			TriggerConditions.UnsubscribeEvents();
			TriggerValue.UnsubscribeEvents();
			TriggerHysteresis.UnsubscribeEvents();
			TriggerWindowCenter.UnsubscribeEvents();
			TriggerWindowWidth.UnsubscribeEvents();
			TriggerGlitchInterval.UnsubscribeEvents();

			base.UnsubscribeEvents();
		}
	}
}
