/*
 * Wraps one physical-channel setup block read from a byte buffer and maps it in both directions
 * between the raw marshalled structure and the generated PhysicalChannel object model. FromBuffer
 * checks that the header's used size fits inside the buffer. It then reads the structure that
 * follows the header and keeps it as the blob's only state. Update writes each section of a
 * PhysicalChannel into that structure in place through a private UpdateX helper, and GetData
 * builds a fresh PhysicalChannel by reading the same fields back through a matching GetX helper.
 * ToBuffer serializes the stored structure, so edits made by Update or
 * CalculateOptimalTransducerSetup appear only in output written after them.
 */
using LordeNo.Common;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common;
using LordeNo.DataSource.Common.Generated;
using System;
using System.Collections.Generic;
using System.Linq;
using DescAndHash = LordeNo.DataSource.Common.Generated.DescAndHash;
using InputLink = LordeNo.DataSource.Common.Generated.InputLink;
using PhysicalChannel = LordeNo.DataSource.Common.Generated.PhysicalChannel;
using PhysicalChannelBTU = LordeNo.DataSource.Common.Generated.PhysicalChannelBTU;
using PhysicalChannelBTUTempDiffLowCut = LordeNo.DataSource.Common.Generated.PhysicalChannelBTUTempDiffLowCut;
using PhysicalChannelCorrections = LordeNo.DataSource.Common.Generated.PhysicalChannelCorrections;
using PhysicalChannelCorrectionsChannelWeighting = LordeNo.DataSource.Common.Generated.PhysicalChannelCorrectionsChannelWeighting;
using PhysicalChannelCorrectionsLwtPipeWallCalibration = LordeNo.DataSource.Common.Generated.PhysicalChannelCorrectionsLwtPipeWallCalibration;
using PhysicalChannelCorrectionsMultiPointCalibration = LordeNo.DataSource.Common.Generated.PhysicalChannelCorrectionsMultiPointCalibration;
using PhysicalChannelCorrectionsMultiPointCalibrationPoint = LordeNo.DataSource.Common.Generated.PhysicalChannelCorrectionsMultiPointCalibrationPoint;
using PhysicalChannelCorrectionsPreProfileCalibration = LordeNo.DataSource.Common.Generated.PhysicalChannelCorrectionsPreProfileCalibration;
using PhysicalChannelDamping = LordeNo.DataSource.Common.Generated.PhysicalChannelDamping;
using PhysicalChannelDisturb = LordeNo.DataSource.Common.Generated.PhysicalChannelDisturb;
using PhysicalChannelFallBack = LordeNo.DataSource.Common.Generated.PhysicalChannelFallBack;
using PhysicalChannelFlow = LordeNo.DataSource.Common.Generated.PhysicalChannelFlow;
using PhysicalChannelFluid = LordeNo.DataSource.Common.Generated.PhysicalChannelFluid;
using PhysicalChannelFluidFallBacks = LordeNo.DataSource.Common.Generated.PhysicalChannelFluidFallBacks;
using PhysicalChannelGeometry = LordeNo.DataSource.Common.Generated.PhysicalChannelGeometry;
using PhysicalChannelHPI = LordeNo.DataSource.Common.Generated.PhysicalChannelHPI;
using PhysicalChannelID = LordeNo.DataSource.Common.Generated.PhysicalChannelID;
using PhysicalChannelInline = LordeNo.DataSource.Common.Generated.PhysicalChannelInline;
using PhysicalChannelInputLinkage = LordeNo.DataSource.Common.Generated.PhysicalChannelInputLinkage;
using PhysicalChannelMiscSetups = LordeNo.DataSource.Common.Generated.PhysicalChannelMiscSetups;
using PhysicalChannelNoiseTrek = LordeNo.DataSource.Common.Generated.PhysicalChannelNoiseTrek;
using PhysicalChannelnames = LordeNo.DataSource.Common.Generated.PhysicalChannelnames;
using PhysicalChannelOverrideUsage_ENUM = LordeNo.DataSource.Common.Generated.PhysicalChannelOverrideUsage_ENUM;
using PhysicalChannelPipe = LordeNo.DataSource.Common.Generated.PhysicalChannelPipe;
using PhysicalChannelProfileCorr = LordeNo.DataSource.Common.Generated.PhysicalChannelProfileCorr;
using PhysicalChannelRemoteActionLinkage = LordeNo.DataSource.Common.Generated.PhysicalChannelRemoteActionLinkage;
using PhysicalChannelSensorMounting = LordeNo.DataSource.Common.Generated.PhysicalChannelTransducerMounting;
using PhysicalChannelSensorSetup = LordeNo.DataSource.Common.Generated.PhysicalChannelTransducerSetup;
using PhysicalChannelSensorUsed = LordeNo.DataSource.Common.Generated.PhysicalChannelTransducerUsed;
using PhysicalChannelSetpoint = LordeNo.DataSource.Common.Generated.PhysicalChannelSetpoint;
using PhysicalChannelSignal = LordeNo.DataSource.Common.Generated.PhysicalChannelSignal;
using PhysicalChannelSignalGain = LordeNo.DataSource.Common.Generated.PhysicalChannelSignalGain;
using PhysicalChannelSignalPSD = LordeNo.DataSource.Common.Generated.PhysicalChannelSignalPipeSignalDetection;
using PhysicalChannelSignalThresholds = LordeNo.DataSource.Common.Generated.PhysicalChannelSignalThresholds;
using PhysicalChannelSignalWindowCorr = LordeNo.DataSource.Common.Generated.PhysicalChannelSignalWindowCorr;
using PhysicalChannelTransducer = LordeNo.DataSource.Common.Generated.PhysicalChannelTransducer;
using PhysicalChannelWaveInjector = LordeNo.DataSource.Common.Generated.PhysicalChannelWaveInjector;
using Range = LordeNo.DataSource.Common.Generated.Range;
using Coat = LordeNo.DataSource.Common.Generated.Coat;
using tBI_PhysChannelSetup = LordeNo.DataSource.ArmFluxus.Raw.tBI_PhysChannelSetup;
using PhysicalChannelTransducerMounting = LordeNo.DataSource.Common.Generated.PhysicalChannelTransducerMounting;

namespace LordeNo.DataSource.ArmFluxus
{
    /// <summary>
    /// Holds the raw setup for one physical channel alongside the header kept by ChannelBlob.
    /// Instances are created only through FromBuffer because the constructor is private, so every
    /// object starts from a block that passed the size check there.
    /// </summary>
    internal class PhysicalChannelBlob : ChannelBlob
    {
        /// <summary>
        /// The decoded channel setup. Every UpdateX helper writes into it by ref and every GetX
        /// helper reads from it, so this one structure is both the source for GetData and the
        /// payload that ToBuffer writes out.
        /// </summary>
        private tBI_PhysChannelSetup m_PhysicalChannelSetup;

        /// <summary>
        /// Passes the header to the base class and keeps the setup structure that FromBuffer has
        /// already filled; nothing is parsed here.
        /// </summary>
        private PhysicalChannelBlob(BlobHeader header, ref tBI_PhysChannelSetup physicalChannelSetup, byte[] buffer, int offset)
            : base(header)
        {
            this.m_PhysicalChannelSetup = physicalChannelSetup;
        }

        /// <summary>
        /// Returns null instead of throwing when the block would run past the end of the buffer, so
        /// callers must check the result before using it.
        /// </summary>
        public static PhysicalChannelBlob FromBuffer(BlobHeader header, byte[] buffer, int offset)
        {
            // The block starts at offset, its data begins BlobHeader.DataOffset bytes later and
            // spans header.UsedSize bytes. For example, with a 300-byte buffer, offset 250 and
            // DataOffset plus UsedSize totalling 80, the end at 330 exceeds 300 and null is
            // returned.
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
                return null;

            // The structure is created empty and then filled by Marshalling.ReadStructure from the
            // position just past the header, so header bytes are never read into the setup.
            var physicalChannelSetup = new tBI_PhysChannelSetup();
            Marshalling.ReadStructure(buffer, offset + BlobHeader.DataOffset, ref physicalChannelSetup);

            return new PhysicalChannelBlob(header, ref physicalChannelSetup, buffer, offset);
        }

        /// <summary>
        /// Delegates to the inherited overload that serializes a given structure and passes it the
        /// current setup, so every change made through Update since FromBuffer is included; the
        /// returned int comes from that overload.
        /// </summary>
        public override int ToBuffer(byte[] buffer, int offset)
        {
            return ToBuffer(m_PhysicalChannelSetup, buffer, offset);
        }

