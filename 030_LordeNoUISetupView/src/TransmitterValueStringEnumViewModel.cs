/*
 * Presents a string transmitter value as a selection from a list of strings, each string serving
 * as both display name and item value. The constructor and UpdateStringList rebuild EnumValues
 * first and only then reselect the entry matching the current value. For the triggered source
 * channel of a logger setup, an empty current value selects the last list entry instead.
 */
using System.Linq;
using System.Collections.Generic;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class TransmitterValueStringEnumViewModel : TransmitterValueAndListViewModelBase<string>
    {
        /// <summary>
        /// Checks if viewmodel is used for loggersetup for source channel channel
        /// </summary>
        readonly private bool m_IsLoggerSetupTriggeredSourceChannel;

        public TransmitterValueStringEnumViewModel(ITransmitterValue<string> stringValue, IEnumerable<string> stringList, bool isLoggerSetupTriggeredSourceChannel)
            : base(stringValue)
        {
            m_IsLoggerSetupTriggeredSourceChannel = isLoggerSetupTriggeredSourceChannel;

            Initialize(stringList);
        }

        [System.Obsolete("For WPF XAML Binding only")]
        public TransmitterValueStringEnumViewModel()
            : base(null)
        { }

        /// <summary>
        /// Lets the owner swap the offered strings later; the current selection is recomputed
        /// against the new list.
        /// </summary>
        internal void UpdateStringList(IEnumerable<string> stringList)
        {
            Initialize(stringList);
        }

        void Initialize(IEnumerable<string> stringList)
        {
            InitializeEnumValues(stringList);
            SelectCurrentValue();

            // SelectCurrentValue has already raised this, so bindings see SelectedValue notified
            // twice per rebuild.
            OnPropertyChanged(() => SelectedValue);
        }

        void InitializeEnumValues(IEnumerable<string> stringList)
        {
            EnumValues.Clear();
            foreach (var str in stringList)
            {
                EnumValues.Add(new CommonValue(str, str));
            }
            OnPropertyChanged(() => EnumValues);
        }

        protected override void SelectCurrentValue()
        {
            if (EnumValues == null)
            {
                return;
            }

            // With list "A","B","C", a null or empty value on the triggered source channel selects
            // "C"; on an empty list LastOrDefault gives null.
            if (m_IsLoggerSetupTriggeredSourceChannel == true && string.IsNullOrEmpty(m_Value.Value))
            {
                m_SelectedValue = EnumValues.LastOrDefault();
            }
            else
            {
                // If no entry matches the current value, the stored selection becomes null.
                m_SelectedValue = EnumValues.FirstOrDefault(ev => ev.ItemValue == m_Value.Value);
            }

            OnPropertyChanged(() => SelectedValue);
        }
    }
}
