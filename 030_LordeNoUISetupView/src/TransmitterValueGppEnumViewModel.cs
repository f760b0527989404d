/*
 * Fills the GPP choices for one process input according to its input type, then selects the stored
 * value through the base class. Unknown yields only LogicalExternal. Current yields
 * GPPLists.InputGpps without Temperature and Frequency. Binary yields the same list without
 * Pressure and Frequency. Any other input type leaves the list empty, because the switch has no
 * default branch. The list is built only once, in the constructor.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Definitions;


namespace LordeNo.UI.SetupView
{
    public class TransmitterValueGppEnumViewModel : TransmitterValueAndListViewModelBase<GPP>
    {
        public TransmitterValueGppEnumViewModel(ITransmitterValue<GPP> gppValue, EProcessInputType processInputType) : base(gppValue)
        {
            InitializeGppEnumValues(processInputType);
            SelectCurrentValue();
        }
        
        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueGppEnumViewModel() : base(null) { }

        private void InitializeGppEnumValues(EProcessInputType processInputType)
        {
            // Cleared first, so each build starts from an empty list.
            EnumValues.Clear();
            switch (processInputType)
            {
                case EProcessInputType.Unknown:
                {
                    string text = Localizator.GetGPP(GPP.LogicalExternal);
                    CommonValue commonValue = new CommonValue(text, GPP.LogicalExternal);
                    EnumValues.Add(commonValue);
                }
                    break;
                case EProcessInputType.Current:
                {
                    // Entries keep the order of GPPLists.InputGpps. Each entry's label is the
                    // localized GPP name, and its item value is the GPP itself.
                    foreach (GPP gpp in GPPLists.InputGpps)
                    {
                        if (GPP.Temperature == gpp || GPP.Frequency == gpp)
                        {
                            continue;
                        }
                        string text = Localizator.GetGPP(gpp);
                        CommonValue commonValue = new CommonValue(text, gpp);
                        EnumValues.Add(commonValue);
                    }
                }
                    break;
                case EProcessInputType.Binary:
                {
                    // Unlike the Current case, Temperature stays and Pressure is dropped.
                    foreach (GPP gpp in GPPLists.InputGpps)
                    {
                        if (GPP.Pressure == gpp || GPP.Frequency == gpp)
                        {
                            continue;
                        }
                        string text = Localizator.GetGPP(gpp);
                        CommonValue commonValue = new CommonValue(text, gpp);
                        EnumValues.Add(commonValue);
                    }
                }
                    break;
            }
            // Notifies bindings after the list is complete.
            OnPropertyChanged(() => EnumValues);
        }            
    }
}
