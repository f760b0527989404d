/*
 * Fixes the generic binding proxy to the single-measurement tab view model as a named, non-generic
 * class.
 */
using LordeNo.UI.Common;

namespace LordeNo.UI.MeasurementView
{
    #region SingleMeasurementTabViewModel

    public class SingleMeasurementTabViewModelBindingProxy : GenericBindingProxy<SingleMeasurementTabViewModel> { }

    #endregion

}
