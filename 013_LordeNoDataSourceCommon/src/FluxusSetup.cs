/*
 * Wraps a generated setup data structure in view-model objects and keeps the two in step. The
 * constructor builds wrappers for the device, global setups and user substances. It then builds a
 * refractometer or ultrasonic wrapper per generated physical channel, plus calculation channels,
 * and process inputs and outputs that have a device entry of the same name. AddChannel grows the
 * generated channel arrays, the device channel array and the logger storage array together, so the
 * device and storage arrays keep equal lengths. UpdateArmFluxusSetup pushes substances, global
 * setups and then the whole Setup into the arm setup, and UpdateAndGetArmFlxData follows that with
 * a buffer export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using GardeVik.Tools.TraceLog;
using LordeNo.DataSource.Common.Models.Setup.AnalyticFieldCalibration;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// Summarises all informations about globalsetup, device and channel.
    /// 1. Hold all needed objects.
    /// 2. Preparing the structure for doing channel arm calculations with the arm checker
    /// </summary>
    internal class FluxusSetup : ModelBase, ISetup
    {
        /// <summary>
        /// Log source for skipped process inputs and outputs and for fluid binding errors.
        /// </summary>
        private static readonly Source s_Log = new Source("DataSource.Common.FluxusSetup");

        /// <summary>
        /// May be null, in which case UpdateArmFluxusSetup returns at once and SupportsFluidBinding
        /// is false.
        /// </summary>
        private readonly ArmFluxusSetup m_ArmFluxusSetup;
        private readonly GlobalSetups m_GlobalSetups;
        /// <summary>
        /// Wrappers in the order of Setup.PhysicalChannels; AddChannel appends to both the wrapper
        /// list and the generated array.
        /// </summary>
        private readonly List<IPhysicalChannel> m_PhysicalChannels = new List<IPhysicalChannel>();
        private readonly List<ICalculationChannel> m_CalculationChannels = new List<ICalculationChannel>();
        /// <summary>
        /// Holds only inputs whose name is also found under the device; unmatched ones are dropped
        /// in the constructor.
        /// </summary>
        private readonly List<IProcessInput> m_ProcessInputs;
        private readonly List<IProcessOutput> m_ProcessOutputs;
        /// <summary>
        /// Built once as an array in the constructor; nothing in this class adds to it later.
        /// </summary>
        private readonly IEnumerable<IAnalyticCalibrationSampleContainer> m_AnalyticCalibrationSampleContainers;


        private readonly UserSubstances m_UserSubstances;

        /// <summary>
        /// Order matters: Device must exist before GlobalSetups, which takes it, and UserSubstances
        /// and GlobalSetups must be set before the channel loops read them through their
        /// properties.
        /// </summary>
        public FluxusSetup(Setup setup, ArmFluxusSetup armFluxusSetup, DataChangedHandler dataChangedHandler, bool isReadOnly)
            : base(dataChangedHandler)
        {
            Setup = setup;
            m_ArmFluxusSetup = armFluxusSetup;
            IsReadOnly = isReadOnly;

            var device = new DeviceDescription(setup.Device, dataChangedHandler);
            Device = device;

            m_GlobalSetups = new GlobalSetups(setup.GlobalSetups, setup.PhysicalChannels, device, dataChangedHandler);

            m_UserSubstances = new UserSubstances(setup.UserSubstances, dataChangedHandler);

            // Channels
            m_ProcessInputs = new List<IProcessInput>();
            m_ProcessOutputs = new List<IProcessOutput>();

            // Only the refractometer type gets a RefractometerChannel; every other type value,
            // unknown ones included, becomes an UltrasonicChannel.
            foreach (PhysicalChannel physicalChan in setup.PhysicalChannels)
            {
                if (physicalChan.IDandNames.Type == (uint)EPhysicalChannelType.Refractometer)
                {
                    var refracChannel = new RefractometerChannel(physicalChan, setup.Device.isV25Imported, UserSubstances, dataChangedHandler);
                    m_PhysicalChannels.Add(refracChannel);
                }
                else
                {
                    var usChan = new UltrasonicChannel(physicalChan, UserSubstances, setup.Device.isV25Imported, GlobalSetups.Measuring, dataChangedHandler);
                    m_PhysicalChannels.Add(usChan);
                }
                
            }

            foreach (Generated.CalculationChannel calculation in setup.CalculationChannels)
            {
                // The lambda returns the live list, so physical channels added later through
                // AddChannel are visible to this calculation channel.
                var calcChan = new CalculationChannel(calculation, dataChangedHandler, () => m_PhysicalChannels);
                m_CalculationChannels.Add(calcChan);
            }

            // Kept apart from the channel lists, so it is not part of Channels and not checked for
            // duplicate IDs in AddChannel.
            ParameterChannel = new ParameterChannel(LordeNo.Definitions.Channels.ParameterChannel);
            
            foreach (Generated.ProcessInput processInput in setup.ProcessInputs)
            {
                string name = processInput.Name;
                // All is true on an empty sequence, so a device without process inputs causes
                // every setup input to be skipped with this warning.
                if (setup.Device.ProcessInputs.All(c => c.Name != name))
                {
                    s_Log.LogWarning("Ctor - Input with name "+ name +" not found under Device. This input will be ignored and is lost if the file is overwritten!");
                    continue;
                }

                // Single throws if two device inputs share this name, since the check above only
                // proves at least one exists.
                Generated.DeviceProcessInput deviceProcessInput = setup.Device.ProcessInputs.Single(c => c.Name == name);
                var processIn = new ProcessInput(processInput, deviceProcessInput, dataChangedHandler);
                m_ProcessInputs.Add(processIn);
            }

            foreach (Generated.ProcessOutput processOutput in setup.ProcessOutputs)
            {
                string name = processOutput.Name;
                // Same rule as for inputs: outputs with no device entry of that name are skipped,
                // and duplicate device names make Single throw.
                if (setup.Device.ProcessOutputs.All(c => c.Name != name))
                {
                    s_Log.LogWarning("Ctor - Output with name " + name + " not found under Device. This input will be ignored and is lost if the file is overwritten!");
                    continue;
                }

                Generated.DeviceProcessOutput deviceProcessOutput = setup.Device.ProcessOutputs.Single(c => c.Name == name);
                var processOut = new ProcessOutput(processOutput, deviceProcessOutput, dataChangedHandler);
                m_ProcessOutputs.Add(processOut);
            }

            // The empty array is written back into the setup, so the Select below and later
            // serialization never see null.
            if (setup.AnalyticFieldCalibrationProbes == null)
            {
                setup.AnalyticFieldCalibrationProbes = new Generated.AnalyticCalibrationSampleContainer[0];
            }

            // ToArray evaluates once, so each container is built here with the user fluids known
            // at construction time.
            m_AnalyticCalibrationSampleContainers = 
                setup
                .AnalyticFieldCalibrationProbes
                .Select(p => new Models.Setup.AnalyticFieldCalibration.AnalyticCalibrationSampleContainer(p, UserSubstances.UserFluids))
                .ToArray();
        }


        /// <summary>
        /// Fluxus setup data structur.
        /// </summary>
        public Setup Setup { get; private set; }

        /// <summary>
        /// Adds a new physical or calculation channel.
        /// </summary>
        public IChannel AddChannel(EChannelType channelType, string channelID)
        {
            // The ID check covers physical and calculation channels together, so an ID cannot be
            // reused across the two kinds.
            if ( Channels.Any( oneElem => oneElem.ChannelID == channelID ) )
                    throw new ArgumentException( "AddChannel - Channel Id already exist: " + channelID );

            Device device = Setup.Device;
            GlobalSetupsSerialAndLogger serialAndLogger = Setup.GlobalSetups.SerialAndLogger;
            int noOfChannels = device.Channels.Length;

            // Precondition: one storage option per device channel. With 3 of each the new entries
            // both go to index 3; a mismatch throws before anything is changed.
            if (serialAndLogger.StorageOptions.Length != noOfChannels)
                throw new System.Data.DataException("AddChannel - Inconsistent model. Number of device channels " + device.Channels.Length +
                                              ". Number of serial and logger channels (GlobalSetup): " + serialAndLogger.StorageOptions.Length);

            // The device entry and the logger entry share the new channel ID, tying the three
            // arrays together.
            var addedChannel = new Generated.DeviceChannel { ID = channelID };
            var addedSerialLoggerChan = new GlobalSetupsSerialAndLoggerChannel { ID = channelID };
            IChannel retChannel;

            switch (channelType)
            {
                case EChannelType.Physical:
                    addedChannel.isCalcChan = false;

                    int noOfPhysChannels = Setup.PhysicalChannels.Length;
                    // New physical channels are always created as ultrasonic.
                    PhysicalChannel newEmptyPhysicalChannel = CreateEmptyPhysicalChannel(channelID, EPhysicalChannelType.Ultrasonic);
                    // Array.Resize replaces the array referenced by the field with a longer copy;
                    // with 2 channels the new one lands at index 2.
                    Array.Resize(ref Setup.PhysicalChannels, noOfPhysChannels + 1);
                    Setup.PhysicalChannels[noOfPhysChannels] = newEmptyPhysicalChannel;

                    var usChannel = new UltrasonicChannel(newEmptyPhysicalChannel, UserSubstances, Setup.Device.isV25Imported, GlobalSetups.Measuring, m_DataChangedHandler);
                    m_PhysicalChannels.Add( usChannel );
                    retChannel = usChannel;
                    break;
                case EChannelType.Calculation:
                    
                    addedChannel.isCalcChan = true;

                    int noOfCalcChannels = Setup.CalculationChannels.Length;
                    Generated.CalculationChannel newEmptyCalculationChannel = CreateEmptyCalculationChannel(channelID);
                    Array.Resize(ref Setup.CalculationChannels, noOfCalcChannels + 1);
                    Setup.CalculationChannels[noOfCalcChannels] = newEmptyCalculationChannel;

                    var calcChan = new CalculationChannel(newEmptyCalculationChannel, m_DataChangedHandler, () => m_PhysicalChannels);
                    m_CalculationChannels.Add(calcChan);
                    retChannel = calcChan;
                    break;
                // Reached before any array is resized, so an invalid type leaves the setup
                // unchanged.
                default:
                    throw new System.Data.DataException("AddChannel - Invalid channel type " + channelType);
            }

            // Add new channels to the device definition access. (Channel data will be used by ArmFluxusChecker)
            Array.Resize(ref device.Channels, noOfChannels + 1);
            device.Channels[noOfChannels] = addedChannel;

            Array.Resize(ref serialAndLogger.StorageOptions, noOfChannels + 1);
            serialAndLogger.StorageOptions[noOfChannels] = addedSerialLoggerChan;

            // Fired once, after all generated arrays and wrapper lists agree.
            FireChanged( EDeviceDataChangeAction.ChangedCurrentSetup );
            return retChannel;
        }


        private static PhysicalChannel CreateEmptyPhysicalChannel(string channelId, EPhysicalChannelType physChannelType)
        {
            // The code below dereferences IDandNames, Alarms, Geometry, Pipe, Inline and Fluid
            // directly, so it relies on this call leaving them non-null.
            var usChannel = (PhysicalChannel)CreateInstanceAndInitFields(typeof(PhysicalChannel));

            FillEmptyChannelCommonValues(channelId, usChannel.IDandNames, usChannel.Alarms);

            usChannel.IDandNames.Type = (uint)physChannelType;
            usChannel.IDandNames.TypeSpecified = true;

            usChannel.Geometry.ID = 0;

            // Each material slot gets an empty DescAndHash item instead of being left null.
            usChannel.Pipe.Coating.Item = new DescAndHash();
            usChannel.Pipe.Wall.Item = new DescAndHash();
            usChannel.Pipe.Lining1.Item = new DescAndHash();
            usChannel.Pipe.Lining2.Item = new DescAndHash();

            usChannel.Inline.WettedWindow.Item = new DescAndHash();

            usChannel.Fluid.Item = new DescAndHash();

            return usChannel;
        }

        private static Generated.CalculationChannel CreateEmptyCalculationChannel(string channelId)
        {
            var calcChannel = (Generated.CalculationChannel)CreateInstanceAndInitFields(typeof(Generated.CalculationChannel));

            FillEmptyChannelCommonValues(channelId, calcChannel.IDandNames, calcChannel.Alarms);

            // A new calculation channel starts with exactly one calculation entry.
            calcChannel.Calculation = new CalculationChannelCalculation[1];
            calcChannel.Calculation[0] = (CalculationChannelCalculation)CreateInstanceAndInitFields(typeof(CalculationChannelCalculation));

            return calcChannel;
        }

        /// <summary>
        /// Shared by both create methods; marking the channel valid and active makes it appear in
        /// ActiveChannels right away.
        /// </summary>
        private static void FillEmptyChannelCommonValues(string channelId, ChannelIDandNames idAndNames, ChannelAlarms channelAlarms)
        {
            // IDandNames
            idAndNames.ChannelID = channelId;
            idAndNames.isValid = true;
            idAndNames.isActive = true;
           
            // Alarms
            channelAlarms.Alarm = new ChannelAlarmsAlarm[0];
        }
        
        public bool IsReadOnly { get; private set; }

        
        /// <summary>
        /// Substances and global setups are updated first, so the arm setup then reads their latest
        /// state from Setup.
        /// </summary>
        public void UpdateArmFluxusSetup()
        {
            // Not possible if FluxusSetup used as viewModel.
            if (m_ArmFluxusSetup == null)
                return;

            m_UserSubstances.Update();
            m_GlobalSetups.Update();
            m_ArmFluxusSetup.Update(Setup);

        }

        /// <summary>
        /// Makes deep copy of FluxusSetup
        /// </summary>
        public Setup Copy()
        {
            // Deep copy by XML round trip: the Setup is serialized into memory and read back as a
            // new object graph.
            using (var memStream = new System.IO.MemoryStream())
            {
                DeviceDataXMLSerializer.SetupSerializer.Serialize(memStream, Setup);
                // Rewinds the stream; without this, deserialization would start reading at the end
                // of the written data.
                memStream.Position = 0;
                var setup = (Setup) DeviceDataXMLSerializer.SetupSerializer.Deserialize(memStream);
                return setup;
            }
        }


        /// <summary>
        /// Do the channel calculations and returns the data as arm framework in a buffer.
        /// </summary>
        public byte[] UpdateAndGetArmFlxData()
        {
            // Calls UpdateArmFluxusSetup first so the returned buffer reflects the current Setup.
            UpdateArmFluxusSetup();
            byte[] armFlxData = m_ArmFluxusSetup.ToBuffer();
            return armFlxData;
        }

        /// <summary>
        /// ExpandableObjectConverter lets property grids expand this object into its own
        /// properties.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public IDeviceDescription Device { get; private set; }

        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public IGlobalSetups GlobalSetups
        {
            get { return m_GlobalSetups; }
        }

        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public IUserSubstances UserSubstances
        {
            get { return m_UserSubstances; }
        }

        public IEnumerable<IChannel> Channels
        {
            // Lazy concatenation, physical channels first and then calculation channels; each
            // enumeration reflects channels added since.
            get { return m_PhysicalChannels.Concat<IChannel>(m_CalculationChannels); }
        }

        public IEnumerable<IPhysicalChannel> PhysicalChannels
        {
            get { return m_PhysicalChannels; }
        }

        public IEnumerable<IUltrasonicChannel> UltrasonicChannels
        {
            // Filters by Type before casting, so refractometer wrappers in the same list are never
            // cast to the ultrasonic interface.
            get { return m_PhysicalChannels.Where(c => c.Type == EPhysicalChannelType.Ultrasonic).Cast<IUltrasonicChannel>(); }
        }

        public IEnumerable<ICalculationChannel> CalculationChannels
        {
            get { return m_CalculationChannels; }
        }

        public IEnumerable<IRefractometerChannel> RefractometerChannels
        {
            get { return m_PhysicalChannels.Where(c => c.Type == EPhysicalChannelType.Refractometer).Cast<IRefractometerChannel>(); }
        }

        public IEnumerable<IChannel> ActiveChannels
        {
            // Active means IDAndNamesIsActive.Value is true; the typed Active properties below
            // apply the same test to their own subsets.
            get { return Channels.Where(oneElem => oneElem.IDAndNamesIsActive.Value); }
        }

        public IEnumerable<IPhysicalChannel> ActivePhysicalChannels
        {
            get { return PhysicalChannels.Where(oneElem => ((IChannel)oneElem).IDAndNamesIsActive.Value); }
        }

        public IEnumerable<ICalculationChannel> ActiveCalculationChannels
        {
            get { return CalculationChannels.Where(oneElem => ((IChannel)oneElem).IDAndNamesIsActive.Value); }
        }

        public IEnumerable<IUltrasonicChannel> ActiveUltrasonicChannels
        {
            get { return UltrasonicChannels.Where(oneElem => ((IChannel)oneElem).IDAndNamesIsActive.Value); }
        }

        public IEnumerable<IRefractometerChannel> ActiveRefractometerChannels
        {
            get { return RefractometerChannels.Where(oneElem => ((IChannel)oneElem).IDAndNamesIsActive.Value); }
        }

        /// <summary>
        /// AsReadOnly keeps callers from casting the result back to a List and changing it.
        /// </summary>
        public IEnumerable<IProcessInput> ProcessInputs { get { return m_ProcessInputs.AsReadOnly(); } }

        public IEnumerable<IProcessOutput> ProcessOutputs { get { return m_ProcessOutputs.AsReadOnly(); } }

        public IEnumerable<IAnalyticCalibrationSampleContainer> AnalyticCalibrationSamples { get { return m_AnalyticCalibrationSampleContainers; } }

        public IChannel ParameterChannel { get; private set; }


        /// <summary>
        /// Fluid binding needs a writable setup and an arm setup to push the binding into.
        /// </summary>
        public bool SupportsFluidBinding { get { return !IsReadOnly && m_ArmFluxusSetup != null; } }

        public bool UpdateFluidBinding(IUserFluid fluid, string credentials)
        {
            if( !SupportsFluidBinding )
            {
                s_Log.LogError("Fluidbinding is not supported in this Setup");
                return false;
            }
            try
            {
                // A fluid that is not a UserFluid makes this cast throw, which the catch below
                // turns into a false result.
                Generated.Fluid generatedFluid = ((UserFluid)fluid).GeneratedFluid;
                // FireChanged is reached only when the arm setup reports success; a false result
                // returns without notifying.
                if( !m_ArmFluxusSetup.UpdateFluidBinding( generatedFluid, Device.SerialNumber.Value, credentials ) )
        
                    return false;

                FireChanged( EDeviceDataChangeAction.ChangedCurrentSetup );
            }
            catch (Exception e)
            {
                s_Log.LogError( "Error on updating fluid binding" + Environment.NewLine + e );
                return false;
            }
            return true;
        }

        public bool CalculateOptimalTransducerSetup(IUltrasonicChannel usChannel, out IOptimalTransducerPosition optimalTransducerPosition)
        {
            // Norm conditions are chosen in this order: HPI fluid, then analytics as the primary
            // result, then gas. A gas fluid measured for analytics uses the analytics conditions,
            // and a case matching none of them leaves this null.
            INormConditions stdConditions = null;
            if (usChannel.Fluid.LibraryFluid.IsHpi)
            {
                stdConditions = GlobalSetups.MainModes.StdHpiConditions;
            }
            else if (usChannel.PrimaryMeasureResult.Value == EPrimaryResultId.Analytics)
            {
                stdConditions = GlobalSetups.MainModes.StdAnalyticsConditions;
            }
            else if (usChannel.Fluid.LibraryFluid.IsGas)
            {
                stdConditions = GlobalSetups.MainModes.StdGasConditions;
            }
            
            PhysicalChannel physChannel = ((UltrasonicChannel) usChannel).GeneratedPhysicalChannel;

            // Without norm conditions, 20.0 and 1.0 are passed as temperature and pressure; the
            // lamb wave flag is true for every usage except InMeasurementAutomatic.
            var optTraPos = m_ArmFluxusSetup.CalculateOptimalTransducerSetup(Setup, physChannel, 
                usChannel.Transducer.SetupSensorToUse.Value == ETransducerSensorToUse.AsFoundByDevice, 
                GlobalSetups.Measuring.LambWaveZweiPunktNull.Value != EUsage.InMeasurementAutomatic,
                stdConditions == null ? 20.0 : stdConditions.Temperature.Value,
                stdConditions == null ? 1.0 : stdConditions.Pressure.Value
            );

            optimalTransducerPosition = new OptimalTransducerPosition(optTraPos, usChannel.WaveInjectorTypeEnum.Value,usChannel.HasTransducerBox.Value);

            // Reads the single byte as a boolean: any nonzero value gives true, zero gives false.
            return BitConverter.ToBoolean( new[]{ optTraPos.IsSensorAbstandValid }, 0 );
        }

        /// <summary>
        /// This method and the three below forward directly to the arm setup.
        /// </summary>
        public void UpdateConnectionTypeOnTransmission(EDeviceConnectionType connectionType)
        {
            m_ArmFluxusSetup.UpdateConnectionTypeOnTransmission(connectionType);
        }

        public void UpdateConnectionTypeOnReception(EDeviceConnectionType connectionType)
        {
            m_ArmFluxusSetup.UpdateConnectionTypeOnReception(connectionType);
        }

        public void UpdateHostTimeOnReception(DateTime time)
        {
            m_ArmFluxusSetup.UpdateHostTimeOnReception(time);
        }
        public void UpdateDeviceTimeOnReception(DateTime time)
        {
            m_ArmFluxusSetup.UpdateDeviceTimeOnReception(time);
        }
    }
}
