using System;
using System.Linq;
using System.Threading;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Definitions;
using GardeVik.Tools.TraceLog;
using Modbus.Device;

namespace LordeNo.DataProvider.Modbus
{
    /// <summary>
    /// Logic to read a Modbus device (FluxusX, Fluxus 704/304) and convert the data into standard LoggerDataSet XML file structures.
    /// </summary>
    internal class Scan
    {
        private static readonly Source s_Log = new Source("DataProvider.Modbus.Scan");

        private readonly ModbusStatistics m_Statistics;
        private readonly CancellationTokenSource m_CancelScan;

        private double[] m_LastData;
        private ELogValueState[] m_LastStates;

        private bool m_NextSuccessfulReadIsARetrigger;

        private byte m_SlaveId;
        private DateTime? m_LastReadSuccessfulScan;

        private double m_ScanRateInSeconds;

        private readonly bool m_IsFluxusX2;

        // ----------------------------------------------------------------------------------------
        public Scan(CancellationTokenSource cancelScan, ModbusStatistics statistics, bool isFluxusX2)
        {
            if (statistics == null) { throw new ArgumentNullException("statistics"); }
            if (cancelScan == null) { throw new ArgumentNullException("cancelScan"); }

            m_CancelScan = cancelScan;
            m_Statistics = statistics;
            m_IsFluxusX2 = isFluxusX2;
        }


        // ------------------------------------------------------------------------------------------------
        /// <summary>
        /// Performs a scan (continously, not just once) on the Modbus bus with the specified parameters.       
        /// </summary>
        /// <remarks>
        /// The scan is performed with the given interval until signalled to cancel (based on a cancellation specified during construction
        /// of this class). The reason for stopping is than given as return value. To set a specific state while monitoring data the 
        /// stateCallback can be used, which will be called to notify state changes.<para/>
        /// Furthermore, this method ensures all units as well as boundary objects are scaled accordingly, in case custom units are used.        
        /// </remarks>
        ///<param name="master">Modbus Master (communication handle)</param>
        /// <param name="slaveId">Modbus slave id</param>
        /// <param name="newDataSet">Dataset to be used (filled with data by this function). Master file setup i.e. ProbeNames 
        ///                          must be filled already. Logger data will be added.</param>
        /// <param name="scanrateInSeconds">Scanrate in seconds</param>
        /// <param name="stateCallback">Callback to notify state changes (for states >= EModusState.MonitoringRunning)</param>
        /// <param name="monitoringStartedNotifier">Callback to notify that initialization is over and monitoring started (i.e. the PC's monitoring could start as well).</param>
        /// <returns>Reason as to why monitoring stopped</returns>
        public EModusState PerformScan(ModbusMaster master, byte slaveId, IDataSet newDataSet, double scanrateInSeconds, Action<EModusState> stateCallback, Action monitoringStartedNotifier)
        {
            // The statistics are reset on every call, so the counts cover only this monitoring
            // run.
            m_Statistics.Reset();

            m_SlaveId = slaveId;
            m_ScanRateInSeconds = scanrateInSeconds;

            EModusState stopReason;
            if (!ContinueScanAfterCrtCheck(master, out stopReason))
            {
                return stopReason;
            }

            if (!ReadDeviceUnits(master, newDataSet))
            {
                Thread.Sleep(500);   // give a little time to come back online
                s_Log.LogError("Scan stopped: could not read units. We interpret this as 'No Response'.");
                return EModusState.MonitoringStoppedBecauseConnectionLost;
            }

            // Scaling: Modbus to units used internally in XML logger set files. 
            var scaleToDefaultValue = CalculateRequiredScaling(m_IsFluxusX2, newDataSet);
            
            stateCallback(EModusState.MonitoringRunning);
            monitoringStartedNotifier();
            s_Log.LogInformation("Scan starts periodic reading for " + newDataSet.Series.Count() + " LoggerCols.");
            
            using (ManualResetEventSlim trigger = new ManualResetEventSlim(false))
            using (var timer = new Timer(x => trigger.Set(), null, TimeSpan.FromMilliseconds(0), TimeSpan.FromSeconds(m_ScanRateInSeconds)))
            {
                while (!m_CancelScan.IsCancellationRequested)
                {
                    try
                    {
                        // Waiting on the token means cancellation wakes the loop even between
                        // timer ticks.
                        trigger.Wait(m_CancelScan.Token);
                    }
                    catch (OperationCanceledException)
                    {
                        s_Log.LogInformation("Scan canceled");
                        break;
                    }
                    
                    /* Why do we also check not Cancelled here?
                     * example: 
                     *   Thread 1          | Thread 2
                     * ------------------- | -------------
                     *  is canceled        | is sleeping
                     *  signals MRES       | 
                     *                     |    sleep ends
                     *                     |    checks CrtRequested (false - thx to SpinWait)
                     *                     |    starts reading stats
                     *                     | 
                     *  RequestCancel()    |    reads data -> ModbusUseException
                     *
                     *  In this scenario thread 2 would have raised an exception if not using the following if (whereas)...              
                     */
                    if (!m_CancelScan.IsCancellationRequested)
                    {
                        ReadAndAddDataPoint(newDataSet, scaleToDefaultValue, master);
                        // The event is reset only after the read. A tick that fires during a slow
                        // read is cleared here, and the next read waits for the following tick.
                        trigger.Reset();
                    }
                }

            }
            
            return EModusState.MonitoringStopped;
        }

