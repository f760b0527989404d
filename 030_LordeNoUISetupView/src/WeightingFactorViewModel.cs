/*
 * Table row view model for one weighting factor. The base class receives the factor with its
 * first-row flag and name, and the Factor value is wrapped in a Gpp view model. UnsubscribeEvents
 * releases that wrapper before calling the base class.
 */
#region Using Directives

using LordeNo.Contracts.Logic;

#endregion

namespace LordeNo.UI.SetupView
{
    public class WeightingFactorViewModel : TableViewModelBase
    {
        public WeightingFactorViewModel(ILogicWeightingFactor weightingFactor, bool isFirst, string name): base(weightingFactor, isFirst, name)
        {
            WeightingFactorFactor = new TransmitterValueGppViewModel(weightingFactor.Factor);
        }

        public TransmitterValueGppViewModel WeightingFactorFactor { get; private set; }

        public override void UnsubscribeEvents()
        {
            WeightingFactorFactor.UnsubscribeEvents();
            base.UnsubscribeEvents();
        }
    }
}