        /// <summary>
        /// Reads the fluid fallback property bits straight from the raw setup. UpdateFluid writes
        /// the same field from PhysicalChannelFluid.PropertyBits, so this reflects the last Update.
        /// </summary>
        public uint PropertyBits
        {
            get { return this.m_PhysicalChannelSetup.Fluid.FallbackValues.PropertyBits; }
        }

        /// <summary>
        /// True when GetBit reports mask 1u as not set in the primary result InfoOptBits. The value
        /// follows whatever UpdatePrimaryResultAndUnits last wrote there.
        /// </summary>
        public bool AdjustmentNeeded
        {
            get { return !GetBit(this.m_PhysicalChannelSetup.PrimaryMRandUnits.InfoOptBits, 1u); }
        }

        /// <summary>
        /// Optionally merges a PhysicalChannel into the stored setup and then hands that setup to
        /// ArmFluxChecker.CalculateTransducerDistance, so the calculation sees the caller's latest
        /// values rather than those read from the buffer.
        /// </summary>
        public ArmFluxChecker.StreckenCalcResults CalculateOptimalTransducerSetup(PhysicalChannel physicalChannel, ref ArmFluxChecker.UserSubstancesToSubstanceHandlerContainer userSubstanceContainer, bool usedTransducer, bool isLambWave20, double normTemperature, double normPressure)
        {
            // A null channel skips the merge and the calculation uses the setup as it stands. A
            // non-null channel changes the blob permanently, so a later ToBuffer or GetData also
            // reflects the merged values, not only this calculation.
            if(physicalChannel != null)
            {
                this.Update(physicalChannel);
            }
            // userSubstanceContainer is passed on by ref, so any change the checker makes to it
            // reaches the caller. The remaining arguments are forwarded unchanged.
            return ArmFluxChecker.CalculateTransducerDistance(this.m_PhysicalChannelSetup, ref userSubstanceContainer, usedTransducer, isLambWave20, normTemperature, normPressure);                
        }

        /// <summary>
        /// Copies every section of the PhysicalChannel into the raw setup, one helper per section.
        /// The helpers shown in this class read their section's members without null checks, so
        /// those sections must be present or a NullReferenceException stops the update partway,
        /// with earlier sections already written.
        /// </summary>
        public void Update(PhysicalChannel physicalChannel)
        {
            UpdateIDAndNames(ref m_PhysicalChannelSetup.ChannelID, ref m_PhysicalChannelSetup.ChannelNameAndTagStrings, physicalChannel.IDandNames);
            UpdatePrimaryResultAndUnits(ref m_PhysicalChannelSetup.PrimaryMRandUnits, physicalChannel.PrimaryResultAndUnits);
            UpdateDampings(ref m_PhysicalChannelSetup.Damping, physicalChannel.Dampings);
            UpdateRemoteActions(ref m_PhysicalChannelSetup.RemoteActionsLinkage, physicalChannel.RemoteActions);
            UpdateAlarms(ref m_PhysicalChannelSetup.LimitValueDetect, physicalChannel.Alarms);
            // UpdateGeometry writes Geometry.Params_0_ into GeometryParams[0], and UpdatePipe then
            // overwrites that slot with Pipe.OuterDiameter. When the two differ, the pipe value is
            // kept, and swapping these two calls would change which value is stored.
            UpdateGeometry(ref m_PhysicalChannelSetup.PipeGeometry, physicalChannel.Geometry);
            UpdatePipe(ref m_PhysicalChannelSetup, physicalChannel.Pipe);
            UpdateInline(ref m_PhysicalChannelSetup.InlineSensor, physicalChannel.Inline);
            UpdateDisturb(ref m_PhysicalChannelSetup.DisturbSource, physicalChannel.Disturb);
            // Helpers whose data is spread over several sub-structures, such as transducer, wave
            // injector, signal, corrections, flow and BTU, receive the whole setup by ref instead
            // of a single member.
            UpdateTransducer(ref m_PhysicalChannelSetup, physicalChannel.Transducer);
            UpdateWaveInjector(ref m_PhysicalChannelSetup, physicalChannel.WaveInjector);
            UpdateFluid(ref m_PhysicalChannelSetup.Fluid, physicalChannel.Fluid);
            UpdateSignal(ref this.m_PhysicalChannelSetup, physicalChannel.Signal);
            UpdateProfileCorr(ref m_PhysicalChannelSetup.ProfileCorr, physicalChannel.ProfileCorr);
            UpdateCorrections(ref m_PhysicalChannelSetup, physicalChannel.Corrections);
            UpdateFlow(ref this.m_PhysicalChannelSetup, physicalChannel.Flow);
            UpdateNoiseTrek(ref m_PhysicalChannelSetup.NoiseTrek, physicalChannel.NoiseTrek);
            UpdateInputLinks(ref m_PhysicalChannelSetup.InputsLinkage, physicalChannel.InputLinkage);
            UpdateBTU(ref m_PhysicalChannelSetup, physicalChannel.BTU);
            UpdateOverrideUsageEnum(ref m_PhysicalChannelSetup.ConfigFlags, physicalChannel.OverrideUsage_ENUM);
            UpdateMiscSetup(ref m_PhysicalChannelSetup.MiscSetups, physicalChannel.MiscSetups);
            UpdateHPI(ref m_PhysicalChannelSetup.HPISetups, physicalChannel.HPI);
        }

        public PhysicalChannel GetData()
        {
            // Builds a new PhysicalChannel on each call from the current raw setup, mirroring
            // Update section by section. Geometry.Params_0_ and Pipe.OuterDiameter are both read
            // from PipeGeometry.GeometryParams[0], so they always come back equal.
            return new PhysicalChannel()
            {
                IDandNames = GetIDAndNames(ref m_PhysicalChannelSetup.ChannelID, ref m_PhysicalChannelSetup.ChannelNameAndTagStrings),
                PrimaryResultAndUnits = GetPrimaryResultAndUnits(ref m_PhysicalChannelSetup.PrimaryMRandUnits),
                Dampings = GetDampings(ref m_PhysicalChannelSetup.Damping),
                RemoteActions = GetRemoteActions(ref m_PhysicalChannelSetup.RemoteActionsLinkage),
                Alarms = GetAlarms(ref m_PhysicalChannelSetup.LimitValueDetect),
                Geometry = GetGeometry(ref m_PhysicalChannelSetup.PipeGeometry),
                Pipe = GetPipe(ref m_PhysicalChannelSetup.PipeGeometry, ref m_PhysicalChannelSetup.PipeLayers),
                Inline = GetInline(),
                Disturb = GetDisturb(),
                Transducer = GetTransducer(ref m_PhysicalChannelSetup),
                WaveInjector = GetWaveInjector(ref m_PhysicalChannelSetup.WaveInjector),
                Fluid = GetFluid(ref m_PhysicalChannelSetup.Fluid),
                Signal = GetSignal(ref m_PhysicalChannelSetup),
                ProfileCorr = GetProfileCorr(ref m_PhysicalChannelSetup.ProfileCorr),
                Corrections = GetCorrections(ref m_PhysicalChannelSetup),
                Flow = GetFlow(ref m_PhysicalChannelSetup),
                NoiseTrek = GetNoiseTrek(ref m_PhysicalChannelSetup.NoiseTrek),
                InputLinkage = GetInputLinkage(ref m_PhysicalChannelSetup.InputsLinkage),
                BTU = GetBTU(ref m_PhysicalChannelSetup),
                OverrideUsage_ENUM = GetOverrideUsageEnum(ref m_PhysicalChannelSetup.ConfigFlags),
                MiscSetups = GetMiscSetup(ref m_PhysicalChannelSetup.MiscSetups),
                HPI = GetHpiSetup(ref m_PhysicalChannelSetup)
            };
        }

        /// <summary>
        /// Copies the geometry identifiers, description and option bits, and writes parameter
        /// indices 0 to 3, narrowing each parameter from double to float.
        /// </summary>
        private static void UpdateGeometry(ref tBI_PipeGeometry raw, PhysicalChannelGeometry geometry)
        {
            raw.GeometryOptBits = geometry.OptBits;
            raw.DasaPipeID = geometry.DasaPipeID;
            raw.GeometryID = geometry.ID;
            raw.PipeDesc = geometry.PipeDesc;
            // The double-to-float cast keeps about seven significant digits, so 114.300000001 is
            // stored as 114.3.
            raw.GeometryParams[0] = (float)geometry.Params_0_;
            raw.GeometryParams[1] = (float)geometry.Params_1_;
            raw.GeometryParams[2] = (float)geometry.Params_2_;
            raw.GeometryParams[3] = (float)geometry.Params_3_;
        }

