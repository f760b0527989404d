using System;

using LordeNo.Contracts.DataSource;

namespace LordeNo.Definitions
{
    /// <summary>
    /// Contains helper methods for making system input linkages
    /// </summary>
    public static class InputLinkages
    {
        /// <summary>
        /// Abbreviation used to describe fixed value as input source
        /// </summary>
        public static string FixedValue
        {
            get
            {
                return "CV";
            }
        }

        /// <summary>
        /// Abbreviation used to describe field bus value as input source
        /// </summary>
        public static string FieldBus
        {
            get
            {
                return "FB";
            }
        }

        /// <summary>
        /// Returns true only for fieldbus types that can act as an input source. Every other listed
        /// type returns false.
        /// </summary>
        public static bool CanBeLinked(EFieldbusType type)
        {
            switch (type)
            {
                case EFieldbusType.NotAvailable:
                case EFieldbusType.Unknown:
                case EFieldbusType.DigitalOutputs:
                case EFieldbusType.End:
                case EFieldbusType.Resistor:
                case EFieldbusType.SensorPlug:
                case EFieldbusType.SensorPlugNonReadable:
                    return false;
                case EFieldbusType.Profibus:
                case EFieldbusType.DeviceNet:
                case EFieldbusType.AnalogOutput:
                case EFieldbusType.Profinet:
                case EFieldbusType.ProfinetAndProfibus:
                case EFieldbusType.EtherNetIp:
                    return true;
            }

            // Any enum value not listed above throws, including a value added later. A new
            // EFieldbusType member must be added to one of the two groups.
            throw new ArgumentOutOfRangeException("type", type, null);
        }
    }
}
