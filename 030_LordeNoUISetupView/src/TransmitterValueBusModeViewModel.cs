/*
 * Fills a localized list of bus modes from the values the transmitter reports as supported. The
 * currently set mode is always added, even when it is not in the supported set. For example,
 * supported {A, B} with current C gives A, B, C. Reinitialize rebuilds the list from a given
 * transmitter value the same way the constructor does.
 */
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.DataSource;
using LordeNo.Localization;
using GardeVik.Tools.TraceLog;

namespace LordeNo.UI.SetupView
{
    public class TransmitterValueBusModeViewModel : TransmitterValueAndListViewModelBase<EBusMode>
    {
        private static readonly Source s_Log = new Source("UI.SetupView.TransmitterValueBusModeViewModel");

        public TransmitterValueBusModeViewModel(ITransmitterValue<EBusMode> busMode) : base(busMode)
        {
            Initialize(busMode);
        }

        public void Reinitialize(ITransmitterValue<EBusMode> busMode)
        {
            Initialize(busMode);
        }

        private void Initialize(ITransmitterValue<EBusMode> busMode)
        {
            // The list is cleared first so a rebuild does not keep entries from an earlier call.
            EnumValues.Clear();
            foreach (var oneValue in busMode.SupportedValues)
            {
                AddEnumValue(oneValue, typeof(EBusMode));
            }

            // Add current value in case it is not available due to other parameter settings
            if (null == EnumValues.FirstOrDefault(ev => ev.ItemValue == busMode.Value))
            {
                AddEnumValue(busMode.Value, typeof(EBusMode));
            }

            OnPropertyChanged(() => EnumValues);
            SelectCurrentValue();
        }

        /// <summary>
        /// Takes a dynamic value so GetName and CommonValue accept the enum value as passed. A
        /// value with no member name in the enum is logged and left out, not added.
        /// </summary>
        private void AddEnumValue(dynamic value, System.Type type)
        {
            var enumValue = System.Enum.GetName(type, value);
            if (null == enumValue)
            {
                s_Log.LogError(string.Format("Could not found {0} in enum {1}", value, type));
                return;
            }

            // Labels come from the Alarm category, keyed by the enum member name.
            var localValue = Localizator.GetText(ECategory.Alarm, enumValue);
            EnumValues.Add(new CommonValue(localValue, value));
        }
    }
}
