/*
 * Builds one RemoteActionProxy for each remote action of a channel, registers each one as a child
 * item and also keeps them in a set for lookup by action type. The constructor creates the set
 * before Initialize runs, because Initialize adds to it. An empty sequence of actions leaves the
 * set and the container empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Contracts;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
    public class RemoteActionsCollectionProxy : TransmitterItemContainerBase
    {
        readonly HashSet<RemoteActionProxy> m_RemoteActions;

        public RemoteActionsCollectionProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo , string channelId , IEnumerable<IRemoteAction> remoteActions)
            :base(container, nameLocalizationInfo, true)
        {
            m_RemoteActions = new HashSet<RemoteActionProxy>();

            Initialize(remoteActions , channelId);
        }

        public IEnumerable<RemoteActionProxy> RemoteActions
        {
            get { return this.m_RemoteActions; }
        }

        /// <summary>
        /// Returns the first proxy whose Type matches, or null when none does. If two actions share
        /// a type, which one is returned is not fixed, because HashSet enumeration order is not
        /// guaranteed.
        /// </summary>
        internal RemoteActionProxy GetRemoteActionProxy(ERemoteActionType type)
        {
            return this.m_RemoteActions.FirstOrDefault(ra => ra.Type == type);
        }

        private void Initialize(IEnumerable<IRemoteAction> remoteActions , string channelId)
        {
            foreach (IRemoteAction remoteAction in remoteActions)
            {
                // The name key combines the channel container, the channel id and the enum name of
                // the action's type.
                LocalizationInfo eventActionLocalizationInfo = new LocalizationInfo(() => Setup.ChannelContainer, channelId , remoteAction.Type.ToString());

                // This collection is passed as the container, so each action proxy sits one level
                // below it.
                var eventAction = new RemoteActionProxy(this , eventActionLocalizationInfo , remoteAction, remoteAction.Type);
                this.m_RemoteActions.Add(eventAction);
                AddItem(eventAction);
            }
        }
    }
}
