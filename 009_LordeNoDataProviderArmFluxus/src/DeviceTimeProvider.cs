/*
 * Converts between DateTime and the device's 8-byte date-time blob by filling a packed struct and
 * marshalling it in either direction with the Marshalling helper.
 */
using System;
using System.Runtime.InteropServices;
using LordeNo.Common;

namespace LordeNo.DataProvider.ArmFluxus
{
    public static class DeviceTimeProvider
    {
        #region nested types
        /// <summary>
        /// Pack = 1 leaves no padding: InfoBits at offset 0, Year at 1–2, then Month, Day, Hour,
        /// Minute and Second at 3–7. That gives the 8 bytes CBlobSize requires.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct FlxCmd_DateTime_BI_t
        {
            internal Byte   InfoBits;
            internal UInt16 Year;
            internal Byte   Month;
            internal Byte   Day;
            internal Byte   Hour;
            internal Byte   Minute;
            internal Byte   Second;
        }
        #endregion

        #region private/helper:
        private const UInt32 CBlobSize = 8;
        #endregion

        #region class methods:
        internal static Byte[] Encode(DateTime dateTime)
        {
            // Milliseconds and DateTimeKind are dropped. The fields are taken as they stand, with
            // no time-zone conversion.
            var encodee = new FlxCmd_DateTime_BI_t()
                          {
                              Year   = (UInt16)dateTime.Year,
                              Month  = (Byte)dateTime.Month,
                              Day    = (Byte)dateTime.Day,
                              Hour   = (Byte)dateTime.Hour,
                              Minute = (Byte)dateTime.Minute,
                              Second = (Byte)dateTime.Second,

                              InfoBits = 0, // reserved
                          };

            var retVal = new Byte[CBlobSize];
            Marshalling.WriteStructure(encodee, retVal, 0);
            return retVal;
        }

        internal static DateTime Decode(Byte[] blob)
        {
            // A blob of any other length throws InvalidDataException. A null blob fails on Length
            // before that.
            if (blob.Length != CBlobSize)
                throw new System.IO.InvalidDataException();

            var decoded = new FlxCmd_DateTime_BI_t();
            Marshalling.ReadStructure(blob, 0, ref decoded);
            // The DateTime constructor throws ArgumentOutOfRangeException for values it rejects,
            // such as Month 0 or Day 31 in April. The result's Kind is Unspecified.
            return new DateTime((int)decoded.Year, (int)decoded.Month, (int)decoded.Day, (int)decoded.Hour, (int)decoded.Minute, (int)decoded.Second);
        }
        #endregion
    }
}