        /// <summary>
        /// Reverse of UpdateGeometry. The floats widen back to double, so a value rounded on the
        /// way in returns in its rounded form: 0.1 comes back as 0.100000001490116.
        /// </summary>
        private static PhysicalChannelGeometry GetGeometry(ref tBI_PipeGeometry raw)
        {
            PhysicalChannelGeometry geometry = new PhysicalChannelGeometry
            {
                OptBits = raw.GeometryOptBits,
                DasaPipeID = raw.DasaPipeID,
                ID = raw.GeometryID,
                PipeDesc = raw.PipeDesc,
                Params_0_ = raw.GeometryParams[0],
                Params_1_ = raw.GeometryParams[1],
                Params_2_ = raw.GeometryParams[2],
                Params_3_ = raw.GeometryParams[3]
            };
            return geometry;
        }

        /// <summary>
        /// Receives the whole setup because the outer diameter lives in PipeGeometry while
        /// roughness and the layers live in PipeLayers.
        /// </summary>
        private static void UpdatePipe(ref tBI_PhysChannelSetup raw, PhysicalChannelPipe pipe)
        {
            // isUseTypicalRoughness is negated before it goes into mask 1u, and GetPipe negates
            // the Bool32ToBool result again. A true flag therefore round-trips as a mask that
            // Bool32ToBool reports false.
            raw.PipeLayers.InfoOptBits = BoolToBool32(raw.PipeLayers.InfoOptBits, !pipe.isUseTypicalRoughness, 1u);
            raw.PipeGeometry.GeometryParams[0] = (float)pipe.OuterDiameter;
            raw.PipeLayers.Roughness = (float)pipe.Roughness;
            // The four material layers share one layout and one helper. Wall maps to the raw
            // PipeWall layer, while Coating, Lining1 and Lining2 map to raw layers of the same
            // name.
            UpdateCoat(ref raw.PipeLayers.Coating, pipe.Coating);
            UpdateCoat(ref raw.PipeLayers.PipeWall, pipe.Wall);
            UpdateCoat(ref raw.PipeLayers.Lining1, pipe.Lining1);
            UpdateCoat(ref raw.PipeLayers.Lining2, pipe.Lining2);
        }

        /// <summary>
        /// Writes one material layer. The enable flag goes through BoolToBool8, and the thickness
        /// and fallback material data are narrowed to float.
        /// </summary>
        private static void UpdateCoat(ref tBI_MaterialLayer rawMaterialLayer, Coat coat)
        {
            rawMaterialLayer.Enabled = BoolToBool8(coat.isEnabled);
            rawMaterialLayer.Thickness = (float)coat.Thickness;
            rawMaterialLayer.FallbackValues.SoundSpeed = (float)coat.Soundspeed;
            rawMaterialLayer.FallbackValues.Roughness = (float)coat.Roughness;
            rawMaterialLayer.FallbackValues.PropertyBits = coat.PropertyBits;
            rawMaterialLayer.FallbackValues.Damping = (float)coat.Damping;
            // coat.Item is cast to DescAndHash. An Item of another type throws
            // InvalidCastException here, after the other fields of this layer have already been
            // written.
            UpdateDescAndHash(ref rawMaterialLayer.FallbackValues.DescAndHash, (DescAndHash)coat.Item);
        }

        /// <summary>
        /// Needs both the geometry, for OuterDiameter in GeometryParams[0], and the layers. The
        /// roughness flag is read back negated to undo UpdatePipe.
        /// </summary>
        private static PhysicalChannelPipe GetPipe(ref tBI_PipeGeometry rawGeo, ref tBI_PipeLayers raw)
        {
            PhysicalChannelPipe pipe = new PhysicalChannelPipe
            {
                isUseTypicalRoughness = !Bool32ToBool(raw.InfoOptBits, 1u),
                Wall = GetCoat(ref raw.PipeWall),
                Coating = GetCoat(ref raw.Coating),
                Lining1 = GetCoat(ref raw.Lining1),
                Lining2 = GetCoat(ref raw.Lining2),
                OuterDiameter = rawGeo.GeometryParams[0],
                Roughness = raw.Roughness
            };
            return pipe;
        }

        private static void UpdateInline(ref tBI_InlineSensor raw, PhysicalChannelInline inline)
        {
        }

        private static PhysicalChannelInline GetInline()
        {
            return new PhysicalChannelInline();
        }

        private static void UpdateDisturb(ref tBI_DisturbSource raw, PhysicalChannelDisturb disturb)
        {
        }

        private static PhysicalChannelDisturb GetDisturb()
        {
            return new PhysicalChannelDisturb();
        }

        /// <summary>
        /// Fills four raw transducer blocks from the matching PhysicalChannelTransducer parts:
        /// setup, used sensor, mounting and fallbacks. All four parts and Setup.Name are read
        /// without checks, so each must be non-null.
        /// </summary>
        private static void UpdateTransducer(ref tBI_PhysChannelSetup raw, PhysicalChannelTransducer transducer)
        {
            string name = transducer.Setup.Name;
            // The name is cut to its first seven characters before it is written. "ABCDEFGHIJ"
            // becomes "ABCDEFG", while shorter names pass unchanged.
            name = (name.Length > 7) ? name.Substring(0, 7) : name;
            raw.SensorToUse.InfoOptBits = transducer.Setup.InfoOptBits;
            // The sensor choice is stored as its raw integer through the AsIntXX member.
            // GetTransducer reads it back the same way.
            raw.SensorToUse.SensorToUse.AsIntXX = transducer.Setup.Use_ENUM;
            // Type is narrowed to a byte, so in the default unchecked context only the low eight
            // bits survive. For example, 258 is stored as 2.
            raw.SensorToUse.TransType = (byte)transducer.Setup.Type;
            raw.SensorToUse.TransDesc = transducer.Setup.Desc;
            StringToAnsiArray(name, ref raw.SensorToUse.TransName);

            raw.SensorUsed.InfoOptBits = transducer.Used.InfoOptBits;
            // The serial number is written through StringToAnsiArray into the fixed raw array, and
            // GetTransducer reads it back with ArrayToString.
            StringToAnsiArray(transducer.Used.SerialNumber, ref raw.SensorUsed.SerialNumber);
            raw.SensorUsed.SensorClass = (byte)transducer.Used.SensorClass;
            raw.SensorUsed.NominalFrequency = (UInt32)transducer.Used.NomFrequency;
            raw.SensorUsed.MaterialDesc = transducer.Used.Desc;
            raw.SensorUsed.PiezoAngle_deg = (float)transducer.Used.Angle;
            raw.SensorUsed.SoundSpeed = (float)transducer.Used.Soundspeed;
            raw.SensorUsed.SoundPathLength = (float)transducer.Used.PathLength;
            raw.SensorUsed.EdgeOffset = (float)transducer.Used.EdgeOffset;

            raw.SensorMount.InfoOptBits = transducer.Mounting.InfoOptBits;
            raw.SensorMount.InfoOptBits = transducer.Mounting.InfoOptBits;
            raw.SensorMount.SoundPathDeviation = (float)transducer.Mounting.SoundPathDeviation;
            raw.SensorMount.AxisDeviation = (float)transducer.Mounting.AxisDeviation;
            raw.SensorMount.CompassAngle_deg = (float)transducer.Mounting.CompassAngle;
            raw.SensorMount.Distance = (float)transducer.Mounting.Distance;
            raw.SensorMount.SoundPathsNumber = transducer.Mounting.SoundPathsNumber;
            raw.SensorMount.AddCableLength = (float)transducer.Mounting.AddCableLength;

            // The generic fallback fields map by position: Data_1 is the piezo angle, Data_2 and
            // Data_3 are the minimum and maximum sound speed, Data_4 is the sound path length,
            // Data_5 is the edge offset and Data_6 is the tolerance. GetTransducer uses the same
            // pairing in reverse.
            raw.SensorFallbackValues.InfoOptBits = transducer.FallBacks.InfoOptBits;
            raw.SensorFallbackValues.TransDesc = transducer.FallBacks.Desc;
            raw.SensorFallbackValues.PiezoAngle_deg = (float)transducer.FallBacks.Data_1;
            raw.SensorFallbackValues.SoundSpeedMin = (float)transducer.FallBacks.Data_2;
            raw.SensorFallbackValues.SoundSpeedMax = (float)transducer.FallBacks.Data_3;
            raw.SensorFallbackValues.SoundPathLength = (float)transducer.FallBacks.Data_4;
            raw.SensorFallbackValues.EdgeOffset = (float)transducer.FallBacks.Data_5;
            raw.SensorFallbackValues.Tolerance_ns = transducer.FallBacks.Data_6;
        }