        private bool ContinueScanAfterCrtCheck(ModbusMaster master, out EModusState stopReason)
        {
            // Check if CTR is enabled
            ushort[] crtEnabled;
            try
            {
                // Register 65535 holds the CRT flag. Any nonzero value means the register layout
                // this class uses does not apply, so monitoring does not start.
                crtEnabled = ReadInputRegisters(master, 65535, 1);
            }
            catch (Exception e)
            {
                // A failed read here is treated as a lost connection. The short pause gives the
                // device time before the caller reacts.
                Thread.Sleep(500);  // give a little time to come back online
                s_Log.LogWarning("Failed to read CRT (Customer Register Table) enabled :" + e.Message);
                stopReason = EModusState.MonitoringStoppedBecauseConnectionLost;
                return false;
            }

            var crtIsEnabled = crtEnabled[0];
            if (crtIsEnabled != 0)
            {
                s_Log.LogWarning("CRT (Customer Register Table) is enabled, stopping monitoring");
                stopReason = EModusState.MonitoringStoppedBecauseCTREnabled;
                return false;
            }

            stopReason = EModusState.MonitoringStopped;
            return true;
        }

        private class Scaling
        {
            private readonly double m_Factor;
            private readonly double m_Offset;
            public Scaling(double factor, double offset)
            {
                m_Factor = factor;
                m_Offset = offset;
            }

            /// <summary>
            /// Converts a value in the default Modbus unit for a loggerCol into the default XML unit for this loggerCol.
            /// </summary>
            public double FromDefaultModbusToDefaultPc(double valueInDefaultModbusUnit)
            {
                // Example: with factor 1000 and offset 0, a Modbus value of 2500 becomes 2.5.
                return (valueInDefaultModbusUnit - m_Offset) / m_Factor;
            }
        }

