using System.IO.Ports;
using System.Collections.ObjectModel;

using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    public static class Modbus
    {
        #region PUBLIC

        /// <summary>
        /// Gets a list of all possible baud rates.
        /// </summary>
        public static System.Collections.Generic.IList<int> BaudRateList
        {
            get
            {
                return m_BaudRateCollection;
            }
        }
        /// <summary>
        /// Gets a list of all possible stopbits.
        /// </summary>
        public static System.Collections.Generic.IList<StopBits> StopBitsList
        {
            get
            {
                return m_StopBitsCollection;
            }
        }
        /// <summary>
        /// Gets a list of all possible parities.
        /// </summary>
        public static System.Collections.Generic.IList<Parity> ParityList
        {
            get
            {
                return m_ParityCollection;
            }
        }


        /// <summary>
        /// Return start address for a channel
        /// </summary>
        /// <param name="channel">channel name</param>
        /// <returns>start address</returns>
        public static int GetChannelStartAddress(string channel)
        {
            // The comparison is case-sensitive and ordinal, so "a" falls through to the default
            // case.
            switch (channel)
            {
                case "A":
                    {
                        return 1000;
                    }
                case "B":
                    {
                        return 2000;
                    }
                case "C":
                    {
                        return 3000;
                    }
                case "D":
                    {
                        return 4000;
                    }
                case "Z":
                    {
                        return 9000;
                    }
                case "Y":
                    {
                        return 10000;
                    }
                default:
                    {
                        // A null channel also lands here, because the string concatenation turns
                        // null into an empty string.
                        s_Log.LogWarning("GetChannelStartAddress - Unknown Channel " + channel);
                        // Callers must check for -1. Adding it to an offset would produce a wrong
                        // address rather than an error.
                        return -1;
                    }

            }
        }

        /// <summary>
        /// Builds a MODBUS protocol specical offset onto the given logger cols base. The
        /// base-number is the LoggerColEnum number + 1 for each col. To address a single
        /// channel, one has to add the CHANNEL_BEGIN according to the channel: A = 1000,
        /// B = 2000, C = 3000, D = 4000, Z = 9000, Y = 10000 to LCOL.
        /// </summary> 
        public static int GetQuantityOffsetFromLoggerCol(ELoggerCol col)
        {
            // The address is the channel start plus this offset. For example, SoundspeedDiff on
            // channel B is 2000 + 0x50 = 2080. The offsets are not in enum order, and columns
            // missing from this switch give -1.
            switch (col)
            {
                case ELoggerCol.SoundspeedDiff:
                    return 0x50;
                case ELoggerCol.FlowVelocity:
                    return 0x60;
                case ELoggerCol.VolumeFlow:
                    return 0x70;
                case ELoggerCol.NormVolumeFlow:
                    return 0xa0;
                case ELoggerCol.MassFlow:
                    return 0xd0;
                case ELoggerCol.ThermalFlow:
                    return 0x100;
                case ELoggerCol.Analytics:
                    return 0x130;
                case ELoggerCol.VolumePos:
                    return 0x80;
                case ELoggerCol.VolumeNeg:
                    return 0x90;
                case ELoggerCol.NormVolumePos:
                    return 0xb0;
                case ELoggerCol.NormVolumeNeg:
                    return 0xc0;
                case ELoggerCol.MassPos:
                    return 0xe0;
                case ELoggerCol.MassNeg:
                    return 0xf0;
                case ELoggerCol.HeatPos:
                    return 0x110;
                case ELoggerCol.HeatNeg:
                    return 0x120;
                case ELoggerCol.TemperatureFluid:
                    return 0x0;
                case ELoggerCol.TemperatureAux:
                    return 0x10;
                case ELoggerCol.PressureFluid:
                    return 0x20;
                case ELoggerCol.PressureAux:
                    return 0x30;
                case ELoggerCol.Density:
                    return 0x190;
                case ELoggerCol.CommonInput1:
                    return 0x180;
                case ELoggerCol.Quality:
                    return 0x40;
                case ELoggerCol.SCNR:
                    return 0x2bc;
                case ELoggerCol.VariAmp:
                    return 0x2cc;
                case ELoggerCol.VariTime:
                    return 0x2dc;
                case ELoggerCol.DetectionRate:
                    return 0x2ec;
                case ELoggerCol.DiagErrorBits:
                    return 0x2fc;
                case ELoggerCol.KeilTempV:
                    return 0x30c;
                case ELoggerCol.isR3:
                    return 0x275;
                case ELoggerCol.TimeMeasured:
                    return 0x278;
                case ELoggerCol.TimeFluid:
                    return 0x27b;
                case ELoggerCol.Milliseconds:
                    return 0x281;
                case ELoggerCol.isNoiseTrek:
                    return 0x284;
                case ELoggerCol.WallThickness:
                    return 0x28a;
                case ELoggerCol.isVPfadOverflow:
                    return 0x29f;
                case ELoggerCol.TimeDifference:
                    return 0x2a2;
                case ELoggerCol.isR4:
                    return 0x2a5;
                default:
                    // Callers must treat -1 as unmapped before adding it to a channel start
                    // address.
                    return -1; // unknown column
            }
        }

        /// <summary>
        /// These offsets index into the registers of one quantity. The unscaled value starts at 1
        /// and the unit at 3, which leaves register 2 between them.
        /// </summary>
        public static int RegisterContentOffsetStatus { get { return 0; } }
        public static int RegisterContentOffsetMeasValueUnscaled { get { return 1; } }
        public static int RegisterContentOffsetUnit { get { return 3; } }
        public static int RegisterContentOffsetMeasValueScaled { get { return 4; } }

        #endregion

        #region PRIVATE

        /// <summary>
        /// Only GetChannelStartAddress writes to this log, for unknown channel names.
        /// </summary>
        private static readonly Source s_Log = new Source("Definitions.Modbus");

        #region LISTS

        // list of pre-defined and supported baud rates (defined in respect to Siemens technical manual) 
        private static readonly System.Collections.Generic.IList<int> m_BaudRateCollection =
            new ReadOnlyCollection<int>(new[]
        {
            1200, // aka fast
            2400,
            4800,
            9600, // aka standard
            19200, // aka slow
            38400, // will be forced back to even/one - Siemens technical manual
            57600, // will be forced back to even/one - Siemens technical manual
            76800, // will be forced back to even/one - Siemens technical manual
            115200, // will be forced back to even/one - Siemens technical manual
        });

        // list of stopbits valid to modbus standard (defined in respect to Siemens technical manual)
        private static readonly System.Collections.Generic.IList<StopBits> m_StopBitsCollection =
            new ReadOnlyCollection<StopBits>(new[]
        {
            StopBits.One,
            StopBits.OnePointFive,
            StopBits.Two,
        });

        // list of parities valid to modbus standard (defined in respect to Siemens technical manual)
        private static readonly System.Collections.Generic.IList<Parity> m_ParityCollection =
            new ReadOnlyCollection<Parity>(new[]
        {
            Parity.None,
            Parity.Odd,
            Parity.Even,
        });

        #endregion

        #endregion
    }
}
