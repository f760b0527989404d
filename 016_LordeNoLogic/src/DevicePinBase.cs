using LordeNo.Localization;
using LordeNo.Logic.Contracts;
using GardeVik.Tools.TraceLog;
using System.Windows;

namespace LordeNo.Logic
{
    /// <summary>
    /// Name and Terminals can only be set from inside this class.
    /// </summary>
    public abstract class DevicePinBase : TransmitterItemContainerBase
    {
        public string Name { get; private set; }

        public string Terminals { get; private set; }
    }
}