        /// <summary>
        /// Rebuilds the four transducer parts from the raw blocks. A name longer than seven
        /// characters was cut before storage, so it comes back shortened.
        /// </summary>
        private static PhysicalChannelTransducer GetTransducer(ref tBI_PhysChannelSetup raw)
        {
            return new PhysicalChannelTransducer
            {
                Setup = new PhysicalChannelTransducerSetup
                {
                    InfoOptBits = raw.SensorToUse.InfoOptBits,
                    Use_ENUM = raw.SensorToUse.SensorToUse.AsIntXX,
                    Type = raw.SensorToUse.TransType,
                    Desc = raw.SensorToUse.TransDesc,
                    Name = ArrayToString(raw.SensorToUse.TransName)
                },
                Used = new PhysicalChannelTransducerUsed
                {

                    InfoOptBits = raw.SensorUsed.InfoOptBits,
                    SerialNumber = ArrayToString(raw.SensorUsed.SerialNumber),
                    SensorClass = raw.SensorUsed.SensorClass,
                    NomFrequency = raw.SensorUsed.NominalFrequency,
                    Desc = raw.SensorUsed.MaterialDesc,
                    Angle = raw.SensorUsed.PiezoAngle_deg,
                    Soundspeed = raw.SensorUsed.SoundSpeed,
                    PathLength = raw.SensorUsed.SoundPathLength,
                    EdgeOffset = raw.SensorUsed.EdgeOffset

                },
                Mounting = new PhysicalChannelTransducerMounting
                {
                    InfoOptBits = raw.SensorMount.InfoOptBits,
                    SoundPathDeviation = raw.SensorMount.SoundPathDeviation,
                    AxisDeviation = raw.SensorMount.AxisDeviation,
                    CompassAngle = raw.SensorMount.CompassAngle_deg,
                    Distance = raw.SensorMount.Distance,
                    SoundPathsNumber = raw.SensorMount.SoundPathsNumber,
                    AddCableLength = raw.SensorMount.AddCableLength
                },
                FallBacks = new PhysicalChannelTransducerFallBacks
                {
                    InfoOptBits = raw.SensorFallbackValues.InfoOptBits,
                    Desc = raw.SensorFallbackValues.TransDesc,
                    Data_1 = raw.SensorFallbackValues.PiezoAngle_deg,
                    Data_2 = raw.SensorFallbackValues.SoundSpeedMin,
                    Data_3 = raw.SensorFallbackValues.SoundSpeedMax,
                    Data_4 = raw.SensorFallbackValues.SoundPathLength,
                    Data_5 = raw.SensorFallbackValues.EdgeOffset,
                    Data_6 = raw.SensorFallbackValues.Tolerance_ns
                }
            };
        }

        /// <summary>
        /// Stores the injector type as its raw integer through AsIntXX and the sensor box flag
        /// through BoolToBool8.
        /// </summary>
        private static void UpdateWaveInjector(ref tBI_PhysChannelSetup raw, PhysicalChannelWaveInjector channelWaveInjector)
        {
            raw.WaveInjector.WIJType.AsIntXX = channelWaveInjector.Type_ENUM;
            raw.WaveInjector.WithSensorBox = BoolToBool8(channelWaveInjector.WithSensorBox);
        }

        /// <summary>
        /// WithSensorBoxSpecified is always set to true, so the boolean is marked as present even
        /// when it is false.
        /// </summary>
        private static PhysicalChannelWaveInjector GetWaveInjector(ref tBI_WaveInjector raw)
        {
            PhysicalChannelWaveInjector waveInjector = new PhysicalChannelWaveInjector
            {
                Type_ENUM = raw.WIJType.AsIntXX,
                WithSensorBox = Bool8ToBool(raw.WithSensorBox),
                WithSensorBoxSpecified = true
            };
            return waveInjector;
        }

        /// <summary>
        /// Copies the fluid state and fallback material data into the raw fluid block, narrowing
        /// each double to float. FallBacks and MultiFluidDescs are read without checks, so both
        /// must be non-null.
        /// </summary>
        private static void UpdateFluid(ref tBI_Fluid raw, PhysicalChannelFluid fluid)
        {
            raw.InfoOptBits = fluid.InfoOptBits;
            raw.FallbackValues.PropertyBits = fluid.PropertyBits;
            raw.FallbackValues.SoundSpeedMin = (float)fluid.FallBacks.SoundSpeedMIN;
            raw.FallbackValues.SoundSpeedMax = (float)fluid.FallBacks.SoundSpeedMAX;
            raw.FallbackValues.Density = (float)fluid.FallBacks.Density;
            raw.FallbackValues.KinViscosity = (float)fluid.FallBacks.Viscocity;
            raw.FallbackValues.Damping = (float)fluid.FallBacks.Damping;
            raw.FallbackValues.GasCompFactor = (float)fluid.FallBacks.GasCompFactor;
            raw.Temperature = (float)fluid.Temperature;
            raw.TemperatureAux = (float)fluid.TemperatureAux;
            raw.Pressure = (float)fluid.Pressure;
            raw.PressureAux = (float)fluid.PressureAux;
            // Concentration goes into the raw KNZDefaultVal field. SelectedAnalytics is cast to
            // tKnzResultIs, and GetFluid casts it back to a byte.
            raw.KNZDefaultVal = (float)fluid.Concentration;
            raw.AnalyticSelector = (tKnzResultIs)fluid.SelectedAnalytics;

            // fluid.Item is cast to DescAndHash. A different type throws InvalidCastException
            // after all the scalar fields above have been written.
            UpdateDescAndHash(ref raw.FallbackValues.DescAndHash, (DescAndHash)fluid.Item);
            // The loop length comes from the raw array, not from the object. MultiFluidDescs.Items
            // therefore needs at least that many entries: extra entries are ignored, and a shorter
            // array throws IndexOutOfRangeException after the earlier slots are written.
            for (int i = 0; i < raw.MultiFluidDesc.Count(); i++)
            {
                UpdateDescAndHash(ref raw.MultiFluidDesc[i], (DescAndHash)fluid.MultiFluidDescs.Items[i]);
            }
        }

        /// <summary>
        /// Builds the fluid object from the raw block. MultiFluidDescs gets exactly one item per
        /// raw slot, so an object returned here always has the length that UpdateFluid iterates
        /// over.
        /// </summary>
        private static PhysicalChannelFluid GetFluid(ref tBI_Fluid raw)
        {
            var fluid = new PhysicalChannelFluid();

            fluid.InfoOptBits = raw.InfoOptBits;
            fluid.PropertyBits = raw.FallbackValues.PropertyBits;
            fluid.FallBacks = new PhysicalChannelFluidFallBacks
            {
                SoundSpeedMIN = raw.FallbackValues.SoundSpeedMin,
                SoundSpeedMAX = raw.FallbackValues.SoundSpeedMax,
                Density = raw.FallbackValues.Density,
                Viscocity = raw.FallbackValues.KinViscosity,
                Damping = raw.FallbackValues.Damping,
                GasCompFactor = raw.FallbackValues.GasCompFactor
            };
            fluid.Item = GetDescAndHash(ref raw.FallbackValues.DescAndHash);
            fluid.Temperature = raw.Temperature;
            fluid.TemperatureAux = raw.TemperatureAux;
            fluid.Pressure = raw.Pressure;
            fluid.PressureAux = raw.PressureAux;
            fluid.Concentration = raw.KNZDefaultVal;
            fluid.MultiFluidDescs = new PhysicalChannelFluidMultiFluidDescs();
            fluid.MultiFluidDescs.Items = new DescAndHash[raw.MultiFluidDesc.Count()];
            // The raw analytic selector is narrowed to a byte, and the following Specified flag
            // marks it as present.
            fluid.SelectedAnalytics = (byte)raw.AnalyticSelector;
            fluid.SelectedAnalyticsSpecified = true;

            for (int i = 0; i < fluid.MultiFluidDescs.Items.Count(); i++)
            {
                fluid.MultiFluidDescs.Items[i] = GetDescAndHash(ref raw.MultiFluidDesc[i]);
            }

            return fluid;
        }

