/*
 * Common base for setup-table input rows. It passes the input's edit state and name to the table
 * base and wraps the active flag and connected linkages in transmitter value view models.
 */
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
  public abstract class InputViewModelBase : TableViewModelBase
  {
    /// <summary>
    /// The edit state is a separate argument, so a derived class can pass the same object for both
    /// parameters.
    /// </summary>
    protected InputViewModelBase(IEditState editState, ILogicProcessInput input, bool isFirst)
      : base(editState, isFirst, input.Name)
    {
      IsActive = new TransmitterValueBoolViewModel(input.IsActive);
      ConnectedLinkages = new TransmitterValueStringViewModel(input.ConnectedLinkages);
    }

    public TransmitterValueStringViewModel ConnectedLinkages { get; private set; }

    public TransmitterValueBoolViewModel IsActive { get; private set; }

    /// <summary>
    /// Both IsActive and ConnectedLinkages are unsubscribed here.
    /// </summary>
    public override void UnsubscribeEvents()
    {
      IsActive.UnsubscribeEvents();
      ConnectedLinkages.UnsubscribeEvents();
      base.UnsubscribeEvents();
    }
  }
}