        private bool ReadDeviceUnits(ModbusMaster master, IDataSet newDataSet)
        {
            s_Log.LogInformation("Retrieving global unit settings: read Modbus Units from device, map and set to internal global XML units.");
            // Global units are read from the first active channel only. First() throws if there
            // are no active channels.
            string firstActiveChannel = newDataSet.Setup.ActiveChannels.First().ChannelID;
            foreach (var gpp in Units.UnitsGlobal)
            {
                var closured_gpp = gpp;
                var success = ReadAndSetUnit(firstActiveChannel, gpp, master, unitOnDevice => newDataSet.Setup.GlobalSetups.GlobalUnits.SetUnitId(closured_gpp, unitOnDevice));
                if (!success)
                {
                    return false;
                }
            }

            s_Log.LogInformation("Retrieving channel specific unit settings: read Modbus Units from device, map and set to internal channel specific XML units.");
            foreach (var channelId in Channels.DeviceChannels)
            {
                var channel = newDataSet.Setup.ActiveChannels.FirstOrDefault(c => c.ChannelID == channelId);
                if (channel != null)
                {
                    foreach (var channelGpp in Units.UnitsBoundToChannel)
                    {
                        var closured_gpp = channelGpp;
                        var success = ReadAndSetUnit(channelId, channelGpp, master,
                            unitOnDevice => channel.SetUnitId(closured_gpp, unitOnDevice));
                        if (!success)
                        {
                            return false;
                        }
                    }
                }
            }

            s_Log.LogInformation("Retrieving IsTransducerAtSupply for all physical channels.");
            foreach (var channelId in Channels.DeviceChannels)
            {
                var physicalChannel = newDataSet.Setup.PhysicalChannels.FirstOrDefault(c => c.ChannelID == channelId);
                if (physicalChannel != null)
                {
                    try
                    {
                        var channelStartAddress = Definitions.Modbus.GetChannelStartAddress(channelId);
                        var tFluidAnswer = ReadInputRegisters(master, channelStartAddress + 0, 3);
                        var tAuxAnswer = ReadInputRegisters(master, channelStartAddress + 16, 3);
                        var mediaTReturnAnswer = ReadInputRegisters(master, channelStartAddress + 320, 3);
                        var mediaTSupplyAnswer = ReadInputRegisters(master, channelStartAddress + 336, 3);

                        s_Log.LogInformation(string.Format("_Channel {0} @ {5}: TFluid @ 0 = {1}   TAux @ 16 = {2}   mediaTReturn @ 320 = {3}  mediaTSupply @ 336 = {4}",
                                            channelId,
                                            StateAndValueToString(tFluidAnswer),
                                            StateAndValueToString(tAuxAnswer),
                                            StateAndValueToString(mediaTReturnAnswer),
                                            StateAndValueToString(mediaTSupplyAnswer),
                                            channelStartAddress));

                        // Placement is decided by comparing raw register bytes, state included. It
                        // is set only when exactly one pairing matches. If both match, for example
                        // when all four readings are identical, or neither matches, the existing
                        // setting is left as it is.
                        bool fluidIsSupply = tFluidAnswer.SequenceEqual(mediaTSupplyAnswer)
                                             && tAuxAnswer.SequenceEqual(mediaTReturnAnswer);
                        bool auxIsSupply = tFluidAnswer.SequenceEqual(mediaTReturnAnswer)
                                           && tAuxAnswer.SequenceEqual(mediaTSupplyAnswer);

                        if (fluidIsSupply && !auxIsSupply)
                        {
                            physicalChannel.Btu.IsTransducerAtSupply.Value = true;
                            s_Log.LogInformation("_Setting IsTransducerAtSupply = true for channel " + channelId +
                                                 ": because TFluid == mediaTSupply && TAux == mediaTReturn  and definitely not the other way round");
                        }
                        else if (auxIsSupply && !fluidIsSupply)
                        {
                            physicalChannel.Btu.IsTransducerAtSupply.Value = false;
                            s_Log.LogInformation("_Setting IsTransducerAtSupply = false for channel " + channelId +
                                                 ": because TFluid == mediaTReturn && TAux == mediaTSupply  and definitely not the other way round");

                        }
                        else
                        {
                            s_Log.LogWarning("_Could not decide on IsTransducerAtSupply for channel " + channelId +
                                             ": it's all mixed up (we compared the binary data received by Modbus).");
                        }
                    }
                    catch (Exception e)
                    {
                        s_Log.LogError("_Could not determine IsTransducerAtSupply for channel " + channelId + ": " +
                                       e.Message);
                        // Any read failure here aborts the startup, and the caller reports it as a
                        // lost connection.
                        return false;
                    }
                }
            }

            return true;
        }

        private static string StateAndValueToString(ushort[] threeModbusValues)
        {
            return threeModbusValues[0] + ", " + ReadFloat(threeModbusValues[1], threeModbusValues[2]);
        }


