using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Base of every configuration class. Holds the change callback that the whole configuration
    /// tree shares and reports changes through it; with a null callback nothing is reported.
    /// </summary>
    public abstract class ConfigurationBase
    {
        protected ConfigurationBase(Action<ChangedArgs> changedCallback)
        {
            ChangedCallback = changedCallback;
        }

        /// <summary>
        /// Handed on to the child configurations, so a change anywhere reaches the same listener.
        /// </summary>
        protected Action<ChangedArgs> ChangedCallback { get; private set; }

        /// <summary>
        /// Reports a change of this object as a whole (after a load or a copy).
        /// </summary>
        protected void Changed()
        {
            Changed(null, null, null);
        }

        /// <summary>
        /// Reports a change of one element of this object.
        /// </summary>
        protected void Changed(string element, object oldValue, object newValue)
        {
            if (ChangedCallback == null)
            {
                return;
            }

            ChangedCallback(new ChangedArgs(this, element, oldValue, newValue));
        }
    }
}
