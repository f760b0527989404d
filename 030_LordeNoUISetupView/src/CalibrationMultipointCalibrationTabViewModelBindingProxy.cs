/*
 * Fixes the generic binding proxy to the multipoint calibration tab view model and adds no members
 * of its own.
 */
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
  public class CalibrationMultipointCalibrationTabViewModelBindingProxy : GenericBindingProxy<CalibrationMultipointCalibrationTabViewModel>
  {
  }
}
