/*
 * Parses fixed-width 16-character text chunks, each carrying a channel, a column code, a validity
 * mark, a hex-encoded float and an optional checksum, and feeds them into a data set. AddSeries
 * must run first: it creates missing channels and series and records, per logger column, the
 * scaling needed to bring received values into the PC default unit. AddPoint then maps each chunk
 * of one time stamp onto its series and applies that scaling. The static checks reuse the same
 * parser to test a chunk's validity or to match chunks against each other or against a series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;

namespace LordeNo.DataSource.Common
{
    public class ModbusChunkParser
    {
        /// <summary>
        /// This data set receives the new channels, series and points.
        /// </summary>
        private IDataSet m_DataSet;
        /// <summary>
        /// Holds the per-column scaling, filled by AddSeries; it is keyed only by column, so every
        /// channel with that column shares the first scaling registered, and a column without an
        /// entry passes through unscaled.
        /// </summary>
        private Dictionary<ELoggerCol, Scaling> m_Scalings;

        private static readonly Source s_Log = new Source("DataSource.Common.ModbusChunkParser");

        /// <summary>
        /// Holds the fields of one parsed chunk; Value is NaN when the state is Invalid.
        /// </summary>
        private struct Chunk
        {
            public string Channel;
            public ELoggerCol LoggerCol;
            public ELogValueState State;
            public double Value;
        }

        /// <summary>
        /// Any parse failure gives false, including an unknown column id, which is rejected without
        /// a log entry.
        /// </summary>
        public static bool IsValidChunk(string chunk)
        {
            Chunk? parsedChunk = ParseChunk(chunk);
            if (parsedChunk == null)
                return false;

            return true;
        }

        /// <summary>
        /// Matches on channel and logger column only; state and value may differ, and a chunk that
        /// cannot be parsed never matches.
        /// </summary>
        public static bool AreSameSeriesChunks(string chunk1Value, string chunk2Value)
        {
            Chunk? oldChunk = ParseChunk(chunk1Value);
            Chunk? newChunk = ParseChunk(chunk2Value);
            if (oldChunk == null || newChunk == null)
                return false;

            if (oldChunk.Value.LoggerCol != newChunk.Value.LoggerCol)
                return false;

            if (oldChunk.Value.Channel != newChunk.Value.Channel)
                return false;

            return true;
        }

        public static bool IsSeriesChunk(IDataSeries series, string chunkValue)
        {
            Chunk? chunk = ParseChunk(chunkValue);
            if (chunk == null)
                return false;

            if (series.LoggerColId != chunk.Value.LoggerCol)
                return false;

            if (series.Channel.ChannelID != chunk.Value.Channel)
                return false;

            return true;
        }

        public ModbusChunkParser(IDataSet dataSet)
        {
            m_DataSet = dataSet;
            m_Scalings = new Dictionary<ELoggerCol, Scaling>();
        }

        /// <summary>
        /// Run this over the chunks before AddPoint: only series created here receive values, and
        /// only columns registered here are scaled.
        /// </summary>
        public IList<IDataSeries> AddSeries(IEnumerable<string> modbusChunks)
        {
            List<IDataSeries> newSeries = new List<IDataSeries>();

            foreach (string chunkString in modbusChunks)
            {
                Chunk? parsedChunk = ParseChunk(chunkString);
                if (parsedChunk == null)
                {
                    s_Log.LogInformation("AddSeries - Could not parse chunk " + chunkString);
                    continue;
                }
                Chunk chunk = parsedChunk.Value;

                // A second chunk for the same channel and column, whether in this call or an
                // earlier one, is skipped because its series already exists.
                bool alreadyExistant = m_DataSet.Series.FirstOrDefault(oneElem => oneElem.Channel.ChannelID == chunk.Channel && oneElem.LoggerColId == chunk.LoggerCol) != null;
                if (alreadyExistant)
                {
                    s_Log.LogWarning(string.Format("AddSeries - Series with channel {0} and ColId {1} already exists, so chunk {2} is ignored.", chunk.Channel, chunk.LoggerCol, chunkString));
                    continue;
                }

                // The signal id is used only in log text.
                string signal = Definitions.ColConversions.GetRIDFromLoggerCol(chunk.LoggerCol);
                string logMessage = string.Format("AddSeries - Add series: {0}: {1}.", chunk.Channel, signal);

                IChannel channel = m_DataSet.Setup.ActiveChannels.FirstOrDefault(oneElem => oneElem.ChannelID == chunk.Channel);
                if (channel == null)
                {
                    s_Log.LogInformation("AddSeries - Add channel " + chunk.Channel + " to setup because it does not exist yet!");
                    // Channels missing from the setup are created as pipe-wall (physical,
                    // ultrasonic) channels so the series has a channel to attach to.
                    channel = m_DataSet.AddChannel(EChannelType.Physical, chunk.Channel);
                }
                IDataSeries series = m_DataSet.AddSeries(channel, chunk.LoggerCol);
                newSeries.Add(series);

                GPP usedGPPId = Definitions.ColConversions.GetGPPIdFromLoggerCol(chunk.LoggerCol);
                IList<IUnit> units = Definitions.Units.GetGPPUnits(usedGPPId);
                // The default unit of the column's GPP is the PC target unit; First throws if no
                // unit is flagged as default, and that exception leaves the loop.
                IUnit usedUnit = units.First(oneElem => oneElem.IsDefaultUnit);

                // SNR and SCNR are divided by 100 without consulting units, e.g. a received 2500
                // becomes 25; continue skips the unit check.
                if (chunk.LoggerCol == ELoggerCol.SNR || chunk.LoggerCol == ELoggerCol.SCNR)
                {
                    logMessage = logMessage + " Special Scaling required for " + signal + ". SNR and SCNR are sent in [dB * 100]";
                    s_Log.LogInformation(logMessage);
                    if (!m_Scalings.ContainsKey(chunk.LoggerCol))
                        m_Scalings.Add(chunk.LoggerCol, new Scaling(100, 0));
                    continue;
                }

                // When the PC default unit is also a Modbus default, values already arrive in it
                // and no scaling is stored.
                if (usedUnit.IsDefaultUnitModbus.Any(oneElem => oneElem))
                {
                    logMessage = logMessage + " No scaling required (" + usedUnit.UnlocalizedName + ").";
                    s_Log.LogInformation(logMessage);
                    continue;
                }

                // Otherwise the unit flagged as a Modbus default supplies the factor and offset,
                // so Scaling maps its values back to the PC default unit.
                IUnit defaultModbusUnit = units.First(oneElem => oneElem.IsDefaultUnitModbus.Any(oneElem2 => oneElem2));
                logMessage = logMessage + " Scaling required from Modbus default " + defaultModbusUnit.UnlocalizedName + " to " + usedUnit.UnlocalizedName + ".";
                if (!m_Scalings.ContainsKey(chunk.LoggerCol))
                    m_Scalings.Add(chunk.LoggerCol, new Scaling(defaultModbusUnit.Factor, defaultModbusUnit.Offset));

                s_Log.LogInformation(logMessage);
            }

            return newSeries;
        }

        /// <summary>
        /// Adds one point to the data set: each chunk sets the value and state of the series of
        /// its channel and column; series without a chunk stay Undefined with value 0.
        /// </summary>
        public IDataPoint AddPoint(DateTime dateTime, IEnumerable<string> chunks)
        {
            // The arrays are sized by the series count and indexed by series Id, so each Id must
            // lie below that count.
            var series = m_DataSet.Series.ToList();
            var states = new ELogValueState[series.Count];
            var values = new double[series.Count];
            foreach (string chunkString in chunks)
            {
                Chunk? parsedChunk = ParseChunk(chunkString);
                if (parsedChunk == null)
                    continue;
                Chunk chunk = parsedChunk.Value;
                IDataSeries chunkSeries = series.FirstOrDefault(oneElem => oneElem.Channel.ChannelID == chunk.Channel && oneElem.LoggerColId == chunk.LoggerCol);
                if (chunkSeries == null)
                    continue;
                // A later chunk for the same series overwrites an earlier one; chunks that do not
                // parse or that match no series are dropped silently.
                states[chunkSeries.Id] = chunk.State;
                values[chunkSeries.Id] = CalculateScaledValue(chunk);
            }
            return m_DataSet.AddPoint(dateTime, false, states, values);
        }

        /// <summary>
        /// Expected layout of 16 characters: channel at 0, index 1 not read, column id at 2–4,
        /// state '=' or '?' at 5, eight hex digits at 6–13, and a two-digit hex checksum or "--" at
        /// 14–15. Returns null on any mismatch.
        /// </summary>
        private static Chunk? ParseChunk(string chunkString)
        {
            // Trailing CR and LF are removed first so that a line read with its ending still has
            // 16 characters.
            chunkString = chunkString.TrimEnd('\r', '\n');

            if (chunkString.Length != 16)
            {
                s_Log.LogWarning("ParseChunk - Invalid chunk " + chunkString + " with length " + chunkString.Length);
                return null;
            }

            Chunk chunk = new Chunk();
            chunk.Channel = chunkString.Substring(0, 1);

            string id = chunkString.Substring(2, 3);
            // An unknown id maps to NoCol and is rejected without a warning.
            ELoggerCol loggerCol = Definitions.ColConversions.GetLoggerColFromModbusChunkId(id);
            if (loggerCol == ELoggerCol.NoCol)
                return null;
            chunk.LoggerCol = loggerCol;

            string state = chunkString.Substring(5, 1);
            switch (state)
            {
                case "=": chunk.State = ELogValueState.Valid; break;
                case "?": chunk.State = ELogValueState.Invalid; break;
                default:
                    s_Log.LogWarning("Parse - Invalid state " + state);
                    return null;
            }

            if (chunk.State == ELogValueState.Valid)
            {
                string floatHexString = chunkString.Substring(6, 8);
                // Checking the digits first keeps Convert.ToByte from throwing on bad input.
                if (!floatHexString.All(Uri.IsHexDigit))
                {
                    s_Log.LogWarning("ParseChunk - Invalid value " + floatHexString);
                    return null;
                }
                // Each pair of hex digits becomes one byte in text order; BitConverter reads the
                // bytes in the platform byte order, so on a little-endian machine "0000803F" gives
                // 1.0.
                byte[] bytes = Enumerable.Range(0, floatHexString.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(floatHexString.Substring(x, 2), 16)).ToArray();
                chunk.Value = BitConverter.ToSingle(bytes, 0);
            }
            else
            {
                // The digits of an invalid value are not decoded, though they still count toward
                // the checksum.
                chunk.Value = double.NaN;
            }

            string checksumString = chunkString.Substring(14, 2);
            // "--" means no checksum, and the chunk is accepted without verification.
            if (checksumString != "--")
            {
                if (!checksumString.All(Uri.IsHexDigit))
                {
                    s_Log.LogWarning("ParseChunk - Invalid checksum " + checksumString);
                    return null;
                }
                byte hexChecksum = Convert.ToByte(checksumString, 16);
                byte sum = 0;
                // The checksum adds the character codes of the first 14 characters as bytes,
                // wrapping modulo 256; e.g. codes summing to 1000 give 232, written "E8".
                for (int index = 0; index < 14; index++)
                {
                    sum += Convert.ToByte(chunkString[index]);
                }

                if (hexChecksum != sum)
                {
                    s_Log.LogWarning("ParseChunk - Invalid checksum " + hexChecksum + ". Sum calculated: " + sum);
                    return null;
                }
            }

            return chunk;
        }

        /// <summary>
        /// Invalid values stay NaN and unregistered columns stay as received; only columns with a
        /// stored Scaling are converted.
        /// </summary>
        private double CalculateScaledValue(Chunk chunk)
        {
            if (Double.IsNaN(chunk.Value))
                return chunk.Value;

            if (!m_Scalings.ContainsKey(chunk.LoggerCol))
                return chunk.Value;

            double scaledValue = m_Scalings[chunk.LoggerCol].FromDefaultModbusToDefaultPC(chunk.Value);
            return scaledValue;
        }
    }
}
