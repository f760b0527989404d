/*
 * Wraps a coat model in three field view models, built once in the constructor: the enabled flag,
 * the thickness and the material. UnsubscribeEvents releases each of the three in turn.
 */
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class CoatData : EditStateBaseViewModel
    {
        public CoatData(ILogicCoat coat)
            : base(coat)
        {
            IsEnabled = new TransmitterValueBoolViewModel(coat.IsEnabled);
            Thickness = new TransmitterValueGppViewModel(coat.Thickness);
            // Unlike the other two, the material view model is also given the whole coat and not
            // just its transmitter.
            Material = new TransmitterValueMaterialEnumViewModel(coat.Material, coat);
        }

        public TransmitterValueBoolViewModel IsEnabled { get; private set; }
        public TransmitterValueGppViewModel Thickness { get; private set; }
        public TransmitterValueMaterialEnumViewModel Material { get; private set; }

        public void UnsubscribeEvents()
        {
            IsEnabled.UnsubscribeEvents();
            Thickness.UnsubscribeEvents();
            Material.UnsubscribeEvents();
        }
    }
}
