namespace LordeNo.Contracts.Logic
{
  /// <summary>
  /// One input or output link of the device.
  /// </summary>
  public interface ILogicInputLinkage : IEditState
  {
    /// <summary>
    /// Gets the input/output type.
    /// </summary>
    EInputLinkageType Type { get; }

    /// <summary>
    /// Determines if the input/output link ist active.
    /// </summary>
    ITransmitterValue<bool> IsEnabled { get; }

    /// <summary>
    /// The measured quantity of an input.
    /// This is only valid for e.g. current or temperature inputs, in other
    /// cases this is empty and unused.
    /// </summary>
    ITransmitterValueString MeasuredByInput { get; }
  }
}
