/*
 * Base send-setup target holding a name and target type, both fixed at construction and read-only
 * from outside.
 */
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class SendSetupTarget : ISendSetupTarget
    {
        public SendSetupTarget(string name, ESendSetupTargetType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }

        public ESendSetupTargetType Type { get; private set; }
    }
}
