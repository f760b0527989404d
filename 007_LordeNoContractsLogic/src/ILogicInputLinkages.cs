using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
  /// <summary>
  /// Input links of the device; an empty list means the feature is absent.
  /// </summary>
  public interface ILogicInputLinkages : IEditState
  {
    /// <summary>
    /// This is used to determine if this device feature is present.
    /// As this is used in the MISC tab, we must expose this on that
    /// level, too. This also hides the 'InputLinkages' tree node
    /// if this is empty.
    /// </summary>
    IEnumerable<ILogicInputLinkage> InputLinkages { get; }
  }
}