        /// <summary>
        /// Writes four signal sub-blocks: pipe signal detection, gain limit, window correction and
        /// user thresholds. Each receives its InfoOptBits, a usage value cast to tEnumUsage and its
        /// own parameters.
        /// </summary>
        private static void UpdateSignal(ref tBI_PhysChannelSetup raw, PhysicalChannelSignal signal)
        {
            raw.PSD.InfoOptBits = signal.PipeSignalDetection.InfoOptBits;
            raw.PSD.Usage = (tEnumUsage)signal.PipeSignalDetection.Usage_enum;
            raw.PSD.ThresholdAbs = (float)signal.PipeSignalDetection.ThresholdAbs;
            raw.PSD.ThresholdRel = (float)signal.PipeSignalDetection.ThresholdRel;
            raw.GainLimit.InfoOptBits = signal.Gain.InfoOptBits;
            raw.GainLimit.Usage = (tEnumUsage)signal.Gain.Usage_enum;
            // GainToInvalid is cast to uint, so a negative source value wraps in the default
            // unchecked context. For example, -1 is stored as 4294967295.
            raw.GainLimit.GainToInvalid = (uint)signal.Gain.GainToInvalid;

            raw.DSPWindowCorr.InfoOptBits = signal.WindowCorr.InfoOptBits;
            raw.DSPWindowCorr.Usage = (tEnumUsage)signal.WindowCorr.Usage;
            raw.DSPWindowCorr.Factor = (float)signal.WindowCorr.Factor;

            raw.DSPUserThresholds.InfoOptBits = signal.Thresholds.InfoOptBits;
            raw.DSPUserThresholds.Usage = (tEnumUsage)signal.Thresholds.Usage_enum;
            // BU, BL, FU and FL fill BackUpper, BackLower, FrontUpper and FrontLower without any
            // conversion, and GetSignal maps them back the same way.
            raw.DSPUserThresholds.Thresholds.BackUpper = signal.Thresholds.BU;
            raw.DSPUserThresholds.Thresholds.BackLower = signal.Thresholds.BL;
            raw.DSPUserThresholds.Thresholds.FrontUpper = signal.Thresholds.FU;
            raw.DSPUserThresholds.Thresholds.FrontLower = signal.Thresholds.FL;
        }

        /// <summary>
        /// Mirror of UpdateSignal. Each usage value is narrowed from tEnumUsage to a byte, and the
        /// thresholds and factors are copied as they are stored.
        /// </summary>
        private static PhysicalChannelSignal GetSignal(ref tBI_PhysChannelSetup raw)
        {
            var signal = new PhysicalChannelSignal
            {
                PipeSignalDetection = new PhysicalChannelSignalPSD
                                          {
                                              InfoOptBits = raw.PSD.InfoOptBits,
                                              Usage_enum = (byte)raw.PSD.Usage,
                                              ThresholdAbs = raw.PSD.ThresholdAbs,
                                              ThresholdRel = raw.PSD.ThresholdRel
                                          },
                Gain = new PhysicalChannelSignalGain
                {
                    InfoOptBits = raw.GainLimit.InfoOptBits,
                    Usage_enum = (byte)raw.GainLimit.Usage,
                    GainToInvalid = raw.GainLimit.GainToInvalid
                },
                WindowCorr = new PhysicalChannelSignalWindowCorr
                {
                    InfoOptBits = raw.DSPWindowCorr.InfoOptBits,
                    Usage = (byte)raw.DSPWindowCorr.Usage,
                    Factor = raw.DSPWindowCorr.Factor
                },
                Thresholds = new PhysicalChannelSignalThresholds
                {
                    InfoOptBits = raw.DSPUserThresholds.InfoOptBits,
                    Usage_enum = (byte)raw.DSPUserThresholds.Usage,
                    BU = raw.DSPUserThresholds.Thresholds.BackUpper,
                    BL = raw.DSPUserThresholds.Thresholds.BackLower,
                    FU = raw.DSPUserThresholds.Thresholds.FrontUpper,
                    FL = raw.DSPUserThresholds.Thresholds.FrontLower
                }
            };
            return signal;
        }

        /// <summary>
        /// Writes the profile correction usage, the interpolation type, the two Reynolds limits,
        /// K_Laminar, eight coefficients and the disturbance source distance.
        /// </summary>
        private static void UpdateProfileCorr(ref tBI_ProfileCorr raw, PhysicalChannelProfileCorr profileCorr)
        {
            raw.InfoOptBits = profileCorr.InfoOptBits;
            raw.Usage = (tEnumUsage)profileCorr.Usage_enum;
            // The interpolation type goes into the union's Set member. The coefficients always go
            // into the SinCosParams view of InterpolationParams, whatever type is chosen, and
            // indices 0 to 7 are written, so LTI_Coeffs needs eight slots.
            raw.LTIParams.LTI_TypeOfInterpolation.Union1.Set = (LTI_TypeOfInterpolation_t)profileCorr.TypeOfInterpolation_ENUM;
            // Reynold_laminar fills the upper laminar limit ReynLaminarMax and Reynold_turbolent
            // fills the lower turbulent limit ReynTurbulentMin, both narrowed to float.
            raw.LTIParams.ReynLaminarMax = (float)profileCorr.Reynold_laminar;
            raw.LTIParams.ReynTurbulentMin = (float)profileCorr.Reynold_turbolent;
            raw.LTIParams.InterpolationParams.SinCosParams.K_Laminar = profileCorr.K_Laminar;
            raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[0] = profileCorr.LT_Coeffs_0_;
            raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[1] = profileCorr.LT_Coeffs_1_;
            raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[2] = profileCorr.LT_Coeffs_2_;
            raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[3] = profileCorr.LT_Coeffs_3_;
            raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[4] = profileCorr.LT_Coeffs_4_;
            raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[5] = profileCorr.LT_Coeffs_5_;
            raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[6] = profileCorr.LT_Coeffs_6_;
            raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[7] = profileCorr.LT_Coeffs_7_;
            raw.DisturbSourceDistance = (float)profileCorr.DisturbSourceDistance;
        }

        /// <summary>
        /// Mirror of UpdateProfileCorr. The Reynolds limits are widened explicitly from float to
        /// double, and the interpolation type and usage are narrowed to bytes.
        /// </summary>
        private static PhysicalChannelProfileCorr GetProfileCorr(ref tBI_ProfileCorr raw)
        {
            var profileCorr = new PhysicalChannelProfileCorr
            {
                InfoOptBits = raw.InfoOptBits,
                Usage_enum = (byte)raw.Usage,
                TypeOfInterpolation_ENUM = (byte)raw.LTIParams.LTI_TypeOfInterpolation.Union1.Set,
                Reynold_laminar = (double)raw.LTIParams.ReynLaminarMax,
                Reynold_turbolent = (double)raw.LTIParams.ReynTurbulentMin,
                K_Laminar = raw.LTIParams.InterpolationParams.SinCosParams.K_Laminar,
                LT_Coeffs_0_ = raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[0],
                LT_Coeffs_1_ = raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[1],
                LT_Coeffs_2_ = raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[2],
                LT_Coeffs_3_ = raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[3],
                LT_Coeffs_4_ = raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[4],
                LT_Coeffs_5_ = raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[5],
                LT_Coeffs_6_ = raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[6],
                LT_Coeffs_7_ = raw.LTIParams.InterpolationParams.SinCosParams.LTI_Coeffs[7],
                DisturbSourceDistance = raw.DisturbSourceDistance
            };
            return profileCorr;
        }

        /// <summary>
        /// Reads the HPI block back, narrowing the enum-typed fields to bytes.
        /// SlopeStretchInterface comes from SlopeMinDurationStretchInterface, the field that
        /// UpdateHPI fills from it.
        /// </summary>
        private static PhysicalChannelHPI GetHpiSetup(ref tBI_PhysChannelSetup physicalChannelSetup)
        {
            return new PhysicalChannelHPI
            {
                InfoOptBits = physicalChannelSetup.HPISetups.InfoOptBits,
                AlwaysDetectFluid = (byte)physicalChannelSetup.HPISetups.AlwaysDetectFluid,
                DetectFluidAfterNewBatch = (byte)physicalChannelSetup.HPISetups.DetectFluidAfterNewBatch,
                FluidSelector = (byte)physicalChannelSetup.HPISetups.FluidSelector,
                ForceExtOnlyIfBatchIsStable = (byte)physicalChannelSetup.HPISetups.ForceExtOnlyIfBatchIsStable,
                SlopeDamping = physicalChannelSetup.HPISetups.SlopeDamping,
                SlopeGlitchInterval = physicalChannelSetup.HPISetups.SlopeGlitchInterval,
                SlopeThreshold = physicalChannelSetup.HPISetups.SlopeThreshold,
                SlopeThresholdIs = (byte)physicalChannelSetup.HPISetups.SlopeThresholdIs,
                SlopeStretchInterface = physicalChannelSetup.HPISetups.SlopeMinDurationStretchInterface
            };
        }

