/*
 * Send-setup target that adds an IArm_TCP configuration, set once in the constructor, to the name
 * and type kept by SendSetupTarget.
 */
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class SendSetupLeastRecentUsedTarget : SendSetupTarget, ISendSetupLeastRecentUsedTarget
    {
        public SendSetupLeastRecentUsedTarget(IArm_TCP config, string name, ESendSetupTargetType type)
            : base(name, type)
        {
            Config = config;
        }

        public IArm_TCP Config { get; private set; }
    }
}
