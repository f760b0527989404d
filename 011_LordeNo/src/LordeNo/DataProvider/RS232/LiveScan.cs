/*
 * Runs a session with a serial device over an already created ITransport. Start opens the
 * transport, sends the MBSON command three times a second apart, then reads lines until the first
 * series repeats, and registers those series in the data set. Scan then turns each block of lines,
 * from the first series to the last, into one data point until Stop runs. m_Transport is shared
 * state guarded by m_TransportLock. Stop sets it to null, and every loop and step checks for null
 * so that Start and Scan return when another caller stops the session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.RS232
{
    internal class LiveScan
    {
        private const int SendCommandDelay_ms = 100;

        private static readonly Source s_Log = new Source("LordeNo.DataSource.RS232.LiveScan");

        private readonly object m_TransportLock = new object();


        // ----------------------------------------------
        // public methodes
        // ----------------------------------------------

        /// <summary>
        ///     Initialize the live scan
        /// </summary>
        /// <param name="transport">[IN] Already opened transport</param>
        public LiveScan(ITransport transport)
        {
            m_Transport = transport;
            Statistics = new RS232Statistics();
        }

        /// <summary>
        ///     Gets the read statistics
        /// </summary>
        public RS232Statistics Statistics { get; private set; }

        /// <summary>
        ///     Starts the communication with the device
        /// </summary>
        /// <param name="dataSet">[IN/OUT]</param>
        /// <returns>Returns null if the communication was stopped meanwhile, false if function fails otherwise true</returns>
        public bool? Start(IDataSet dataSet)
        {
            try
            {
                // Open COM port
                lock (m_TransportLock)
                {
                    // A null transport here means Stop already ran, so Start reports null rather
                    // than failure.
                    if (m_Transport == null)
                        return null;

                    m_Transport.Open();
                }

                Thread.Sleep(2000);

                //We should receive series data on startup
                // Sending short command three time to enter Series list

                if (m_Transport == null)
                    return null;

                SendCommand("MBSON"); // first command does not work at all for unknown reason

                // These checks run outside the lock and sit between the sends and sleeps. A Stop
                // during any pause makes Start return null instead of continuing to talk to a
                // closed port.
                if (m_Transport == null)
                    return null;

                Thread.Sleep(1000);

                if (m_Transport == null)
                    return null;

                SendCommand("MBSON"); // if MBSON does not work try two more times

                if (m_Transport == null)
                    return null;

                Thread.Sleep(1000);

                if (m_Transport == null)
                    return null;

                SendCommand("MBSON"); // if MBSON does not work try two more times

                if (m_Transport == null)
                    return null;

                // Fill logger columns with series data
                FillLoggerCols(dataSet);

                if (m_Transport == null)
                    return null;

                // True only when the series were filled and the session was still open afterwards.
                return true;
            }
            catch (Exception ex)
            {
                s_Log.LogWarning("Open - Failed with exception: " + ex);
                // Stop sends MBSOFF and closes the port, so after a failure the transport is null
                // and later calls see a stopped session.
                Stop();

                return false;
            }
        }

        /// <summary>
        /// Null means stopped. Only the constructor and Stop assign it.
        /// </summary>
        ITransport m_Transport;

        /// <summary>
        ///     Starts the data scan
        /// </summary>
        /// <param name="dataSet">[IN/OUT]</param>
        public bool Scan(IDataSet dataSet)
        {
            try
            {
                s_Log.LogInformation("Scan.");

                // ReadAndAddDataPoint finds point boundaries using the first and last series, so
                // scanning cannot work without series.
                if (!dataSet.Series.Any())
                {
                    s_Log.LogWarning("Scan - DataSet contains no series. Abort scanning!");
                    Stop();

                    return false;
                }

                // The loop ends only when Stop nulls the transport, which returns true. A read or
                // parse exception instead stops the session and returns false.
                while (m_Transport != null)
                    ReadAndAddDataPoint(dataSet);

                return true;
            }
            catch (Exception ex)
            {
                s_Log.LogWarning("Scan - Failed with exception: " + ex);
                Stop();

                return false;
            }
        }


        /// <summary>
        ///     Stops the communication with the device
        /// </summary>
        public void Stop()
        {
            try
            {
                s_Log.LogInformation("Stop.");

                lock (m_TransportLock)
                {
                    if (m_Transport == null)
                        return;

                    // SendCommand takes the same lock again. C# locks are reentrant, so this does
                    // not deadlock.
                    SendCommand("MBSOFF");
                    Thread.Sleep(1000);
                    m_Transport.Close();
                    Thread.Sleep(200);

                    m_Transport = null; // allow main thread to return
                }
            }
            catch (Exception ex)
            {
                s_Log.LogWarning("Stop - Failed with exception: " + ex);
            }
        }


        // ----------------------------------------------
        // private methodes
        // ----------------------------------------------
        private void SendCommand(string commandString)
        {
            lock (m_TransportLock)
            {
                if (m_Transport == null)
                    return;


                s_Log.LogInformation("SendCommand - " + commandString);

                // Characters go out one at a time, with 100 ms before the first and after each
                // one. For example, "MBSON" (5 chars) holds the lock about 600 ms.
                Thread.Sleep(SendCommandDelay_ms);
                foreach (char c in commandString)
                {
                    m_Transport.SendChar(c);
                    Thread.Sleep(SendCommandDelay_ms);
                }
            }
        }


        private void FillLoggerCols(IDataSet dataSet)
        {
            var chunkContainer = new List<string>();
            var errorCnt = 0;

            while (true)
            {
                string chunk;

                lock (m_TransportLock)
                {
                    // Returning here after Stop leaves the data set unchanged.
                    if (m_Transport == null)
                        return;

                    chunk = m_Transport.ReadLine();
                }

                // Invalid lines are skipped but counted in total, not consecutively. Counts 1 to
                // 49 continue, and the 50th invalid line throws.
                if (!ModbusChunkParser.IsValidChunk(chunk))
                {
                    errorCnt++;
                    if (errorCnt < 50)
                        continue;

                    throw new DataException("FillLoggerCols failed, too many invalid chunks read!");
                }

                // A chunk of the same series as the first one means one full cycle was collected.
                // That repeating chunk is not added.
                if (chunkContainer.Count > 0 && ModbusChunkParser.AreSameSeriesChunks(chunkContainer.First(), chunk))
                    break;

                chunkContainer.Add(chunk);
            }

            dataSet.AddSeries(chunkContainer);
            dataSet.SetPrimarySeriesBasedOnPrimaryMeasResult();
            dataSet.SignalChannelsOrSeriesChanged();
        }


        private void ReadAndAddDataPoint(IDataSet dataSet)
        {
            if (!dataSet.Series.Any())
            {
                s_Log.LogWarning("ReadAndAddDataPoint - No series included in DataSet");
                return;
            }

            var chunks = new List<string>();
            string chunk;

            // Discards lines until one belongs to the first series, so each point starts on a
            // cycle boundary.
            do
            {
                lock (m_TransportLock)
                {
                    if (m_Transport == null)
                        return;

                    chunk = m_Transport.ReadLine();
                }
            } while (!ModbusChunkParser.IsSeriesChunk(dataSet.Series.First(), chunk));
            chunks.Add(chunk);

            // Keeps every line read up to and including the chunk of the last series.
            do
            {
                lock (m_TransportLock)
                {
                    // If stopped midway, the partly collected chunks are dropped and no point is
                    // added.
                    if (m_Transport == null)
                        return;

                    chunk = m_Transport.ReadLine();
                    chunks.Add(chunk);
                }
            } while (!ModbusChunkParser.IsSeriesChunk(dataSet.Series.Last(), chunk));

            // The timestamp is the local time when the block's last line was read.
            var recTime = DateTime.Now;
            dataSet.AddPoint(recTime, chunks);
            Statistics.AddReadDataPoints(1);
        }
    }
}
