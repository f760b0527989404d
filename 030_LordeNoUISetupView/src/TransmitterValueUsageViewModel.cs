/*
 * Presents an EUsage transmitter value as a list of localized usage names. The list holds the
 * transmitter's SupportedValues when any are given, and every EUsage member otherwise. When the
 * transmitter has a non-Off default, the Off entry also shows the default's name. SelectedValue is
 * recomputed from the current value on each read, and setting it writes through Value.
 */
using System;
using System.ComponentModel;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using Log = GardeVik.Tools.TraceLog.Source;

namespace LordeNo.UI.SetupView
{
    public class TransmitterValueUsageViewModel
        : TransmitterValueAndListViewModelBase<EUsage>
    {
        public TransmitterValueUsageViewModel(ITransmitterValue<EUsage> value)
            : base(value)
        {
            InitializeEnumValues();
            SelectCurrentValue();
        }

        [System.Obsolete("For WPF XAML Binding only")]
        public TransmitterValueUsageViewModel()
            : base(null)
        {
        }

        /// <summary>
        /// No selection is stored: each read searches EnumValues for the current value, so the
        /// getter follows outside changes, and it returns null when the value is not in the list.
        /// </summary>
        public override CommonValue SelectedValue
        {
            get
            {
                return EnumValues.FirstOrDefault(sv => sv.ItemValue == m_Value.Value);
            }
            set
            {
                // A null selection is ignored, leaving the wrapped value unchanged.
                if (value == null)
                {
                    return;
                }

                // The chosen entry's ItemValue is cast back to EUsage and written through the
                // Value property.
                Value = (EUsage)value.ItemValue;
                OnPropertyChanged(() => SelectedValue);
            }
        }

        private void InitializeEnumValues()
        {
            // create transmitter value instance of enum values
            EnumValues.Clear();
            // Check if Transmitter is specified more than the supported values defined for a specific devisor
            // If so use only the specified Values for this device

            if (m_Value.SupportedValues != null)
            {
                foreach (var value in m_Value.SupportedValues)
                {
                    AddEnumValue(value);
                }
            }
            else
            {
                foreach (EUsage value in Enum.GetValues(typeof(EUsage)))
                {
                    AddEnumValue(value);
                }
            }
            OnPropertyChanged(() => EnumValues);
        }

        private void AddEnumValue(EUsage value)
        {
            // Enum.GetName returns null for a number with no named member, such as an undefined
            // value in SupportedValues; such a value is logged and left out of the list.
            string valueName = Enum.GetName(typeof(EUsage), value);
            if (valueName == null)
            {
                s_Log.LogError(string.Format("Could not found {0} in enum {1}", value, typeof(EUsage)));
                return;
            }

            string name = Localizator.GetText(ECategory.UsageType, valueName);

            // if value is not defined for special channel, extend list by default value
            if (value == EUsage.Off && m_Value.HasDefaultValue && m_Value.DefaultValue != EUsage.Off)
            {
                var defaultValueName = Enum.GetName(typeof (EUsage), m_Value.DefaultValue);
                if (defaultValueName != null)
                {
                    var defaultName = Localizator.GetText(ECategory.UsageType, defaultValueName);
                    if (!string.IsNullOrWhiteSpace(defaultName))
                    {
                        name = string.Format("{0} ({1})", name, defaultName);
                    }
                }


            }

            EnumValues.Add(new CommonValue(name, value));
        }

        #region Data members

        /// <summary>
        /// One log source shared by all instances.
        /// </summary>
        static readonly Log s_Log = new Log("UI.SetupView.TransmitterValueUsageViewModel");

        #endregion
    }
}
