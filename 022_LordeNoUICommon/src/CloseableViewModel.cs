/*
 * Base for view models that ask their view to close: subclasses call OnClosingRequest, which
 * raises ClosingRequest with empty arguments when a handler is attached.
 */
using System;

namespace LordeNo.UI.Common
{
    public abstract class CloseableViewModel : ViewModelBase
    {

        protected CloseableViewModel() : base("") { }

        public event EventHandler ClosingRequest;

        protected void OnClosingRequest()
        {
            if (ClosingRequest != null)
            {
                ClosingRequest(this, EventArgs.Empty);
            }
        }
    }
}
