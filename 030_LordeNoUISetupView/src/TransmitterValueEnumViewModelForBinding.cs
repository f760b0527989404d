using LordeNo.Contracts.Logic;

// ReSharper disable once CheckNamespace
namespace LordeNo.UI.SetupView
{
  public class TransmitterValueEnumViewModelForBinding : TransmitterValueEnumViewModel<object>
  {
    /// <summary>
    /// this ctor of the base class must be public for WPF XAML, because the binding mechanism
    /// creates an instance of this class type by himself (without parameters)
    /// </summary>
    [System.Obsolete("For WPF XAML Binding only")]
    public TransmitterValueEnumViewModelForBinding()
      : base((ITransmitterValue<object>)null) { }
  }
}
