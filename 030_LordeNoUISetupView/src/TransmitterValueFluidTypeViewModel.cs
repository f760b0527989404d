/*
 * Builds the list of fluid types a user can pick for one transmitter value. Which types appear
 * depends on what the device description reports as fitted (HPI module, gas, concentration) and on
 * the primary measurement task type. The list is built in the constructor and rebuilt by
 * UpdateFluidType. Each build is followed by the base class's SelectCurrentValue, so the selection
 * is matched against the new entries. Combinations exist that leave the list empty.
 */
using System;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class TransmitterValueFluidTypeViewModel : TransmitterValueAndListViewModelBase<EFluidType>
    {
        public TransmitterValueFluidTypeViewModel(ITransmitterValue<EFluidType> value, 
            ILogicDeviceDescription deviceDescription, EPrimaryMeasurementTaskType measurementTaskType) : base(value)
        {
            InitializeFluidTypeEnumValues(deviceDescription, measurementTaskType);
            SelectCurrentValue();
        }

        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueFluidTypeViewModel() : base(null) { }

        /// <summary>
        /// Rebuilds the choices for a new device description or task type, then re-selects the
        /// stored value against the new list.
        /// </summary>
        public void UpdateFluidType(ILogicDeviceDescription deviceDescription, EPrimaryMeasurementTaskType measurementTaskType)
        {
            InitializeFluidTypeEnumValues(deviceDescription, measurementTaskType);
            SelectCurrentValue();
        }

        private void InitializeFluidTypeEnumValues(ILogicDeviceDescription deviceDescription, EPrimaryMeasurementTaskType measurementTaskType)
        {
            // Cleared first so that repeated calls from UpdateFluidType replace the entries
            // instead of appending duplicates.
            EnumValues.Clear();

            // Any HPI mode other than NoHpi counts as a fitted bypass.
            bool isBypassEquipped = EHpiMode.NoHpi != deviceDescription.HpiModule.Value;
            bool isGasEquipped = deviceDescription.IsGasEquipped.Value;
            bool isConcentrationEquipped = deviceDescription.MiscEquipment.IsConcentrationEquipped.Value;
            bool isMeasurementTaskTypeFlowLive = EPrimaryMeasurementTaskType.PrimaryTypeVolumeFlow == measurementTaskType;
            bool isMeasurementTaskTypeFlowAccessory = EPrimaryMeasurementTaskType.PrimaryTypeHpi == measurementTaskType 
                || EPrimaryMeasurementTaskType.PrimaryTypeHpiInterface == measurementTaskType;
            bool isMeasurementTaskTypeProverSetCustom = EPrimaryMeasurementTaskType.PrimaryTypeAnalytics == measurementTaskType;

            // Liquid is offered for every task type except HPI, HPI interface and Analytics. For
            // example, a volume flow task on a device with no options yields only Liquid.
            if (!isMeasurementTaskTypeFlowAccessory && !isMeasurementTaskTypeProverSetCustom)
            {
                EnumValues.Add(new CommonValue(
                    Localizator.GetEnumText(EFluidType.Liquid),
                    EFluidType.Liquid));
            }

            if (!isMeasurementTaskTypeFlowAccessory
                && isGasEquipped && !isMeasurementTaskTypeProverSetCustom)
            {
                EnumValues.Add(new CommonValue(
                    Localizator.GetEnumText(EFluidType.Gas),
                    EFluidType.Gas));
            }

            // Example: a PrimaryTypeHpi task on a device whose HPI module is NoHpi gets no entry
            // here, and no Liquid, Gas or Analytics entry either, so the list ends up empty.
            if (isMeasurementTaskTypeFlowAccessory || isMeasurementTaskTypeFlowLive)
            {
                if (isBypassEquipped)
                {
                    EnumValues.Add(new CommonValue(
                    Localizator.GetEnumText(EFluidType.Hpi),
                    EFluidType.Hpi));
                }
            }

            // Analytics is added for any non-HPI task when concentration is fitted, including the
            // Analytics and volume flow tasks.
            if (!isMeasurementTaskTypeFlowAccessory)
            {
                if (isConcentrationEquipped)
                {
                    EnumValues.Add(new CommonValue(
                    Localizator.GetEnumText(EFluidType.Analytics),
                    EFluidType.Analytics));
                }
            }
            // Raised once after the whole rebuild, so bindings refresh against the finished list.
            OnPropertyChanged(() => EnumValues);
        }
    }
}
