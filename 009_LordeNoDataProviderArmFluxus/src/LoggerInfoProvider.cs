/*
 * Decodes the 25-byte logger status blob into LoggerInfos by marshalling it into nested packed
 * structs. It then builds the result from the usage percentage and, when the device marks its
 * estimate valid, the remaining time until the logger is full.
 */
using System;
using System.Runtime.InteropServices;
using LordeNo.Common;

namespace LordeNo.DataProvider.ArmFluxus
{
    public static class LoggerInfoProvider
    {
        #region nested types
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct DateTimeWhenFull
        {
            internal UInt16 Year;
            internal Byte Month;
            internal Byte Day;
            internal Byte Hour;
            internal Byte Minute;
            internal Byte Second;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TimeToFull
        {
            readonly internal UInt32 Hours;
            readonly internal Byte Minutes;
            readonly internal Byte Seconds;
        }

        /// <summary>
        /// Valid sits at offset 0, followed by the 6-byte TimeToFull and the 7-byte
        /// DateTimeWhenFull, 14 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct EstimatedLoggerFullTime
        {
            internal Byte Valid;
            internal TimeToFull TimeToFull;
            internal DateTimeWhenFull DateTime;
        }

        /// <summary>
        /// The packed sizes add up: three flag bytes, DataSetsNumber 4, UsagePercent 4 and the
        /// 14-byte estimate give the 25 of CBlobSize. Changing any field size means CBlobSize must
        /// change too.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct FlxCmd_DataLoggerStatus_BI_t
        {
            internal Byte Active;
            internal Byte IsFull;
            internal Byte AsRingBuffer;
            internal UInt32 DataSetsNumber;
            internal float UsagePercent;
            internal EstimatedLoggerFullTime EstimatedLoggerFullTime;
        }
        #endregion

        #region private:
        private const UInt32 CBlobSize = 25;
        #endregion

        #region class methods:
        /// <summary>Decodes a raw logger info result blob.</summary>
        /// <param name="blob">The binary blob as returned in the result of a logger info request.</param>
        /// <exception cref="System.IO.InvalidDataException">If blob is not of correct length.</exception>
        internal static LoggerInfos Decode(Byte[] blob)
        {
            if (blob.Length != CBlobSize)
                throw new System.IO.InvalidDataException();

            var decoded = new FlxCmd_DataLoggerStatus_BI_t();
            Marshalling.ReadStructure(blob, 0, ref decoded);

            // Any nonzero byte counts as valid. Zero selects the constructor without a
            // time-to-full.
            if(decoded.EstimatedLoggerFullTime.Valid != 0)
            {
                var tf = decoded.EstimatedLoggerFullTime.TimeToFull;
                // Hours may exceed 23: Hours 30, Minutes 15, Seconds 0 gives 1 day 06:15:00.
                var timeToFull = new TimeSpan((int)tf.Hours, tf.Minutes, tf.Seconds);

                return new LoggerInfos(timeToFull, decoded.UsagePercent);
            }

            return new LoggerInfos(decoded.UsagePercent);
        }
        #endregion
    }
}
