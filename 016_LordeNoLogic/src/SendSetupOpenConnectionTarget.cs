/*
 * Send-setup target that adds a logic connection, set once in the constructor, to the name and
 * type kept by SendSetupTarget.
 */
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class SendSetupOpenConnectionTarget : SendSetupTarget, ISendSetupOpenConnectionTarget
    {
        public SendSetupOpenConnectionTarget(ILogicConnection connection, string name, ESendSetupTargetType type)
            : base(name, type)
        {
            Connection = connection;
        }

        public ILogicConnection Connection { get; private set; }
    }
}