        /// <summary>
        /// Writes the correction functions and the multi-point calibration table. The table sits
        /// outside CorrFunctions in the raw setup, which is why the whole setup is passed by ref.
        /// </summary>
        private static void UpdateCorrections(ref tBI_PhysChannelSetup raw, PhysicalChannelCorrections channelCorrections)
        {
            raw.CorrFunctions.InfoOptBits = channelCorrections.InfoOptBits;
            raw.CorrFunctions.PreProfileCalibration.Usage = (tEnumUsage)channelCorrections.PreProfileCalibration.Usage_enum;
            raw.CorrFunctions.PreProfileCalibration.CalibSlope = (float)channelCorrections.PreProfileCalibration.Slope;
            raw.CorrFunctions.PreProfileCalibration.CalibOffset = (float)channelCorrections.PreProfileCalibration.Offset;
            raw.CorrFunctions.ChannelWeighting.Usage = (tEnumUsage)channelCorrections.ChannelWeighting.Usage_enum;
            raw.CorrFunctions.ChannelWeighting.Factor = (float)channelCorrections.ChannelWeighting.Factor;
            raw.CorrFunctions.LwtPipeWallCalibration.Usage = (tEnumUsage)channelCorrections.LwtPipeWallCalibration.Usage_enum;
            raw.CorrFunctions.LwtPipeWallCalibration.Factor = (float)channelCorrections.LwtPipeWallCalibration.Factor;

            // Desc and Hash are narrowed to UInt16, so in the default unchecked context 65537 is
            // stored as 1.
            raw.CorrFunctions.LwtPipeWallCalibration.DescAndHash.Desc = (UInt16)channelCorrections.LwtPipeWallCalibration.WallMaterial.Desc;
            raw.CorrFunctions.LwtPipeWallCalibration.DescAndHash.Hash = (UInt16)channelCorrections.LwtPipeWallCalibration.WallMaterial.Hash;

            // check "if" below to prevent setting wrong parent option
            if ((channelCorrections.MultiPointCalibration.isEnabled) != (ChannelByteToString(raw.MultiPointCalib.ValidChar) == "M"))
                raw.MultiPointCalib.ValidChar = channelCorrections.MultiPointCalibration.isEnabled ? ChannelStringToByte("M") : (byte)0; //const 'M'

            // Above this line, ValidChar changes only when the enabled flag disagrees with its "M"
            // marker: a stored "M" with isEnabled false becomes 0, while a non-"M" byte with
            // isEnabled false is left as it was. InfoOptBits is copied whole before mask 1u is set
            // from isMirrorMode, so the mirror flag wins over the copied bit.
            raw.MultiPointCalib.InfoOptBits = channelCorrections.MultiPointCalibration.InfoOptBits;
            raw.MultiPointCalib.InfoOptBits = BoolToBool32(raw.MultiPointCalib.InfoOptBits, channelCorrections.MultiPointCalibration.isMirrorMode, 1u);
            // ItemCount is stored as given. The point table is then replaced by a fresh 16-entry
            // array, so previously stored points are dropped and every slot at or beyond ItemCount
            // is zero.
            raw.MultiPointCalib.ItemCount = channelCorrections.MultiPointCalibration.ItemCount;
            raw.MultiPointCalib.Points = new tBI_MPCPoint[16];

            // Points are sorted ascending by DUT before storage, so slot order follows DUT rather
            // than input order or Idx. DUT values 2, 0.5 and 1 end up in slots 0, 1 and 2 as 0.5,
            // 1 and 2.
            var points = channelCorrections.MultiPointCalibration.Point.OrderBy(p => p.DUT).ToArray();

            // The loop indexes both the sorted input and the 16-entry table up to ItemCount.
            // ItemCount must therefore not exceed 16 or the number of supplied points, or
            // IndexOutOfRangeException is thrown after the earlier correction fields are written.
            for (int i = 0; i < raw.MultiPointCalib.ItemCount; i++)
            {
                raw.MultiPointCalib.Points[i].FlowVelocDuty = (float)points[i].DUT;
                raw.MultiPointCalib.Points[i].FlowVelocRef = (float)points[i].Reference;
            }

            // The analytics correction usage, result offset and the two sound speed coefficients
            // in slots 0 and 1 are written last.
            raw.CorrFunctions.AnalyticsCorr.Usage = (tEnumUsage)channelCorrections.AnalyticsCorrection.Usage_enum;
            raw.CorrFunctions.AnalyticsCorr.ResultOffset = (float)channelCorrections.AnalyticsCorrection.ResultOffset;
            raw.CorrFunctions.AnalyticsCorr.SoundSpeed[0] = (float)channelCorrections.AnalyticsCorrection.SoundSpeedCoeff0;
            raw.CorrFunctions.AnalyticsCorr.SoundSpeed[1] = (float)channelCorrections.AnalyticsCorrection.SoundSpeedCoeff1;
        }

        /// <summary>
        /// Rebuilds every correction section from the raw setup. The multi-point table comes back
        /// in stored slot order, which after UpdateCorrections is ascending DUT order.
        /// </summary>
        private static PhysicalChannelCorrections GetCorrections(ref tBI_PhysChannelSetup raw)
        {
            var channelCorrections = new PhysicalChannelCorrections();

            channelCorrections.InfoOptBits = raw.CorrFunctions.InfoOptBits;
            channelCorrections.PreProfileCalibration = new PhysicalChannelCorrectionsPreProfileCalibration
            {
                Usage_enum = (byte)raw.CorrFunctions.PreProfileCalibration.Usage,
                Slope = raw.CorrFunctions.PreProfileCalibration.CalibSlope,
                Offset = raw.CorrFunctions.PreProfileCalibration.CalibOffset
            };

            channelCorrections.MultiPointCalibration = new PhysicalChannelCorrectionsMultiPointCalibration();
            channelCorrections.MultiPointCalibration.InfoOptBits = raw.MultiPointCalib.InfoOptBits;
            // isEnabled is true only when ChannelByteToString turns ValidChar into "M"; any other
            // byte, zero included, gives false. isMirrorMode is read from the same mask 1u that
            // UpdateCorrections sets.
            channelCorrections.MultiPointCalibration.isEnabled = ("M" == ChannelByteToString(raw.MultiPointCalib.ValidChar));
            channelCorrections.MultiPointCalibration.isMirrorMode = Bool32ToBool(raw.MultiPointCalib.InfoOptBits, 1u);
            channelCorrections.MultiPointCalibration.ItemCount = raw.MultiPointCalib.ItemCount;

            var points = new List<PhysicalChannelCorrectionsMultiPointCalibrationPoint>();
            for (int i = 0; i < raw.MultiPointCalib.ItemCount; i++)
            {
                if (Math.Abs(raw.MultiPointCalib.Points[i].FlowVelocDuty) > Single.Epsilon)
                {
                    points.Add(new PhysicalChannelCorrectionsMultiPointCalibrationPoint
                    {
                        DUT = raw.MultiPointCalib.Points[i].FlowVelocDuty,
                        Reference = raw.MultiPointCalib.Points[i].FlowVelocRef,
                        Idx = i
                    });
                }
            }
            // ItemCount keeps the number of slots read from the block.
            channelCorrections.MultiPointCalibration.ItemCount = raw.MultiPointCalib.ItemCount;
            channelCorrections.MultiPointCalibration.Point = points.ToArray();

            // Point receives one entry per slot up to ItemCount, zero-valued slots included, and
            // each entry's Idx is set to its slot number.
            channelCorrections.MultiPointCalibration.Point = new PhysicalChannelCorrectionsMultiPointCalibrationPoint[raw.MultiPointCalib.ItemCount];
            for (int i = 0; i < raw.MultiPointCalib.ItemCount; i++)
            {
                var point = new PhysicalChannelCorrectionsMultiPointCalibrationPoint
                                {
                                    DUT = raw.MultiPointCalib.Points[i].FlowVelocDuty,
                                    Reference = raw.MultiPointCalib.Points[i].FlowVelocRef,
                                    Idx = i
                                };
                channelCorrections.MultiPointCalibration.Point[i] = point;
            }

            // ChannelWeighting and LwtPipeWallCalibration are read back field by field.
            // WallMaterial is rebuilt through GetDescAndHash from the Desc and Hash that
            // UpdateCorrections narrowed to UInt16.
            channelCorrections.ChannelWeighting = new PhysicalChannelCorrectionsChannelWeighting
            {
                Usage_enum = (byte)raw.CorrFunctions.ChannelWeighting.Usage,
                Factor = raw.CorrFunctions.ChannelWeighting.Factor
            };
            channelCorrections.LwtPipeWallCalibration = new PhysicalChannelCorrectionsLwtPipeWallCalibration
            {
                Usage_enum = (byte)raw.CorrFunctions.LwtPipeWallCalibration.Usage,
                Factor = raw.CorrFunctions.LwtPipeWallCalibration.Factor,
                WallMaterial = GetDescAndHash(ref raw.CorrFunctions.LwtPipeWallCalibration.DescAndHash)
            };

            // Each value read here gets its Specified flag set to true, while SoundSpeedSpecified
            // is set to false. The two coefficients come from SoundSpeed slots 0 and 1.
            channelCorrections.AnalyticsCorrection = new LordeNo.DataSource.Common.Generated.AnalyticsCorrection()
                                                                 {
                                                                     SoundSpeedSpecified = false,
                                                                     SoundSpeedCoeff0Specified = true,
                                                                     SoundSpeedCoeff0 = raw.CorrFunctions.AnalyticsCorr.SoundSpeed[0],
                                                                     SoundSpeedCoeff1Specified = true,
                                                                     SoundSpeedCoeff1 = raw.CorrFunctions.AnalyticsCorr.SoundSpeed[1],
                                                                     ResultOffsetSpecified = true,
                                                                     ResultOffset = raw.CorrFunctions.AnalyticsCorr.ResultOffset,
                                                                     Usage_enumSpecified = true,
                                                                     Usage_enum = (byte)raw.CorrFunctions.AnalyticsCorr.Usage
                                                                 };

            return channelCorrections;
        }

