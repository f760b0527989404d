/*
 * Presents a uint transmitter value as a choice among the units returned for a GPP. Each unit is
 * listed under its localized name with its Id as item value. The constructor fills the list before
 * SelectCurrentValue looks for the entry matching the current value.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class TransmitterValueUnitEnumViewModel
        : TransmitterValueAndListViewModelBase<uint>
    {
        public TransmitterValueUnitEnumViewModel(ITransmitterValue<uint> value, GPP gpp)
            : base(value)
        {
            InitializeEnumValues(gpp);
            SelectCurrentValue();
        }

        [System.Obsolete("For WPF XAML Binding only")]
        public TransmitterValueUnitEnumViewModel()
            : base(null)
        { }

        private void InitializeEnumValues(GPP gpp)
        {
            // create transmitter value instance of enum values
            EnumValues.Clear();

            IList<IUnit> units = Units.GetGPPUnits(gpp);
            foreach (IUnit unit in units)
            {
                string name = Localizator.GetGPPUnit(unit);
                // The Id is cast to uint so the item value has the same type as the wrapped
                // transmitter value.
                EnumValues.Add(new CommonValue(name, (uint)unit.Id));
            }

            OnPropertyChanged(() => EnumValues);
        }
    }
}