        private bool ReadAndSetUnit(string channelId, GPP globalGpp, ModbusMaster master, Action<uint> setUnitCallback)
        {
            // Read current unit from device
            foreach (ELoggerCol loggerCol in Enum.GetValues(typeof(ELoggerCol)))
            {
                var offset = Definitions.Modbus.GetQuantityOffsetFromLoggerCol(loggerCol);

                // A GPP takes its unit from the first logger column that both maps to it and has a
                // Modbus offset. Offset -1 means the column has no Modbus address.
                if (-1 != offset && ColConversions.GetGPPIdFromLoggerCol(loggerCol) == globalGpp)
                {
                    // The unit register sits right after the 3-register state/float block of the
                    // quantity, at offset + 3.
                    var startAddress = Definitions.Modbus.GetChannelStartAddress(channelId) + offset + 3;
                    ushort[] storedUnit;
                    try
                    {
                        storedUnit = ReadInputRegisters(master, startAddress, 1);
                    }
                    catch (Exception e)
                    {
                        s_Log.LogWarning("Failed to read unit for LoggerCol " + loggerCol + " on channel " + channelId + " :" + e.Message);
                        return false;
                    }

                    int modbusUnitId = storedUnit[0];
                    var lordeNoUnit = Units.GetGPPUnits(globalGpp).FirstOrDefault(s => s.ModbusIds.Contains(modbusUnitId));
                    // A device unit that is unknown does not stop the scan. The PC side falls back
                    // to the default unit and logs a warning.
                    if (lordeNoUnit == null)
                    {
                        // Not found: fall back to the default XML unit
                        var lordeNoDefaultUnit = Units.GetGPPUnits(globalGpp).First(s => s.IsDefaultUnit); 
                        setUnitCallback((uint)lordeNoDefaultUnit.Id);
                        s_Log.LogWarning("_Found unknown Modbus unit " + modbusUnitId +
                                         " for GPP=" +
                                         globalGpp + " Channel " + channelId + " LoggerCol " + loggerCol + " with Modbus address " + startAddress + ". Using default XML unit " +
                                         lordeNoDefaultUnit.UnlocalizedName + " (" + lordeNoDefaultUnit.Id + ") on PC side.");
                    }
                    else
                    {
                        s_Log.LogInformation("_Found Modbus unit " + modbusUnitId + " for GPP=" +
                                             globalGpp + " Channel " + channelId + " LoggerCol " + loggerCol + " with Modbus address " + startAddress + ". Successfully translated this to XML unit " + lordeNoUnit.UnlocalizedName + " (" +
                                             lordeNoUnit.Id + ") on PC side.");
                        setUnitCallback((uint)lordeNoUnit.Id);
                    }

                    return true;
                }
            }

            // This returns true, so a GPP with no readable unit keeps whatever unit it had before
            // and monitoring still starts.
            s_Log.LogWarning("_For GPP " + globalGpp + " on channel " + channelId + " we cannot obtain the device unit via Modbus, because there's no suitable LoggerCol available.");
            return true;
        }