        /// <summary>
        /// Writes two range blocks, the low-flow cut-off and the maximum flow velocity. Each gets a
        /// usage value plus positive and negative limits narrowed to float.
        /// </summary>
        private static void UpdateFlow(ref tBI_PhysChannelSetup raw, PhysicalChannelFlow channelFlow)
        {
            raw.CutOffFlow.Usage = (tEnumUsage)channelFlow.CutOffFlow.Usage_enum;
            raw.CutOffFlow.Positive = (float)channelFlow.CutOffFlow.Positive;
            raw.CutOffFlow.Negative = (float)channelFlow.CutOffFlow.Negative;
            raw.MaxFlowVelocity.Usage = (tEnumUsage)channelFlow.MaxFlowVelocity.Usage_enum;
            raw.MaxFlowVelocity.Positive = (float)channelFlow.MaxFlowVelocity.Positive;
            raw.MaxFlowVelocity.Negative = (float)channelFlow.MaxFlowVelocity.Negative;
        }

        /// <summary>
        /// Returns both blocks as generic Range objects, the same type that UpdateFlow reads them
        /// from through channelFlow.
        /// </summary>
        private static PhysicalChannelFlow GetFlow(ref tBI_PhysChannelSetup raw)
        {
            var flow = new PhysicalChannelFlow()
            {
                CutOffFlow = new Range()
                {
                    Usage_enum = (byte)raw.CutOffFlow.Usage,
                    Positive = raw.CutOffFlow.Positive,
                    Negative = raw.CutOffFlow.Negative,
                },
                MaxFlowVelocity = new Range()
                {
                    Usage_enum = (byte)raw.MaxFlowVelocity.Usage,
                    Positive = raw.MaxFlowVelocity.Positive,
                    Negative = raw.MaxFlowVelocity.Negative,
                }
            };
            return flow;
        }

        /// <summary>
        /// Writes the NoiseTrek usage, its four switching intervals and its mode; the mode is
        /// stored as a raw integer through AsIntXX.
        /// </summary>
        private static void UpdateNoiseTrek(ref tBI_NoiseTrek raw, PhysicalChannelNoiseTrek noiseTrek)
        {
            raw.InfoOptBits = noiseTrek.InfoOptBits;
            raw.Usage = (tEnumUsage)noiseTrek.Usage_enum;
            // The intervals are narrowed to ushort, so they must lie between 0 and 65535. In the
            // default unchecked context, 70000 would be stored as 4464.
            raw.Intervals.CheckTTfromNT_Time = (ushort)noiseTrek.CheckTT;
            raw.Intervals.KeepChecking_Time = (ushort)noiseTrek.KeepChecking;
            raw.Intervals.NTtoTT_Timeout = (ushort)noiseTrek.NTtoTT;
            raw.Intervals.TTtoNT_Timeout = (ushort)noiseTrek.TTtoNT;
            raw.Mode.AsIntXX = noiseTrek.NoiseTrekMode_ENUM;
        }

        /// <summary>
        /// Mirror of UpdateNoiseTrek. The ushort intervals are assigned back unchanged and the
        /// usage is narrowed to a byte.
        /// </summary>
        private static PhysicalChannelNoiseTrek GetNoiseTrek(ref tBI_NoiseTrek raw)
        {
            var noiseTrek = new PhysicalChannelNoiseTrek
            {
                InfoOptBits = raw.InfoOptBits,
                Usage_enum = (byte)raw.Usage,
                CheckTT = raw.Intervals.CheckTTfromNT_Time,
                KeepChecking = raw.Intervals.KeepChecking_Time,
                NTtoTT = raw.Intervals.NTtoTT_Timeout,
                TTtoNT = raw.Intervals.TTtoNT_Timeout,
                NoiseTrekMode_ENUM = raw.Mode.AsIntXX
            };
            return noiseTrek;
        }

        /// <summary>
        /// Writes the linkage InfoOptBits and thirteen input links through UpdateInputLink. Some
        /// raw names differ from the object names, such as FluidPress for FluidPressure,
        /// FluidKinVisc for FluidViscosity and FluidSelector for FluidSelection, and
        /// GetInputLinkage uses the same pairing.
        /// </summary>
        private static void UpdateInputLinks(ref tBI_InputsLinkage raw, PhysicalChannelInputLinkage inputs)
        {
            raw.InfoOptBits = inputs.InfoOptBits;
            UpdateInputLink(ref raw.FluidTemp, inputs.FluidTemp);
            UpdateInputLink(ref raw.FluidTempAux, inputs.FluidTempAux);
            UpdateInputLink(ref raw.FluidPress, inputs.FluidPressure);
            UpdateInputLink(ref raw.FluidPressAux, inputs.FluidPressureAux);
            UpdateInputLink(ref raw.FluidDensity, inputs.FluidDensity);
            UpdateInputLink(ref raw.FluidKinVisc, inputs.FluidViscosity);
            UpdateInputLink(ref raw.FluidDynVisc, inputs.FluidViscosityDYN);
            UpdateInputLink(ref raw.GasCompFactor, inputs.GasCompFactor);
            UpdateInputLink(ref raw.Common1, inputs.Common1);
            UpdateInputLink(ref raw.Common2, inputs.Common2);
            UpdateInputLink(ref raw.Common3, inputs.Common3);
            UpdateInputLink(ref raw.Common4, inputs.Common4);
            UpdateInputLink(ref raw.FluidSelector, inputs.FluidSelection);
        }

        /// <summary>
        /// Stores one link: its option bits, the enabled flag as a byte boolean and the MeasuredBy
        /// text as an ANSI character array, which GetInputLink turns back into a string. Every link
        /// passed in must be non-null.
        /// </summary>
        private static void UpdateInputLink(ref tBI_InputLink rawInputLink, InputLink input)
        {
            rawInputLink.InfoOptBits = input.InfoOptBits;
            rawInputLink.Enabled = BoolToBool8(input.isEnabled);
            StringToAnsiArray(input.MeasuredBy, ref rawInputLink.InputName);
        }

        /// <summary>
        /// Mirror of UpdateInputLinks, building one InputLink per raw slot through GetInputLink.
        /// </summary>
        private static PhysicalChannelInputLinkage GetInputLinkage(ref tBI_InputsLinkage raw)
        {
            var inputLinkage = new PhysicalChannelInputLinkage
            {
                InfoOptBits = raw.InfoOptBits,
                FluidTemp = GetInputLink(ref raw.FluidTemp),
                FluidTempAux = GetInputLink(ref raw.FluidTempAux),
                FluidPressure = GetInputLink(ref raw.FluidPress),
                FluidPressureAux = GetInputLink(ref raw.FluidPressAux),
                FluidDensity = GetInputLink(ref raw.FluidDensity),
                FluidViscosity = GetInputLink(ref raw.FluidKinVisc),
                FluidViscosityDYN = GetInputLink(ref raw.FluidDynVisc),
                GasCompFactor = GetInputLink(ref raw.GasCompFactor),
                Common1 = GetInputLink(ref raw.Common1),
                Common2 = GetInputLink(ref raw.Common2),
                Common3 = GetInputLink(ref raw.Common3),
                Common4 = GetInputLink(ref raw.Common4),
                FluidSelection = GetInputLink(ref raw.FluidSelector)
            };
            return inputLinkage;
        }

        /// <summary>
        /// Packs three booleans into masks 1u, 2u and 4u of HeatFlowSetup.InfoOptBits. Each call
        /// passes in the current word, so the three flags are applied to it one mask at a time
        /// rather than to a cleared value. GetBTU reads the same masks back with Bool32ToBool.
        /// </summary>
        private static void UpdateBTU(ref tBI_PhysChannelSetup raw, PhysicalChannelBTU channelBtu)
        {
            raw.HeatFlowSetup.InfoOptBits = BoolToBool32(raw.HeatFlowSetup.InfoOptBits, channelBtu.isCoolingSystem, 1u);
            raw.HeatFlowSetup.InfoOptBits = BoolToBool32(raw.HeatFlowSetup.InfoOptBits, channelBtu.isTransducerAtSupply, 2u);
            raw.HeatFlowSetup.InfoOptBits = BoolToBool32(raw.HeatFlowSetup.InfoOptBits, channelBtu.isKeepSign, 4u);
            raw.TempDiffLowCut.InfoOptBits = channelBtu.TempDiffLowCut.InfoOptBits;
            raw.TempDiffLowCut.Usage = (tEnumUsage)channelBtu.TempDiffLowCut.Usage_enum;
            raw.TempDiffLowCut.TempDiff = (float)channelBtu.TempDiffLowCut.TempDiff;
        }

