/*
 * Event data for a change: the container object, the element name, and its old and new values. The
 * constructor sets all four, and the private setters keep them fixed after that.
 */
using System;

namespace LordeNo.Configuration.Contracts
{
    public class ChangedArgs : EventArgs
    {
        public object Container { get; private set; }

        public string Element { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }

        public ChangedArgs(object container, string element, object oldValue, object newValue)
        {
            Container = container;
            Element = element;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
