/*
 * Builds the list of input and alarm names that can remotely trigger an action, and keeps the
 * selected value in step with it. The list is built at construction and rebuilt whenever
 * UpdateRemoteActionsList is called. Binary, current, voltage and temperature inputs are added by
 * name and alarms by Id, each only if usable. The currently assigned value is always included, so
 * the existing selection stays in the list.
 */
using System;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class TransmitterValueRemoteActionEnumViewModel : TransmitterValueAndListViewModelBase<string>
    {
        /// <summary>
        /// The same value the base class binds to. It is read here to keep the current choice
        /// listed even when its source is inactive.
        /// </summary>
        private readonly ITransmitterValue<string> m_ActivatedBy;
        private readonly ILogicProcessInputs m_ProcessInputs;
        private readonly ILogicAlarms m_Alarms;

        public TransmitterValueRemoteActionEnumViewModel(ITransmitterValue<string> activatedBy, ILogicProcessInputs processInputs, ILogicAlarms alarms)
            : base(activatedBy)
        {
            m_ActivatedBy = activatedBy;
            m_ProcessInputs = processInputs;
            m_Alarms = alarms;
            Initialize();
        }

        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueRemoteActionEnumViewModel()
            : base(null)
        {
        }

        internal void UpdateRemoteActionsList()
        {
            Initialize();
        }

        private void Initialize()
        {
            InitializeEnumValues();
            SelectCurrentValue();
            // SelectedValue is raised explicitly after reselection, so the binding refreshes
            // against the rebuilt list.
            OnPropertyChanged(() => SelectedValue);
        }

        private void InitializeEnumValues()
        {
            EnumValues.Clear();

            // Only active IO pins or/and selected pin can be  remotely activated

            // Add binary inputs
            foreach (ILogicBinaryInput binaryInput in m_ProcessInputs.BinaryInputs.BinaryInputs)
            {
                // Binary inputs need only to be active, whereas the analogue inputs below also
                // need an enabled trigger.
                if (binaryInput.IsActive.Value || binaryInput.Name == m_ActivatedBy.Value)
                {
                    AddEnumValue(binaryInput.Name);
                }
            }

            // Add current inputs
            foreach (ILogicCurrentInput currentInput in m_ProcessInputs.CurrentInputs.CurrentInputs)
            {
                // Because && binds tighter than ||, this means active with trigger enabled, or
                // already selected. An inactive input that matches m_ActivatedBy is still listed.
                if (currentInput.IsActive.Value && currentInput.Trigger.IsEnabled.Value || currentInput.Name == m_ActivatedBy.Value)
                {
                    AddEnumValue(currentInput.Name);
                }
            }

            // Add voltage inputs
            foreach (ILogicCurrentVoltageInput voltageInput in m_ProcessInputs.VoltageInputs.VoltageInputs)
            {
                if (voltageInput.IsActive.Value && voltageInput.Trigger.IsEnabled.Value || voltageInput.Name == m_ActivatedBy.Value)
                {
                    AddEnumValue(voltageInput.Name);
                }
            }

            // Add temperature inputs
            foreach (ILogicTemperatureInput temperatureInput in m_ProcessInputs.TemperatureInputs.TemperatureInputs)
            {
                if (temperatureInput.IsActive.Value && temperatureInput.Trigger.IsEnabled.Value || temperatureInput.Name == m_ActivatedBy.Value)
                {
                    AddEnumValue(temperatureInput.Name);
                }
            }

            // Add Remote Alarms    
            foreach (ILogicAlarm alarm in m_Alarms.Alarms)
            {
                // Alarms are identified by Id, not by name, both for matching and for the stored
                // value.
                if (alarm.IsEnabled.Value || alarm.Id == m_ActivatedBy.Value)
                {
                    AddEnumValue(alarm.Id);
                }
            }
            OnPropertyChanged(() => EnumValues);
        }

        private void AddEnumValue(string name)
        {
            // The same string serves as both the display text and the stored value.
            EnumValues.Add(new CommonValue(name, name));
        }
    }
}