        /// <summary>
        /// Mirror of UpdateBTU. The three flags are read from masks 1u, 2u and 4u, and the low-cut
        /// block is copied with its usage narrowed to a byte.
        /// </summary>
        private static PhysicalChannelBTU GetBTU(ref tBI_PhysChannelSetup raw)
        {
            var channelBtu = new PhysicalChannelBTU
            {
                isCoolingSystem = Bool32ToBool(raw.HeatFlowSetup.InfoOptBits, 1u),
                isTransducerAtSupply = Bool32ToBool(raw.HeatFlowSetup.InfoOptBits, 2u),
                isKeepSign = Bool32ToBool(raw.HeatFlowSetup.InfoOptBits, 4u),
                TempDiffLowCut = new PhysicalChannelBTUTempDiffLowCut
                {
                    InfoOptBits = raw.TempDiffLowCut.InfoOptBits,
                    Usage_enum = (byte)raw.TempDiffLowCut.Usage,
                    TempDiff = raw.TempDiffLowCut.TempDiff
                }
            };
            return channelBtu;
        }

        /// <summary>
        /// Writes the start measurement mode, its options byte and nine per-feature usage switches,
        /// each cast to tEnumUsage. isStartMeasModeOnlyThisMode becomes the Options byte through
        /// BoolToBool8.
        /// </summary>
        private static void UpdateOverrideUsageEnum(ref tBI_ConfigFlags raw, PhysicalChannelOverrideUsage_ENUM overrideUsageEnum)
        {
            raw.StartMeasMode.Mode = (StartMeasMode_t)overrideUsageEnum.StartMeasMode_enum;
            raw.StartMeasMode.Options = BoolToBool8(overrideUsageEnum.isStartMeasModeOnlyThisMode);
            raw.DSPTurbulentMode = (tEnumUsage)overrideUsageEnum.DSPTurbulentMode;
            raw.GainDamping = (tEnumUsage)overrideUsageEnum.GainDamping_usage;
            raw.Sound2Temp = (tEnumUsage)overrideUsageEnum.Sound2Temp_usage;
            raw.WindowAdjust = (tEnumUsage)overrideUsageEnum.WindowAdjust_usage;
            raw.SiCNR = (tEnumUsage)overrideUsageEnum.SiCNR_usage;
            raw.TLMaxMean = (tEnumUsage)overrideUsageEnum.tlMaxMean_usage;
            raw.TransmEnergyFixedHi = (tEnumUsage)overrideUsageEnum.TransmEnergyFixedHi_usage;
            raw.GasMeasure = (tEnumUsage)overrideUsageEnum.GasMeasure_usage;
            raw.HPIMeasure = (tEnumUsage)overrideUsageEnum.HPIMeasure_usage;
        }

        /// <summary>
        /// Only StartMeasMode_enum, isStartMeasModeOnlyThisMode, tlMaxMean_usage and
        /// TransmEnergyFixedHi_usage get a Specified flag set here. The other usage values are
        /// assigned with no Specified flag touched.
        /// </summary>
        private static PhysicalChannelOverrideUsage_ENUM GetOverrideUsageEnum(ref tBI_ConfigFlags configFlags)
        {
            var overrideUsageEnum = new PhysicalChannelOverrideUsage_ENUM
            {
                StartMeasMode_enumSpecified = true,
                StartMeasMode_enum = (byte)configFlags.StartMeasMode.Mode,
                isStartMeasModeOnlyThisModeSpecified = true,
                isStartMeasModeOnlyThisMode = Bool8ToBool(configFlags.StartMeasMode.Options),
                DSPTurbulentMode = (byte)configFlags.DSPTurbulentMode,
                GainDamping_usage = (byte)configFlags.GainDamping,
                Sound2Temp_usage = (byte)configFlags.Sound2Temp,
                WindowAdjust_usage = (byte)configFlags.WindowAdjust,
                SiCNR_usage = (byte)configFlags.SiCNR,
                tlMaxMean_usage = (byte)configFlags.TLMaxMean,
                tlMaxMean_usageSpecified = true,
                TransmEnergyFixedHi_usage = (byte)configFlags.TransmEnergyFixedHi,
                TransmEnergyFixedHi_usageSpecified = true,
                HPIMeasure_usage = (byte)configFlags.HPIMeasure,
                GasMeasure_usage = (byte)configFlags.GasMeasure

            };
            return overrideUsageEnum;
        }

        /// <summary>
        /// Carries only the LWT dispersion usage and value, with the dispersion narrowed to float.
        /// </summary>
        private static void UpdateMiscSetup(ref tBI_MiscSetups raw, PhysicalChannelMiscSetups miscSetups)
        {
            raw.LWTDispersion.Usage = (tEnumUsage)miscSetups.LWT_Dispersion_usage;
            raw.LWTDispersion.Dispersion = (float)miscSetups.LWT_Dispersion;
        }

        /// <summary>
        /// Mirror of UpdateMiscSetup, narrowing the usage to a byte.
        /// </summary>
        private static PhysicalChannelMiscSetups GetMiscSetup(ref tBI_MiscSetups miscSetups)
        {
            var physicalChannelMiscSetups = new PhysicalChannelMiscSetups
            {
                LWT_Dispersion_usage = (byte)miscSetups.LWTDispersion.Usage,
                LWT_Dispersion = miscSetups.LWTDispersion.Dispersion
            };
            return physicalChannelMiscSetups;
        }

        /// <summary>
        /// Last step of Update. The byte fields are cast to tEnumUsage, eHPIMFluidSelector_t or
        /// eHPIMSlopeOrDecisionSrc_t, the slope values are assigned without conversion, and
        /// SlopeStretchInterface fills SlopeMinDurationStretchInterface.
        /// </summary>
        private static void UpdateHPI(ref tBI_HPISetups raw, PhysicalChannelHPI hpiSetup)
        {
            raw.AlwaysDetectFluid = (tEnumUsage)hpiSetup.AlwaysDetectFluid;
            raw.DetectFluidAfterNewBatch = (tEnumUsage)hpiSetup.DetectFluidAfterNewBatch;
            raw.FluidSelector = (eHPIMFluidSelector_t)hpiSetup.FluidSelector;
            raw.ForceExtOnlyIfBatchIsStable = (tEnumUsage)hpiSetup.ForceExtOnlyIfBatchIsStable;
            raw.InfoOptBits = hpiSetup.InfoOptBits;
            raw.SlopeDamping = hpiSetup.SlopeDamping;
            raw.SlopeGlitchInterval = hpiSetup.SlopeGlitchInterval;
            raw.SlopeThreshold = hpiSetup.SlopeThreshold;
            raw.SlopeThresholdIs = (eHPIMSlopeOrDecisionSrc_t)hpiSetup.SlopeThresholdIs;
            raw.SlopeMinDurationStretchInterface = hpiSetup.SlopeStretchInterface;
        }

        /// <summary>
        /// Mirror of UpdateCoat for one material layer. Item receives the value from
        /// GetDescAndHash, which is what UpdateCoat casts back to DescAndHash.
        /// </summary>
        private static Coat GetCoat(ref tBI_MaterialLayer raw)
        {
            var coat = new Coat
            {
                isEnabled = Bool8ToBool(raw.Enabled),
                Item = GetDescAndHash(ref raw.FallbackValues.DescAndHash),
                Thickness = raw.Thickness,
                Soundspeed = raw.FallbackValues.SoundSpeed,
                Roughness = raw.FallbackValues.Roughness,
                PropertyBits = raw.FallbackValues.PropertyBits,
                Damping = raw.FallbackValues.Damping
            };
            return coat;
        }

        /// <summary>
        /// Mirror of UpdateInputLink. The enabled byte goes through Bool8ToBool and the raw name
        /// array through ArrayToString.
        /// </summary>
        private static InputLink GetInputLink(ref tBI_InputLink raw)
        {
            var inputLink = new InputLink
            {
                InfoOptBits = raw.InfoOptBits,
                isEnabled = Bool8ToBool(raw.Enabled),
                MeasuredBy = ArrayToString(raw.InputName)
            };
            return inputLink;
        }
    }
}
