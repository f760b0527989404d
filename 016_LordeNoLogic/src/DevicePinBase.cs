/*
 * Abstract base for device pins, adding a name and a terminals string that are fixed at
 * construction.
 */
using LordeNo.Localization;
using LordeNo.Logic.Contracts;
using GardeVik.Tools.TraceLog;
using System.Windows;

namespace LordeNo.Logic
{
    public abstract class DevicePinBase : TransmitterItemContainerBase
    {
        protected DevicePinBase(ITransmitterItemContainer container, string name, string terminals)
            : base(container)
        {
            Name = name;
            Terminals = terminals;
        }

        public string Name { get; private set; }

        public string Terminals { get; private set; }
    }
}