        private static Scaling[] CalculateRequiredScaling(bool isFluxusX2, IDataSet newDataSet)
        {
            s_Log.LogInformation("Calculating required scaling from default Modbus units to default internal XML units...");
            int countScalingRequired = 0;
            // A slot stays null when no scaling is needed. The array is indexed by loggerCol.Id,
            // so the Ids must be smaller than the series count.
            var scaleToDefaultValue = new Scaling[newDataSet.Series.Count()];
            foreach (var loggerCol in newDataSet.Series)
            {
                var gppForLoggerCol = ColConversions.GetGPPIdFromLoggerCol(loggerCol.LoggerColId);
                var defaultOnPc = Units.GetGPPUnits(gppForLoggerCol).First(sgpp => sgpp.IsDefaultUnit);

                // On devices that are not FluxusX2, SNR and SCNR arrive multiplied by 100. A
                // Scaling(100, 0) turns a raw 2350 into 23.5 dB. The continue skips the generic
                // unit bridge for these columns.
                if (!isFluxusX2)
                {
                    // SNR and SCNR are sent in [dB * 100]
                    if (ELoggerCol.SNR == loggerCol.LoggerColId || ELoggerCol.SCNR == loggerCol.LoggerColId)
                    {
                        scaleToDefaultValue[loggerCol.Id] = new Scaling(100, 0);
                        s_Log.LogInformation("_Scaling required for " +
                                         " Channel " + loggerCol.Channel.ChannelID +
                                         " LoggerCol " + loggerCol.LoggerColId +
                                         " GPP" +
                                         ColConversions.GetGPPIdFromLoggerCol(loggerCol.LoggerColId) +
                                         " : Special Scaling. SNR and SCNR are sent in [dB * 100]");
                        countScalingRequired++;
                        continue;
                    }
                }

                // Scaling is only needed when the PC default unit is not also a Modbus default.
                // The bridge unit supplies the factor and offset for converting into the PC
                // default.
                if (!defaultOnPc.IsDefaultUnitModbus.Any(isDefault => isDefault))
                {
                    // Modbus value needs to be scaled to target unit (== default PC unit for GPP)
                    // An XML unit of type modbusMinAndMax is used for those conversions.
                    var defaultOverInstrBridge = Units.GetGPPUnits(gppForLoggerCol).FirstOrDefault(
                            sgpp => sgpp.IsDefaultUnitModbus.Any(isDefault => isDefault));

                    if (null == defaultOverInstrBridge)
                    {
                        // If no unit is flagged as the Modbus default for the GPP, the conversion
                        // is impossible, and the exception stops the whole scan instead of logging
                        // wrong values.
                        throw new ArgumentException("No default Modbus unit defined for GPP " +
                                                    gppForLoggerCol + ", found for loggerCol " + loggerCol.LoggerColId + ".");
                    }
                    
                    // XML value = (Modbus value - offset) / factor
                    scaleToDefaultValue[loggerCol.Id] = new Scaling(defaultOverInstrBridge.Factor, defaultOverInstrBridge.Offset);

                    s_Log.LogInformation(
                            "_Scaling required for " +
                            " Channel " + loggerCol.Channel.ChannelID +
                            " LoggerCol " + loggerCol.LoggerColId +
                            " GPP" + ColConversions.GetGPPIdFromLoggerCol(loggerCol.LoggerColId) 
                                        + " : XML value = (Modbus value - " + defaultOverInstrBridge.Offset + ") / " + defaultOverInstrBridge.Factor);

                    countScalingRequired++;
                }
            }

            s_Log.LogInformation("Scaling from default Modbus units to default internal XML units required for " + countScalingRequired + " of " + newDataSet.Series.Count() + " loggerCols.");
            return scaleToDefaultValue;
        }

        private static void InitializeArrays(double[] nullValueData, ELogValueState[] notAvailableStates)
        {
            for (var arrayPos = 0; arrayPos < nullValueData.Length; arrayPos++)
            {
                nullValueData[arrayPos] = double.NaN;
            }

            if (notAvailableStates.Length <= 0)
            {
                return;
            }

            // The check only looks at element 0, so it relies on the array being either all Undefined
            // or freshly created. A new enum array holds zero in every slot, which equals Undefined
            // here.
            if ((byte) notAvailableStates[0] == (byte) ELogValueState.Undefined)
            {
                return; // no need to initialize again with same value
            }

            for (var arrayPos = 0; arrayPos < notAvailableStates.Length; arrayPos++)
            {
                notAvailableStates[arrayPos] = ELogValueState.Undefined;
            }
        }


