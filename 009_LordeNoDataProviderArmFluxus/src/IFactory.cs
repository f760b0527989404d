using GardeVik.Components.HidLib;

namespace LordeNo.DataProvider.ArmFluxus
{
    /// <summary>
    /// The singleton ArmFluxus instance itself may have been instantiated by Unity or MEF.
    /// Hence it may not invoke constructors for the modules it uses itself. However, as it
    /// has to instantiate these components anyway, it has to delegate this task to an
    /// IFactory implementation that is part of its most inner dependency chain control.
    /// </summary>
    internal interface IFactory {
		/// <summary>
		/// Implementations build the HID class so the ArmFluxus instance never calls that
		/// constructor itself.
		/// </summary>
		IHidClass GetHidClass();
	}
}
