using System;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    #region RemoteActionData

    /// <summary>
    /// Provides static remote action data, in addition to a TransmitterValueViewModel object.
    /// </summary>
    public class RemoteActionData : EditStateBaseViewModel
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="remoteAction"> The remote action. </param>
        /// <param name="processInputs"> The process inputs. </param>
        /// <param name="alarms"> The alarms. </param>
        public RemoteActionData(ILogicRemoteAction remoteAction, ILogicProcessInputs processInputs, ILogicAlarms alarms)
            : base(remoteAction)
        {
            // This reference is kept because Unsubscribe has to detach from the same ActivatedBy
            // value that Subscribe attached to.
            m_RemoteAction = remoteAction;

            IsEnabled = new TransmitterValueBoolViewModel(remoteAction.IsEnabled);
            Linkage = new TransmitterValueRemoteActionEnumViewModel(remoteAction.ActivatedBy, processInputs, alarms);
            
            // subscribe to events
            Subscribe();
        }

        #endregion

        #region Public interface

        /// <summary>
        /// Gets the InputLinkageState.
        /// </summary>
        public TransmitterValueBoolViewModel IsEnabled { get; private set; }

        /// <summary>
        /// Gets the activated by signal.
        /// </summary>
        public TransmitterValueRemoteActionEnumViewModel Linkage { get; private set; }

        /// <summary>
        /// Unsubscribe all events.
        /// </summary>
        public void UnsubscribeEvents()
        {
            // This class's handler is detached before the child view models release theirs; the
            // object should not be used afterwards.
            Unsubscribe();
            IsEnabled.UnsubscribeEvents();
            Linkage.UnsubscribeEvents();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Subscribe to events. Avoid double subscribing by unsubscribing events first.
        /// </summary>
        void Subscribe()
        {
            // Avoid double subscribing.
            Unsubscribe();

            // Changing the activating signal rebuilds the list of choices so the current selection
            // stays consistent.
            m_RemoteAction.ActivatedBy.ValueChanged += OnActivatedByChanged;
        }

        /// <summary>
        /// Unsubscribe from events.
        /// </summary>
        void Unsubscribe()
        {
            m_RemoteAction.ActivatedBy.ValueChanged -= OnActivatedByChanged;
        }

        #endregion

        #region Software notification

        /// <summary>
        /// Method triggered on notification by a software signal.
        /// Updates subscribers.
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The event args. </param>
        private void OnActivatedByChanged(object sender, EventArgs e)
        {
            Linkage.UpdateRemoteActionsList();
        }

        #endregion

        // member variables
        private readonly ILogicRemoteAction m_RemoteAction;
    }

    #endregion
}