        /// <summary>
        /// Reads the PC monitoring (logger sets) relevant Modbus values. (i.e. Modbus channel value, including state).
        /// The values are scaled to the unit definitions provided. The newly created data point is added to the set.   
        /// In case of errors during Modbus reading or any cancellation, the data point is not added. 
        /// </summary>
        /// <param name="newDataSet">The data set to which to add the data point.</param>
        /// <param name="scaleToDefaultValue">Scaling for Modbus values (no unit conversion on PC yet!) to internal XML default values</param>
        /// <param name="master">Modbus Master (communication handle)</param>
        private void ReadAndAddDataPoint(IDataSet newDataSet, Scaling[] scaleToDefaultValue, ModbusMaster master)
        {
            var started = DateTime.Now;
            // The back-fill has to run before this read's point is added, so the set stays in time
            // order.
            FillArtificalDataIfTooSlow(newDataSet, started);

            // The arrays are indexed by loggerCol.Id. This assumes the series Ids are 0 to
            // Count-1.
            var readData = new double[newDataSet.Series.Count()];                           // Cache space for read values
            var readStatuses = new ELogValueState[newDataSet.Series.Count()];   // Cache space for read states
            InitializeArrays(readData, readStatuses);
            // The last-value arrays start out filled with NaN and Undefined on the first read and
            // again after every read error. Without them, FillArtificalDataIfTooSlow would skip
            // the gap.
            if (m_LastData == null)
            {
                m_LastData = new double[readData.Length];
                m_LastStates = new ELogValueState[readStatuses.Length];
                InitializeArrays(m_LastData, m_LastStates);
            }
            
            // Read and store in arrays preparing for dataset
            foreach (var loggerCol in newDataSet.Series)
            {
                // On cancellation the partly read point is dropped, and nothing goes into the set
                // or the statistics.
                if (m_CancelScan.IsCancellationRequested)
                {
                    // Cancelled while scan in progress: may cause all sorts of problems
                    // may even corrupt PC (in case of libmodbus - which we no longer use however)
                    // so leave and ignore everything)
                    return;
                }

                var startAddress = Definitions.Modbus.GetChannelStartAddress(loggerCol.Channel.ChannelID) + Definitions.Modbus.GetQuantityOffsetFromLoggerCol(loggerCol.LoggerColId);
                ushort[] answer;
                try
                {
                    answer = ReadInputRegisters(master, startAddress, 3);
                }
                catch (Exception e)
                {
                    // Cancelled while scan in progress: may cause all sorts of problems
                    // may even corrupt PC (in case of libmodbus - which we no longer use however)
                    // so leave and ignore everything)
                    if (m_CancelScan.IsCancellationRequested)
                    {
                        // An exception that arrives during cancellation is expected, so it is not
                        // counted as a read error and the retrigger state is left alone.
                        return;
                    }

                    s_Log.LogWarning("Could not read data for " + loggerCol.Channel.ChannelID + "-" +
                                     loggerCol.LoggerColId + ": " + e.Message);

                    // Clearing the last-known data, the timestamp and the arrays stops
                    // back-filling across the outage, and the next successful point gets marked as
                    // a retrigger.
                    m_LastData = null;
                    m_LastStates = null;
                    m_LastReadSuccessfulScan = null;
                    m_NextSuccessfulReadIsARetrigger = true;
                    m_Statistics.AddReadErrors(1);
                    return;
                }


                // Interpret value stats as ELogValueState enumeration
                ELogValueState readState;
                float totalValue;
                // Codes 0 to 3 map to their own states. Every other code, including the values
                // above 3, counts as Valid.
                switch (answer[0])
                {
                    case 0: // ELogValueState.Undefined:
                        readState = ELogValueState.Undefined;
                        break;
                    case 1: // ELogValueState.Frozen:
                        readState = ELogValueState.Frozen;
                        break;
                    case 2: // ELogValueState.Unknown:
                        readState = ELogValueState.Unknown;
                        break;
                    case 3: // ELogValueState.Invalid:
                        readState = ELogValueState.Invalid;
                        break;
                    default: // ELogValueState.Valid:
                        readState = ELogValueState.Valid;
                        break;
                }

                // Interpret read data as float       
                totalValue = ReadFloat(answer[1], answer[2]);
                var defaultScaling = scaleToDefaultValue[loggerCol.Id];
                // A null entry means the Modbus default unit is already the PC default unit, so
                // the raw float is used as it is.
                if (defaultScaling != null)
                {
                    totalValue = (float)defaultScaling.FromDefaultModbusToDefaultPc(totalValue);
                }
                
                readData[loggerCol.Id] = totalValue;
                readStatuses[loggerCol.Id] = readState;

                m_LastData[loggerCol.Id] = totalValue;
                m_LastStates[loggerCol.Id] = readState;
            }

            // Cancellation can also land after the last register read. This check keeps a complete
            // but late point out of the set.
            if (m_CancelScan.IsCancellationRequested)
            {
                return;
            }
            
            TimeSpan elapsed = (DateTime.Now - started);

            // The flag is copied first so that the same value drives both AddPoint and the
            // retrigger counter before it is cleared.
            var retrigger = m_NextSuccessfulReadIsARetrigger;
            newDataSet.AddPoint(started, retrigger, readStatuses, readData);
            m_NextSuccessfulReadIsARetrigger = false;    // retrigger done, reset retrigger flag
            
            m_Statistics.AddReadDataPoints(1);
            m_Statistics.SetLastScanElapsed((uint)elapsed.TotalMilliseconds);
            if (retrigger)
            {
                m_Statistics.AddRetriggers(1);
                newDataSet.Infos.RetriggerCount = m_Statistics.Retriggers;
            }

            // Only a point that was actually added moves the reference time for gap detection
            // forward.
            m_LastReadSuccessfulScan = started;
        }


