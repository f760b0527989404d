/*
 * Builds the choices for which input a linkage is measured by. Entries come from the binary,
 * temperature, current and voltage inputs, filtered by linkage type, plus a fixed-value entry and
 * a fieldbus entry where they apply. Each input entry is labelled with the input name and a GPP,
 * but its item value is only the input name string, which is the form stored in MeasuredByInput.
 * Inputs that would otherwise be left out still appear when their name equals the stored value, so
 * an existing selection stays visible. UpdateLinkageList re-reads all sources and reselects.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Definitions;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// ViewModel for a single, editable Linkage value.
    /// On top of the <see cref="TransmitterValueAndListViewModelBase{T}"/> this class holds all possible Linkage values.
    /// </summary>
    public class TransmitterValueLinkageEnumViewModel : TransmitterValueAndListViewModelBase<String>
    {
        /// <summary>
        /// The same transmitter value the base class wraps. It is read during every rebuild to keep
        /// the current selection in the list.
        /// </summary>
        private readonly ITransmitterValue<string> m_MeasuredByInput;
        private readonly EInputLinkageType m_InputLinkageType;
        /// <summary>
        /// Held by reference and read on each rebuild, so changes to inputs or fieldbus settings
        /// show up after UpdateLinkageList.
        /// </summary>
        private readonly ILogicProcessInputs m_ProcessInputs;
        private readonly ILogicDeviceConnections m_DeviceConnections;
        /// <summary>
        /// Read only when deciding whether to keep a fieldbus entry that is not otherwise offered.
        /// </summary>
        private readonly ITransmitterValue<bool> m_IsLinkageEnabled;

        /// <param name="inputLinkage">Linkage configuration object for the Flow</param>
        /// <param name="processInputs">Input configuration object</param>
        public TransmitterValueLinkageEnumViewModel(ILogicInputLinkage inputLinkage, ILogicProcessInputs processInputs, ILogicDeviceConnections deviceConnections) : base(inputLinkage.MeasuredByInput)
        {
            m_IsLinkageEnabled = inputLinkage.IsEnabled;
            m_MeasuredByInput = inputLinkage.MeasuredByInput;
            m_InputLinkageType = inputLinkage.Type;
            m_ProcessInputs = processInputs;
            m_DeviceConnections = deviceConnections;
            Initialize();
        }

        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueLinkageEnumViewModel()
            : base(null)
        {
        }

        internal void UpdateLinkageList()
        {
            Initialize();
        }

        /// <summary>
        /// The list is rebuilt before SelectCurrentValue so selection works on the new entries.
        /// SelectedValue is then raised explicitly for the view.
        /// </summary>
        private void Initialize()
        {
            InitializeEnumValues();
            SelectCurrentValue();
            OnPropertyChanged(() => SelectedValue);
        }

        private void InitializeEnumValues()
        {
            EnumValues.Clear();
            #region Getting Inputs
            // The input lists are fetched fresh on every rebuild rather than cached.
            IList<ILogicBinaryInput> binaryInputs = m_ProcessInputs.BinaryInputs.BinaryInputs;
            IList<ILogicCurrentInput> currentInputs = m_ProcessInputs.CurrentInputs.CurrentInputs;
            IList<ILogicTemperatureInput> temperatureInputs = m_ProcessInputs.TemperatureInputs.TemperatureInputs;
            IList<ILogicCurrentVoltageInput> voltageInputs = m_ProcessInputs.VoltageInputs.VoltageInputs;
            #endregion
            // The MCI linkage types accept every binary input and every temperature input.
            // Inactive inputs are still filtered out by AddEnumValue.
            if (EInputLinkageType.MCI1 == m_InputLinkageType || EInputLinkageType.MCI2 == m_InputLinkageType ||
                EInputLinkageType.MCI3 == m_InputLinkageType || EInputLinkageType.MCI4 == m_InputLinkageType)
            {
                foreach (var binaryInput in binaryInputs)
                {
                    // Binary inputs are always labelled with Frequency, whatever their own
                    // configured measure.
                    AddEnumValue(binaryInput, GPP.Frequency);
                }
                foreach (var temperatureInput in temperatureInputs)
                {
                    AddEnumValue(temperatureInput, temperatureInput.Measure.Value);
                }
            }
            // PTF_ and PPF_ accept temperature inputs plus a fixed-value entry. That entry's item
            // value is InputLinkages.FixedValue instead of an input name.
            if (EInputLinkageType.PTF_ == m_InputLinkageType || EInputLinkageType.PPF_ == m_InputLinkageType)
            {
                foreach (var temperatureInput in temperatureInputs)
                {
                    AddEnumValue(temperatureInput, temperatureInput.Measure.Value);
                }
                string text = Localizator.GetText(ECategory.Channels_Input, "ChannelInputLinkageMeasuredByFixedValue");
                string value = InputLinkages.FixedValue;
                EnumValues.Add(new CommonValue(text, value));
            }
            // Current inputs pass through the same filter as voltage inputs, because the parameter
            // type is IEnumerable of ILogicCurrentVoltageInput.
            AddEnumValueDependsOnType(currentInputs);
            AddEnumValueDependsOnType(voltageInputs);

            EFieldbusType fieldbusType = m_DeviceConnections.FieldbusSettings.FieldBusType;
            var busMode = m_DeviceConnections.FieldbusSettings.BusMode;

            // When inputs via fieldbus are enabled and the bus mode is AsSender, the fieldbus
            // entry is offered for the configured fieldbus type.
            if (m_DeviceConnections.FieldbusSettings.IsInputsViaFieldbusEnabled.Value &&
                EBusMode.AsSender == busMode.Value)
            {
                if (EFieldbusType.ModbusTcp != fieldbusType)
                {
                    AddFieldbusToList(fieldbusType);
                }
                else
                {
                    if (EFieldbusType.ModbusTcp == fieldbusType && EBusMode.AsSender == m_DeviceConnections.FieldbusSettings.BusMode.Value)
                    {
                        AddFieldbusToList(fieldbusType);
                    }
                    else
                    {
                        AddCurrentlySelectedFieldbus(fieldbusType);
                    }
                }
            }
            else
            {
                // Otherwise the fieldbus entry appears only if the linkage is enabled and fieldbus
                // is already the stored value, so an existing choice is not hidden.
                AddCurrentlySelectedFieldbus(fieldbusType);
            }
            OnPropertyChanged(() => EnumValues);

        }

        /// <summary>
        /// The enum member name of the fieldbus type is used as the localization key for the label.
        /// </summary>
        private void AddFieldbusToList(EFieldbusType fieldbusType)
        {
            var fieldBusTypeName = Enum.GetName(typeof(EFieldbusType), fieldbusType);
            AddFieldbus(fieldBusTypeName);
        }

        /// <summary>
        /// Every fieldbus entry stores InputLinkages.FieldBus as its item value, so the fieldbus
        /// type appears only in the label text.
        /// </summary>
        private void AddFieldbus(string fieldbusTypeName)
        {
            string text = Localizator.GetText(ECategory.Channels_Input, fieldbusTypeName);
            string value = InputLinkages.FieldBus;
            EnumValues.Add(new CommonValue(text, value));
        }

        /// <summary>
        /// Adds nothing when the linkage is disabled or the stored value is not the fieldbus
        /// marker.
        /// </summary>
        private void AddCurrentlySelectedFieldbus(EFieldbusType fieldbusType)
        {
            if (!m_IsLinkageEnabled.Value)
            {
                return;
            }
            var fieldBusTypeName = Enum.GetName(typeof(EFieldbusType), fieldbusType);
            if (InputLinkages.FieldBus != m_MeasuredByInput.Value)
            {
                return;
            }
            AddFieldbus(fieldBusTypeName);
        }

        /// <summary>
        /// The MCI types accept every input. Each other listed type accepts only inputs whose
        /// measure matches it (for example Ph needs pHValue), plus the input named by the stored
        /// value. Types not listed add nothing here. Example: for Conductivity, with input A
        /// measuring Conductance and input B measuring Density, A is listed, and B is listed only
        /// while the stored value is "B".
        /// </summary>
        private void AddEnumValueDependsOnType(IEnumerable<ILogicCurrentVoltageInput> inputs)
        {
            foreach (var current in inputs)
            {
                switch (m_InputLinkageType)
                {
                    case EInputLinkageType.MCI1:
                    case EInputLinkageType.MCI2:
                    case EInputLinkageType.MCI3:
                    case EInputLinkageType.MCI4:
                        AddEnumValue(current, current.Measure.Value);
                        break;
                    case EInputLinkageType.PROH:
                    case EInputLinkageType.Throughput:
                        // PROH and Throughput filter on Density, the same as Density2.
                        if (GPP.Density == current.Measure.Value || current.Name == m_MeasuredByInput.Value)
                        {
                            AddEnumValue(current, current.Measure.Value);
                        }
                        break;
                    case EInputLinkageType.PTF_:
                    case EInputLinkageType.PPF_:
                        if (GPP.LogicalExternal == current.Measure.Value || current.Name == m_MeasuredByInput.Value)
                        {
                            AddEnumValue(current, current.Measure.Value);
                        }
                        break;
                    case EInputLinkageType.Conductivity:
                        if (GPP.Conductance == current.Measure.Value || current.Name == m_MeasuredByInput.Value)
                        {
                            AddEnumValue(current, current.Measure.Value);
                        }
                        break;
                    case EInputLinkageType.Ph:
                        if (GPP.pHValue == current.Measure.Value || current.Name == m_MeasuredByInput.Value)
                        {
                            AddEnumValue(current, current.Measure.Value);
                        }
                        break;
                    case EInputLinkageType.Density2:
                        if (GPP.Density == current.Measure.Value || current.Name == m_MeasuredByInput.Value)
                        {
                            AddEnumValue(current, current.Measure.Value);
                        }
                        break;
                    case EInputLinkageType.Waterfraction:
                        if (GPP.FractionVolume == current.Measure.Value || current.Name == m_MeasuredByInput.Value)
                        {
                            AddEnumValue(current, current.Measure.Value);
                        }
                        break;
                    case EInputLinkageType.PVK_:
                        if (GPP.ViscosityKIN == current.Measure.Value || current.Name == m_MeasuredByInput.Value)
                        {
                            AddEnumValue(current, current.Measure.Value);
                        }
                        break;

                }
            }
        }

        /// <summary>
        /// Each entry needs the input to be active, or to be the one currently stored. The item
        /// value is the input name, so a pin mapped to two GPPs gives two entries with different
        /// labels and the same value. Example: active input "CI1" measuring Density gives the label
        /// "CI1 (&lt;localized Density&gt;)" with the value "CI1".
        /// </summary>
        private void AddEnumValue(ILogicProcessInput input, GPP gppId)
        {
            if (true == input.IsActive.Value || input.Name == m_MeasuredByInput.Value)                          // show the currently connected pin, even if wiring is deactivated. 
            {
                // add info of mapped GPP, to uniquely identify multiple mappings for the same pin
                var hardwareOptionInputItemText = String.Format("{0} ({1})", input.Name, Localizator.GetGPP(gppId));
                EnumValues.Add(new CommonValue(hardwareOptionInputItemText, input.Name));
            }
        }
    }
}
