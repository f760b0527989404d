/*
 * Presents one remote action as a container of two editable items: whether the action is enabled,
 * and which linkage activates it. The constructor builds both values from the supplied
 * IRemoteAction and registers them as child items.
 */
using System;
using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Contracts;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
    public class RemoteActionProxy : TransmitterItemContainerBase
    {
        public RemoteActionProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IRemoteAction remoteAction, ERemoteActionType remoteActionType)
            :base(container, nameLocalizationInfo, true)
        {
            // The type comes from the argument and is not read from remoteAction, so the caller
            // decides the type used for lookups.
            this.Type = remoteActionType;
            this.IsEnabled = new TransmitterValue<Boolean>(this,Localization.IsEnabled,remoteAction.IsEnabled);
            this.ActivatedBy = new TransmitterValueString(this,Localization.RemoteActionLinkage,remoteAction.ActivatedBy);

            AddItem(this.IsEnabled);
            AddItem(this.ActivatedBy);
        }

        public ERemoteActionType Type { get; private set; }

        public TransmitterValue<bool> IsEnabled { get; private set; }

        public TransmitterValueString ActivatedBy { get; private set; }
    }
}