        /// <summary>
        /// Inject dummy data point if we missed one in time due to slow reading of data from device. 
        /// This is independent from a retrigger state.
        /// </summary>
        /// <param name="newDataSet">Data set</param>
        /// <param name="started">DateTime of start of this read scan</param>
        private void FillArtificalDataIfTooSlow(IDataSet newDataSet, DateTime started)
        {
            //  Add artificals for missing entries in the logfiles
            if (!m_LastReadSuccessfulScan.HasValue)
            {
                return;
            }
            var sinceLastRead = started - m_LastReadSuccessfulScan.Value;
            // Example: at a 2 s scan rate the margin is 3 s. If the gap is 7 s, points go in at
            // +2, +4 and +6 s, and the read at +7 s follows. A gap of 2.9 s adds nothing.
            var margin = TimeSpan.FromSeconds(m_ScanRateInSeconds * 1.5);   // 1.5 margin: tolerate minor deviations (OsTimer is real time) and log this as some kind of performance issue!
            if (sinceLastRead <= margin)
            {
                return;
            }

            // After a read error m_LastData is null and so is m_LastReadSuccessfulScan, so no gap
            // is ever filled across a failure. The next good read is flagged as a retrigger
            // instead.
            if (m_LastData == null)
            {
                return;
            }

            uint addedArtificals = 0;
            while (sinceLastRead > margin)
            {
                // Each back-filled point sits exactly one scan interval after the last one, so the
                // timestamps stay on the scan grid. The loop runs until less than 1.5 intervals
                // remain before the current read.
                m_LastReadSuccessfulScan += TimeSpan.FromSeconds(m_ScanRateInSeconds);
                // Each point gets its own copy of the last values and states, because the live
                // arrays keep changing on later reads.
                var pseudoLastData = (double[]) m_LastData.Clone();
                var pseudoLastStates = (ELogValueState[]) m_LastStates.Clone();
                newDataSet.AddPoint(m_LastReadSuccessfulScan.Value, false, pseudoLastStates, pseudoLastData);
                addedArtificals++;
                sinceLastRead = started - m_LastReadSuccessfulScan.Value;
            }
            
            m_Statistics.AddFakedDataPoints(addedArtificals);
            s_Log.LogWarning("Injected " + addedArtificals + " data points, because we missed them (due to timing).");
        }

        /// <summary>
        /// Interprets two 16bit register values as a float in IEEE 754 representation.
        /// </summary>
        /// <returns>A signed single precision floating point.</returns>
        private static float ReadFloat(ushort lsb, ushort msb)
        {
            var number = new byte[]
                             {
                                 (byte) (lsb & 0xFF),
                                 (byte) (lsb >> 8),
                                 (byte) (msb & 0xFF),
                                 (byte) (msb >> 8)
                             };
            // returns float
            return BitConverter.ToSingle(number, 0);

        }

        /// <summary>
        /// Writes Modbus-logging lines into the log file (which in fact is the logging system already) and
        /// increments the appropriate Modbus-Statistics.
        /// </summary>
        private ushort[] ReadInputRegisters(ModbusMaster master, int address, ushort numberOfPoints)
        {
            try
            {
                // The int address is cast to ushort. Callers must stay within 0..65535, or the
                // value wraps around.
                return master.ReadInputRegisters(m_SlaveId, (ushort) address, numberOfPoints);
            }
            catch (Exception e)
            {
                // Failures during cancellation are expected, so they are not logged. They are
                // still rethrown, so callers can see that the read failed.
                if (!m_CancelScan.IsCancellationRequested)
                {
                    s_Log.LogWarning("ReadInputRegisters failed for slaveId=" + m_SlaveId + " address=" + address + " numberOfPoints=" + numberOfPoints + ": " + e.Message);
                }
                throw;
            }
        }
    }
}
