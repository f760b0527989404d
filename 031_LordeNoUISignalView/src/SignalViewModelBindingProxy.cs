using LordeNo.UI.Common;

namespace LordeNo.UI.SignalView
{
    /// <summary>
    /// Represents a binding proxy for <see cref="SignalViewModel"/>.
    /// </summary>
    public class SignalViewModelBindingProxy : GenericBindingProxy<SignalViewModel>
    {
    }
}
