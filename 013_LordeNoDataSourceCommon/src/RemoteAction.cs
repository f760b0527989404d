/*
 * Wraps one remote action of a channel, tagged with the ERemoteActionType the caller gives. It
 * exposes an enable switch and an activated-by string, whose lambdas read and write the wrapped
 * generated object directly.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class RemoteAction : ModelBase, IRemoteAction
    {
        private readonly LordeNo.DataSource.Common.Generated.RemoteAction m_RemoteAction;
        public RemoteAction(ERemoteActionType type, LordeNo.DataSource.Common.Generated.RemoteAction remoteAction, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            Type = type;
            // A null action is replaced by a fresh object that only this wrapper holds, so edits
            // to it reach no caller's data. ActivatedBy is then changed from null to an empty
            // string, so the string property starts non-null.
            m_RemoteAction = remoteAction ?? new LordeNo.DataSource.Common.Generated.RemoteAction();
            if(m_RemoteAction.ActivatedBy == null)
                m_RemoteAction.ActivatedBy = string.Empty;

            IsEnabled   =
            new FluxusProperty<bool>(
            nameof (IsEnabled),
            value => SetValue (ref m_RemoteAction.isEnabled, value),
            () => m_RemoteAction.isEnabled);

            ActivatedBy =
            new FluxusPropertyWithString(
            nameof (ActivatedBy),
            value => SetValue (ref m_RemoteAction.ActivatedBy, value),
            () => m_RemoteAction.ActivatedBy,
            2);
        }

        public ERemoteActionType Type
        {
            private set;
            get;
        }

        public IFluxusProperty<bool> IsEnabled
        {
            private set;
            get;
        }

        public IFluxusPropertyWithString ActivatedBy
        {
            private set;
            get;
        }
    }
}
