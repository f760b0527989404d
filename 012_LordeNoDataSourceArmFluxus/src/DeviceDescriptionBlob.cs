/*
 * Parses and rebuilds one device-description blob, and converts it to and from a `Device` object.
 * `FromBuffer` reads the bytes after the blob header into a raw `tBI_DeviceDescription` structure
 * plus a trailing block of reserved bytes. `GetData` turns that structure into a `Device`: ANSI
 * arrays become strings, flag words become booleans and packed version words are split into their
 * parts. `Update` goes the other way and writes a `Device` back into the same structure, which the
 * next `ToBuffer` call serializes after the header, followed by the reserved bytes unchanged. Most
 * `Update*` helpers have a matching `Get*` helper, so a bit position or layout changed on one side
 * must be changed on the other.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LordeNo.Common;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.ArmFluxus.Raw;

#endregion

namespace LordeNo.DataSource.ArmFluxus
{
    /// <summary>
    /// Holds the raw description read from a blob; `Update` changes it in place and `ToBuffer`
    /// writes it out.
    /// </summary>
    internal class DeviceDescriptionBlob : Blob
    {
        #region Constructor

        /// <summary>
        /// Bit positions of the three parts of a packed version word: main version in the top byte,
        /// sub version in the next byte and release in the low 16 bits, matching the masks in the
        /// Version region.
        /// </summary>
        private const int VersionMainShift = 24;
        private const int VersionSubShift = 16;
        private const int VersionReleaseShift = 0;

        /// <summary>
        /// Private so that instances are built only through `FromBuffer`, which parses the
        /// structure and the reserved bytes first.
        /// </summary>
        private DeviceDescriptionBlob(BlobHeader header, ref tBI_DeviceDescription deviceDescription, byte[] reserved)
            : base(header)
        {
            // Kept as the mutable state that `Update` writes into and `GetData` and `ToBuffer`
            // read from.
            m_DeviceDescription = deviceDescription;
            // The reserved bytes are stored so `ToBuffer` can write them back byte for byte.
            m_Reserved = reserved;
        }

        /// <summary>Converts a byte array into data structures as described by the data format</summary>
        public static DeviceDescriptionBlob FromBuffer(BlobHeader header, byte[] buffer, int offset)
        {
            // Returns null instead of throwing when the data the header claims to use would run
            // past the end of the buffer. For example, with offset 100, a data offset of 8 and a
            // `UsedSize` of 500, the buffer must hold at least 608 bytes.
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
                return null;
            // Skips the header bytes, since the header has already been parsed and is passed in.
            offset += BlobHeader.DataOffset;

            tBI_DeviceDescription deviceDescription = new tBI_DeviceDescription();
            // `ReadStructure` advances `offset` by reference, so the reserved block is read
            // directly after the structure.
            Marshalling.ReadStructure(buffer, ref offset, ref deviceDescription);
            // Reads the 264 bytes that follow the structure as an opaque block, which is only kept
            // and written back.
            byte[] reserved = ReadBytes(buffer, ref offset, 264);
            return new DeviceDescriptionBlob(header, ref deviceDescription, reserved);
        }

        /// <summary>Writes this instance into the given buffer</summary>
        public override int ToBuffer(byte[] buffer, int offset)
        {
            // Each write advances `offset` by reference, so the order here (header, structure,
            // reserved bytes) must match the read order in `FromBuffer`.
            Header.ToBuffer(buffer, ref offset);
            Marshalling.WriteStructure(m_DeviceDescription, buffer, ref offset);
            WriteBytes(m_Reserved, buffer, ref offset);
            // Returns the size recorded in the header rather than a count of bytes written, so
            // callers advance by the blob size the header declares.
            return Header.BlobSize;
        }

        #endregion

        #region Properties

        /// <summary>
        /// True when the raw single-byte flag is set; this is the same field `Update` fills from
        /// `isGASequipped`.
        /// </summary>
        public bool IsGasEquipped
        {
            get { return Bool8ToBool(m_DeviceDescription.isGASequipped); }
        }

        /// <summary>
        /// Counts as equipped for any configured mode other than `HPI_NoHPI`.
        /// </summary>
        public bool IsHpiEquipped
        {
            get { return m_DeviceDescription.HPIM_FwCfgMode.AsEnum != HPIMode_t.HPI_NoHPI; }
        }

        public uint FirmwareVersion
        {
            // Returns the packed version word; `MapVersionNumber` splits it into main, sub and
            // release.
            get { return m_DeviceDescription.FirmwareVersion; }
        }
        #endregion

        #region Updating

        /// <summary>Updates this instance with the information from the given device</summary>
        public void Update(Device device)
        {
            // The whole flag word is copied first. The update-protection bit is applied further
            // down, so it overrides whatever the copied word held in that bit. Swapping the order
            // would lose the protection state.
            m_DeviceDescription.InfoOptBits = device.InfoOptBits;
            StringToAnsiArray(device.SerialNumber, ref m_DeviceDescription.SerialNumber);
            // Packs the three version parts into one word. For example, main 2, sub 3 and release
            // 15 become 0x0203000F.
            MapVersionNumber(device.FirmwareVersion.Release, device.FirmwareVersion.MainVersion, device.FirmwareVersion.SubVersion, out m_DeviceDescription.FirmwareVersion);
            StringToAnsiArray(device.FirmwareVersion.BuildDate, ref m_DeviceDescription.FirmwareInfo.BuildDate);
            MapVersionNumber(device.BusModuleVersion.Release, device.BusModuleVersion.MainVersion, device.BusModuleVersion.SubVersion, out m_DeviceDescription.BusModuleInfoExt.FirmwareVersion);
            m_DeviceDescription.BusModuleInfoExt.DeviceRevision = device.BusModuleVersion.Revision;
            StringToAnsiArray(device.UpdateProtection.UserUpdateProtectionString, ref m_DeviceDescription.UpdateSchutzPinCode);
            // Passes in the current word, so the other bits set by the copy above remain, and only
            // the 0x00000008 bit follows the protection flag.
            m_DeviceDescription.InfoOptBits = BoolToBool32(m_DeviceDescription.InfoOptBits, device.UpdateProtection.IsUserUpdateProtectionActive, 0x00000008);
            StringToAnsiArray(device.ProductionDate, ref m_DeviceDescription.ProductionDate);
            StringToAnsiArray(device.ConfigDate, ref m_DeviceDescription.ConfigDate);
            // A new six-byte array is built from the six MAC octets, in order from `_0_` to `_5_`.
            m_DeviceDescription.MACAdresse = new byte[] { device.MacAdress._0_, device.MacAdress._1_, device.MacAdress._2_, device.MacAdress._3_, device.MacAdress._4_, device.MacAdress._5_ };
            // Channels, inputs and outputs are written slot by slot into the fixed-size raw
            // arrays; see the helpers for how count mismatches are handled.
            UpdateChannels(ref m_DeviceDescription.Channels, device.Channels);
            UpdateInputs(ref m_DeviceDescription.ProcessInputs, device.ProcessInputs);
            UpdateOutputs(ref m_DeviceDescription.ProcessOutputs, device.ProcessOutputs);
            m_DeviceDescription.isPortableDevice = BoolToBool8(device.isPortableDevice);
            m_DeviceDescription.BusModuleType = (BusModuleType_t)device.FieldBus_enum;
            m_DeviceDescription.InputsViaBusSupported = BoolToBool8(device.isInputsViaBusSupported);
            m_DeviceDescription.isLowCostFluxus = BoolToBool8(device.isLowCostFluxus);
            m_DeviceDescription.isGASequipped = BoolToBool8(device.isGASequipped);
            m_DeviceDescription.isWIJequipped = BoolToBool8(device.isWIJequipped);
            m_DeviceDescription.isKNZequipped = BoolToBool8(device.isKNZequipped);
            m_DeviceDescription.isBMSWaitEquipped = BoolToBool8(device.isBMSWaitEquipped);
            m_DeviceDescription.isNoiseTrekEquipped = BoolToBool8(device.isNoiseTrekEquipped);
            // Only bit 0x00000001 of `MiscInfoBits` is changed here; the other bits keep their
            // parsed values.
            m_DeviceDescription.MiscInfoBits = BoolToBool32(m_DeviceDescription.MiscInfoBits, device.isFastFoodUnEquipped, 0x00000001);
            // The firmware configuration modes are stored as their raw integer values, so values
            // outside the enum still pass through.
            m_DeviceDescription.HPIM_FwCfgMode.AsIntXX = device.HPIM_FwCfgMode_ENUM;
            m_DeviceDescription.PIOX_FwCfgMode.AsIntXX = device.PIOX_FwCfgMode_ENUM;
            m_DeviceDescription.APCardInfo.APType = (APType_t)device.Frontend_ENUM; 
            m_DeviceDescription.SensorFreischaltung = device.TransducerEnabler;
            m_DeviceDescription.DeviceType = (DeviceType_t)device.DeviceType_ENUM;
            m_DeviceDescription.PowerSupplyType = (PowerSupplyType_t)device.PowerSupply_ENUM;
            // Two bits of `Abilities` carry the CRT table state: 0x0001 for whether it is
            // specified and 0x0002 for whether it is active. The second call builds on the result
            // of the first.
            m_DeviceDescription.BusModuleInfoExt.Abilities = BoolToBool16(m_DeviceDescription.BusModuleInfoExt.Abilities, device.IsCrtTableActiveSpecified, 0x0001);
            m_DeviceDescription.BusModuleInfoExt.Abilities = BoolToBool16(m_DeviceDescription.BusModuleInfoExt.Abilities, device.IsCrtTableActive, 0x0002);
            // Receives the whole structure because the interface flags live in its top-level
            // `CommInterfaces` word.
            UpdateCommInterfaces(ref m_DeviceDescription, device.CommInterfaces);
            UpdateBibMaterials(ref m_DeviceDescription.RBibMaterialDesc, device.BibMaterials);
            UpdateBibFluids(ref m_DeviceDescription.RBibFluidDesc, device.BibFluids);
            // Narrowed to a byte, so only values up to 255 are kept as given.
            m_DeviceDescription.OverAllMaxGainDB = (byte)device.OverAllMaxGainDB;
            UpdateNetwork(ref m_DeviceDescription.NetworkInfo, device.Network);
        }

        #endregion

        #region Non-Trivial Mapping

        /// <summary>
        /// Builds a new `Device` from the current raw structure. Each `*Specified` flag set to true
        /// here marks that field as present in the result.
        /// </summary>
        public Device GetData()
        {
            tBI_DeviceDescription deviceDescription = m_DeviceDescription;

            var device = new Device();
            device.InfoOptBits = deviceDescription.InfoOptBits;
            device.SerialNumber = ArrayToString(deviceDescription.SerialNumber);
            device.FirmwareVersion = new DeviceFirmwareVersion();
            // Splits the packed firmware version into its parts. For example, 0x0203000F gives
            // main 2, sub 3 and release 15.
            MapVersionNumber(deviceDescription.FirmwareVersion, out device.FirmwareVersion.Release, out device.FirmwareVersion.MainVersion, out device.FirmwareVersion.SubVersion);
            device.FirmwareVersion.ReleaseSpecified = true;
            device.FirmwareVersion.BuildDate = ArrayToString(deviceDescription.FirmwareInfo.BuildDate);
            device.BusModuleVersion = new DeviceBusModuleVersion();
            MapVersionNumber(deviceDescription.BusModuleInfoExt.FirmwareVersion, out device.BusModuleVersion.Release, out device.BusModuleVersion.MainVersion, out device.BusModuleVersion.SubVersion);
            device.BusModuleVersion.Revision = deviceDescription.BusModuleInfoExt.DeviceRevision;
            device.ProductionDate = ArrayToString(deviceDescription.ProductionDate);
            device.ConfigDate = ArrayToString(deviceDescription.ConfigDate);
            device.UpdateProtection = new DeviceUpdateProtection();
            device.UpdateProtection.UserUpdateProtectionString = ArrayToString(deviceDescription.UpdateSchutzPinCode);
            // The protection flag is read from the same `InfoOptBits` bit 0x00000008 that `Update`
            // sets.
            device.UpdateProtection.IsUserUpdateProtectionActive = Bool32ToBool(deviceDescription.InfoOptBits, 0x00000008);
            device.MacAdress = new DeviceMacAdress();
            // Reads exactly six MAC bytes, so the raw array must hold at least six entries.
            device.MacAdress._0_ = deviceDescription.MACAdresse[0];
            device.MacAdress._1_ = deviceDescription.MACAdresse[1];
            device.MacAdress._2_ = deviceDescription.MACAdresse[2];
            device.MacAdress._3_ = deviceDescription.MACAdresse[3];
            device.MacAdress._4_ = deviceDescription.MACAdresse[4];
            device.MacAdress._5_ = deviceDescription.MACAdresse[5];
            // These helpers are given the instance's own arrays by reference and build new managed
            // objects from them.
            device.Channels = GetChannels(ref m_DeviceDescription.Channels);
            device.ProcessInputs = GetInputs(ref m_DeviceDescription.ProcessInputs);
            device.ProcessOutputs = GetOutputs(ref m_DeviceDescription.ProcessOutputs);
            device.isPortableDevice = Bool8ToBool(deviceDescription.isPortableDevice);
            device.FieldBus_enum = (byte)deviceDescription.BusModuleType;
            device.isInputsViaBusSupported = Bool8ToBool(deviceDescription.InputsViaBusSupported);
            device.isInputsViaBusSupportedSpecified = true;
            device.isLowCostFluxus = Bool8ToBool(deviceDescription.isLowCostFluxus);
            device.isGASequipped = Bool8ToBool(deviceDescription.isGASequipped);
            device.isWIJequipped = Bool8ToBool(deviceDescription.isWIJequipped);
            device.isKNZequipped = Bool8ToBool(deviceDescription.isKNZequipped);
            device.isBMSWaitEquipped = Bool8ToBool(deviceDescription.isBMSWaitEquipped);
            device.isNoiseTrekEquipped = Bool8ToBool(deviceDescription.isNoiseTrekEquipped);
            // Reads back the same `MiscInfoBits` bit that `Update` writes for this flag.
            device.isFastFoodUnEquipped = Bool32ToBool(deviceDescription.MiscInfoBits, 0x00000001);
            // `isV25Imported` comes from bit 0x00000002 of `InfoOptBits`. `Update` has no separate
            // setter for it, so it round-trips only through the whole-word copy.
            device.isV25Imported = Bool32ToBool(deviceDescription.InfoOptBits, 0x00000002);
            device.isV25ImportedSpecified = true;
            device.HPIM_FwCfgMode_ENUM = deviceDescription.HPIM_FwCfgMode.AsIntXX;
            device.PIOX_FwCfgMode_ENUM = deviceDescription.PIOX_FwCfgMode.AsIntXX;
            device.TransducerEnabler = deviceDescription.SensorFreischaltung;
            device.DeviceType_ENUM = (byte)deviceDescription.DeviceType;
            device.PowerSupply_ENUM = (byte)deviceDescription.PowerSupplyType;
            device.Frontend_ENUM = (byte)deviceDescription.APCardInfo.APType;
            device.Frontend_ENUMSpecified = true;
            device.CommInterfaces = GetCommInterfaces(ref m_DeviceDescription);
            device.BibMaterials = GetBibMaterials(ref m_DeviceDescription.RBibMaterialDesc);
            device.BibFluids = GetBibFluids(ref m_DeviceDescription.RBibFluidDesc);
            device.OverAllMaxGainDB = deviceDescription.OverAllMaxGainDB;
            device.Network = GetNetwork(ref m_DeviceDescription.NetworkInfo);
            // Reads back the two `Abilities` bits, 0x0001 and 0x0002, that `Update` sets from the
            // CRT table flags.
            device.IsCrtTableActiveSpecified = Bool32ToBool(deviceDescription.BusModuleInfoExt.Abilities, 0x0001);
            device.IsCrtTableActive = Bool32ToBool(deviceDescription.BusModuleInfoExt.Abilities, 0x0002);
            // Runs last and fills only the inner-diameter fields, which depend on the limit kind
            // stored in the raw structure.
            UpdateInnerDiameterLimits(ref device, deviceDescription);
            return device;
        }

        /// <summary>
        /// Translates the stored limit kind into a minimum and maximum diameter in millimetres.
        /// Fixed kinds map to fixed ranges, for example `InnerDiameterLimit_050_110` to 50 and 110.
        /// `InnerDiameterLimit_Defined` takes both values from the structure's own min and max
        /// fields. The Specified flags tell whether a limit is present at all.
        /// </summary>
        private static void UpdateInnerDiameterLimits(ref Device device, tBI_DeviceDescription deviceDescription)
        {
            var ndl = deviceDescription.InnerDiameterLimit;
            switch (ndl)
            {
                // No limit applies, so both Specified flags are cleared and the min and max values
                // are left as they are.
                case InnerDiameterLimit_t.InnerDiameterLimit_AllDiameters:
                    device.InnerDiameterLimitMaxMMSpecified = device.InnerDiameterLimitMinMMSpecified = false;
                    break;

                case InnerDiameterLimit_t.InnerDiameterLimit_025_060:
                    device.InnerDiameterLimitMinMM = 25;
                    device.InnerDiameterLimitMaxMM = 60;
                    device.InnerDiameterLimitMaxMMSpecified = device.InnerDiameterLimitMinMMSpecified = true;
                    break;

                case InnerDiameterLimit_t.InnerDiameterLimit_050_110:
                    device.InnerDiameterLimitMinMM = 50;
                    device.InnerDiameterLimitMaxMM = 110;
                    device.InnerDiameterLimitMaxMMSpecified = device.InnerDiameterLimitMinMMSpecified = true;
                    break;

                case InnerDiameterLimit_t.InnerDiameterLimit_100_160:
                    device.InnerDiameterLimitMinMM = 100;
                    device.InnerDiameterLimitMaxMM = 160;
                    device.InnerDiameterLimitMaxMMSpecified = device.InnerDiameterLimitMinMMSpecified = true;
                    break;

                case InnerDiameterLimit_t.InnerDiameterLimit_150_210:
                    device.InnerDiameterLimitMinMM = 150;
                    device.InnerDiameterLimitMaxMM = 210;
                    device.InnerDiameterLimitMaxMMSpecified = device.InnerDiameterLimitMinMMSpecified = true;
                    break;

                case InnerDiameterLimit_t.InnerDiameterLimit_200_260:
                    device.InnerDiameterLimitMinMM = 200;
                    device.InnerDiameterLimitMaxMM = 260;
                    device.InnerDiameterLimitMaxMMSpecified = device.InnerDiameterLimitMinMMSpecified = true;
                    break;

                case InnerDiameterLimit_t.InnerDiameterLimit_010_260:
                    device.InnerDiameterLimitMinMM = 10;
                    device.InnerDiameterLimitMaxMM = 260;
                    device.InnerDiameterLimitMaxMMSpecified = device.InnerDiameterLimitMinMMSpecified = true;
                    break;

                // Only this case uses the explicit millimetre fields of the raw structure; all the
                // other cases ignore them.
                case InnerDiameterLimit_t.InnerDiameterLimit_Defined:
                    device.InnerDiameterLimitMinMM = deviceDescription.InnerDiameterLimitMin_mm;
                    device.InnerDiameterLimitMaxMM = deviceDescription.InnerDiameterLimitMax_mm;
                    device.InnerDiameterLimitMaxMMSpecified = device.InnerDiameterLimitMinMMSpecified = true;
                    break;

                // An unrecognized limit kind is logged, and the diameter fields and their
                // Specified flags are left untouched.
                default:
                    s_Log.LogError(String.Format("Unknown DiameterLimit {0}", deviceDescription.InnerDiameterLimit));
                    break;
            }
        }

        /// <summary>
        /// Walks every raw slot, not every given channel. Slots beyond the given channels are
        /// cleared, and channels beyond the slot count are dropped. For example, eight slots and
        /// three channels fill slots 0 to 2 and clear slots 3 to 7.
        /// </summary>
        private static void UpdateChannels(ref tBI_DevDesc_ChannelItem[] rawChannels, DeviceChannel[] channels)
        {
            for (int i = 0; i < rawChannels.Count(); ++i)
            {
                if (i < channels.Count())
                    UpdateChannel(ref rawChannels[i], channels[i]);
                else
                    UpdateChannel(ref rawChannels[i], null);
            }
        }

        /// <summary>
        /// A null channel marks an empty slot: code 0 and not a calculation channel. `GetChannels`
        /// skips such slots when reading back.
        /// </summary>
        private static void UpdateChannel(ref tBI_DevDesc_ChannelItem rawChannel, DeviceChannel channel)
        {
            if (channel != null)
            {
                rawChannel.ChanCode = ChannelStringToByte(channel.ID);
                rawChannel.isCalcChan = BoolToBool8(channel.isCalcChan);
            }
            else
            {
                rawChannel.ChanCode = 0;
                rawChannel.isCalcChan = BoolToBool8(false);
            }
        }

        /// <summary>
        /// Stops at the shorter of the two arrays. Raw slots beyond the given inputs keep their
        /// previous contents, and extra inputs are ignored.
        /// </summary>
        private static void UpdateInputs(ref tBI_DevDesc_ProcessInputItem[] rawInputs, DeviceProcessInput[] inputs)
        {
            for (int i = 0; i < rawInputs.Count() && i < inputs.Count(); ++i)
            {
                UpdateInput(ref rawInputs[i], inputs[i]);
            }
        }

        private static void UpdateInput(ref tBI_DevDesc_ProcessInputItem rawInput, DeviceProcessInput input)
        {
            rawInput.InfoOptBits = input.InfoOptBits;
            StringToAnsiArray(input.Name, ref rawInput.Name);
            rawInput.Type.AsIntXX = input.ProcInpKind_ENUM;
            // The double values are narrowed to float for the raw layout, so precision beyond
            // float is lost on the way in.
            rawInput.MinVal = (float)input.MinVal;
            rawInput.NomEnd = (float)input.NomEnd;
            rawInput.MaxVal = (float)input.MaxVal;
            rawInput.GenericNK = input.GenericNK;
            // Terminal names are packed into the raw terminal bytes in fixed four-byte cells.
            UpdateTerminal(ref rawInput.Terminals, input.Terminals);
        }

        /// <summary>
        /// Uses the same shorter-of-both rule as `UpdateInputs`.
        /// </summary>
        private static void UpdateOutputs(ref tBI_DevDesc_ProcessOutputItem[] rawOutputs, DeviceProcessOutput[] outputs)
        {
            for (int i = 0; i < rawOutputs.Count() && i < outputs.Count(); ++i)
            {
                UpdateOutput(ref rawOutputs[i], outputs[i]);
            }
        }

        private static void UpdateOutput(ref tBI_DevDesc_ProcessOutputItem rawOutput, DeviceProcessOutput output)
        {
        }

        /// <summary>
        /// Each name occupies four bytes at position `i * 4`. Shorter names are padded with zero
        /// characters, and only the first four characters of longer names are written. For example,
        /// "A1" becomes 'A', '1', 0, 0.
        /// </summary>
        private static void UpdateTerminal(ref byte[] rawTerminals, string[] terminals)
        {
            for (int i = 0; i < terminals.Count(); ++i)
            {
                string terminal = terminals[i].PadRight(4, '\0');
                Encoding.ASCII.GetBytes(terminal, 0, 4, rawTerminals, i * 4);
            }
        }

        private static void UpdateBibMaterials(ref tBI_DevDesc_RBibMaterialDesc rawBibMaterials, DeviceMaterial[] materials)
        {
            // The item count is written from the given array, and `GetBibMaterials` later sizes
            // its result from this value.
            rawBibMaterials.ItemsNumber = (uint)materials.Count();
            for (int i = 0; i < materials.Count(); ++i)
            {
                UpdateBibMaterial(ref rawBibMaterials.Items[i], materials[i]);
            }
        }

        /// <summary>
        /// `InfoOptBits` and the descriptor are narrowed to 16 bits for the raw item.
        /// </summary>
        private static void UpdateBibMaterial(ref tBI_DevDesc_RBibDescItem rawBibMaterial, DeviceMaterial material)
        {
            rawBibMaterial.InfoOptBits = (ushort)material.InfoOptBits;
            rawBibMaterial.Desc = (ushort)material.Descriptor;
        }

        private static void UpdateBibFluids(ref tBI_DevDesc_RBibFluidDesc rawBibFluids, DeviceFluid[] fluids)
        {
            // Same count rule as for materials: `ItemsNumber` becomes the number of given fluids.
            rawBibFluids.ItemsNumber = (uint)fluids.Count();
            for (int i = 0; i < fluids.Count(); ++i)
            {
                UpdateBibFluid(ref rawBibFluids.Items[i], fluids[i]);
            }
        }

        private static void UpdateBibFluid(ref tBI_DevDesc_RBibDescItem rawBibFluid, DeviceFluid fluid)
        {
            rawBibFluid.InfoOptBits = (ushort)fluid.InfoOptBits;
            rawBibFluid.Desc = (ushort)fluid.Descriptor;
        }

        private static void UpdateNetwork(ref tBI_NetworkInfo rawNetwork, DeviceNetwork network)
        {
            // The address and gateway are written as new four-byte arrays, octet `_0_` first. The
            // mask is copied as is.
            rawNetwork.IP4Address = new[] { network.IP4Adress._0_, network.IP4Adress._1_, network.IP4Adress._2_, network.IP4Adress._3_ };
            rawNetwork.IP4NetworkMask = network.IP4NetworkMask;
            rawNetwork.IP4Gateway = new[] { network.IP4Gateway._0_, network.IP4Gateway._1_, network.IP4Gateway._2_, network.IP4Gateway._3_ };
        }

        /// <summary>
        /// Each interface flag has its own bit, from 0x00000001 to 0x00000040. Every call starts
        /// from the previous call's result, so the seven flags build up in one word, and
        /// `GetCommInterfaces` must use the same bit for each flag.
        /// </summary>
        private static void UpdateCommInterfaces(ref tBI_DeviceDescription rawDescription, DeviceCommInterfaces commInterfaces)
        {
            rawDescription.CommInterfaces = BoolToBool32(rawDescription.CommInterfaces, commInterfaces.isSerialDebugPresent, 0x00000001u);
            rawDescription.CommInterfaces = BoolToBool32(rawDescription.CommInterfaces, commInterfaces.isSerialOutputPresent, 0x00000002u);
            rawDescription.CommInterfaces = BoolToBool32(rawDescription.CommInterfaces, commInterfaces.isSerialBusModulePresent, 0x00000004u);
            rawDescription.CommInterfaces = BoolToBool32(rawDescription.CommInterfaces, commInterfaces.isSerialReservedPresent, 0x00000008u);
            rawDescription.CommInterfaces = BoolToBool32(rawDescription.CommInterfaces, commInterfaces.isUSBDevicePresent, 0x00000010u);
            rawDescription.CommInterfaces = BoolToBool32(rawDescription.CommInterfaces, commInterfaces.isUSBHostPresent, 0x00000020u);
            rawDescription.CommInterfaces = BoolToBool32(rawDescription.CommInterfaces, commInterfaces.isEthernetPresent, 0x00000040u);
        }

        /// <summary>
        /// Only slots with a nonzero channel code become channels, so empty slots are dropped and
        /// the result may be shorter than the raw array.
        /// </summary>
        private static DeviceChannel[] GetChannels(ref tBI_DevDesc_ChannelItem[] rawChannels)
        {
            var result = new List<DeviceChannel>();
            for (int i = 0; i < rawChannels.Count(); ++i)
            {
                var channel = rawChannels[i];
                if (channel.ChanCode != 0)
                {
                    var ch = new DeviceChannel();
                    ch.ID = ChannelByteToString(channel.ChanCode);
                    ch.isCalcChan = Bool8ToBool(channel.isCalcChan);
                    result.Add(ch);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Unlike channels, one input is returned for each raw slot, whether used or not.
        /// </summary>
        private static DeviceProcessInput[] GetInputs(ref tBI_DevDesc_ProcessInputItem[] rawInputs)
        {
            var result = new DeviceProcessInput[rawInputs.Count()];
            for (int i = 0; i < rawInputs.Count(); ++i)
            {
                result[i] = new DeviceProcessInput();
                result[i].InfoOptBits = rawInputs[i].InfoOptBits;
                // The active-input capability is bit 0x00000002 of the input's flag word, which is
                // also copied whole on the line before.
                result[i].CanActAsActiveInput = Bool32ToBool(rawInputs[i].InfoOptBits, 0x00000002);
                result[i].Name = ArrayToString(rawInputs[i].Name);
                result[i].ProcInpKind_ENUM = rawInputs[i].Type.AsIntXX;
                result[i].MinVal = rawInputs[i].MinVal;
                result[i].NomEnd = rawInputs[i].NomEnd;
                result[i].MaxVal = rawInputs[i].MaxVal;
                // The unit is not stored in the raw input, so it is always returned empty.
                result[i].GenericUnit = string.Empty;
                result[i].GenericNK = rawInputs[i].GenericNK;
                result[i].Terminals = GetTerminals(rawInputs[i].Terminals);
            }
            return result;
        }

        private static DeviceProcessOutput[] GetOutputs(ref tBI_DevDesc_ProcessOutputItem[] rawOutputs)
        {
            var result = new DeviceProcessOutput[rawOutputs.Count()];
            for (int i = 0; i < rawOutputs.Count(); ++i)
            {
                result[i] = new DeviceProcessOutput();
                result[i].InfoOptBits = rawOutputs[i].InfoOptBits;
                // An output counts as pulse-capable when bit 0x00000002 is set or when its type is
                // frequency, so frequency outputs qualify even without the bit.
                result[i].CanHandlePulse = Bool32ToBool(rawOutputs[i].InfoOptBits, 0x00000002) || (rawOutputs[i].Type.AsEnum == tProcOutType.tPOT_Frequency);
                result[i].IsHartOutput = Bool32ToBool(rawOutputs[i].InfoOptBits, 0x00000004);
                result[i].Name = ArrayToString(rawOutputs[i].Name);
                result[i].ProcOutKind_ENUM = rawOutputs[i].Type.AsIntXX;
                result[i].ProcOutKindPhys = rawOutputs[i].Specs;
                result[i].MinVal = rawOutputs[i].MinVal;
                result[i].NomEnd = rawOutputs[i].NomEnd;
                result[i].MaxVal = rawOutputs[i].MaxVal;
                result[i].GenericUnit = string.Empty;
                result[i].GenericNK = rawOutputs[i].GenericNK;
                // The same raw `Specs` value is exposed twice: once unchanged as `ProcOutKindPhys`
                // and once reinterpreted as a signed byte.
                result[i].Specs = (sbyte)rawOutputs[i].Specs;
                result[i].Terminals = GetTerminals(rawOutputs[i].Terminals);
                // An output whose kind is 4 and whose `InfoOptBits` has 0x00000008 set is reported
                // with kind 6 instead. Any other combination keeps the raw kind. This runs after
                // the raw kind has been copied, so the override wins.
                if (result[i].ProcOutKind_ENUM == 4u)
                    if (Bool32ToBool(rawOutputs[i].InfoOptBits, 0x00000008))
                        result[i].ProcOutKind_ENUM = 6u;
            }
            return result;
        }

        /// <summary>
        /// Always returns four names read from the first 16 bytes, four bytes per name. A cell
        /// whose first byte is zero gives an empty string. For example, the bytes 'A', '1', 0, 0
        /// give "A1" through `ArrayToString`.
        /// </summary>
        private static string[] GetTerminals(byte[] rawTerminals)
        {
            var result = new string[4];
            int offset = 0;
            for (int row = 0; row < 4; row++)
            {
                var array = new byte[4];
                for (int i = 0; i < 4; i++)
                {
                    array[i] = Convert.ToByte(rawTerminals[offset]);
                    offset++;
                }

                if (array[0] == 0)
                   result[row] = string.Empty;
                else
                    result[row] = ArrayToString(array);
            }
            return result;
        }

        private static DeviceMaterial[] GetBibMaterials(ref tBI_DevDesc_RBibMaterialDesc rawBibMaterials)
        {
            // The array is sized from the stored count and `Items` is indexed up to that count, so
            // `Items` must hold at least `ItemsNumber` entries.
            var result = new DeviceMaterial[rawBibMaterials.ItemsNumber];
            for (int i = 0; i < result.Count(); ++i)
            {
                result[i] = new DeviceMaterial();
                result[i].InfoOptBits = rawBibMaterials.Items[i].InfoOptBits;
                result[i].Descriptor = rawBibMaterials.Items[i].Desc;
            }
            return result;
        }

        private static DeviceFluid[] GetBibFluids(ref tBI_DevDesc_RBibFluidDesc rawBibFluids)
        {
            // Same sizing rule as materials, using the fluid item count.
            var result = new DeviceFluid[rawBibFluids.ItemsNumber];
            for (int i = 0; i < result.Count(); ++i)
            {
                result[i] = new DeviceFluid();
                result[i].InfoOptBits = rawBibFluids.Items[i].InfoOptBits;
                result[i].Descriptor = rawBibFluids.Items[i].Desc;
            }
            return result;
        }

        /// <summary>
        /// Builds the address and gateway from the first four bytes of each raw array; the network
        /// mask is copied unchanged.
        /// </summary>
        private static DeviceNetwork GetNetwork(ref tBI_NetworkInfo rawNetwork)
        {
            return new DeviceNetwork
            {
                IP4Adress = new IP4 { _0_ = rawNetwork.IP4Address[0], _1_ = rawNetwork.IP4Address[1], _2_ = rawNetwork.IP4Address[2], _3_ = rawNetwork.IP4Address[3] },
                IP4NetworkMask = rawNetwork.IP4NetworkMask,
                IP4Gateway = new IP4 { _0_ = rawNetwork.IP4Gateway[0], _1_ = rawNetwork.IP4Gateway[1], _2_ = rawNetwork.IP4Gateway[2], _3_ = rawNetwork.IP4Gateway[3] }
            };
        }

        /// <summary>
        /// Reads the seven interface flags from the same bit positions that `UpdateCommInterfaces`
        /// writes.
        /// </summary>
        private static DeviceCommInterfaces GetCommInterfaces(ref tBI_DeviceDescription rawDescription)
        {
            return new DeviceCommInterfaces
            {
                isSerialDebugPresent = Bool32ToBool(rawDescription.CommInterfaces, 0x00000001u),
                isSerialOutputPresent = Bool32ToBool(rawDescription.CommInterfaces, 0x00000002u),
                isSerialBusModulePresent = Bool32ToBool(rawDescription.CommInterfaces, 0x00000004u),
                isSerialReservedPresent = Bool32ToBool(rawDescription.CommInterfaces, 0x00000008u),
                isUSBDevicePresent = Bool32ToBool(rawDescription.CommInterfaces, 0x00000010u),
                isUSBHostPresent = Bool32ToBool(rawDescription.CommInterfaces, 0x00000020u),
                isEthernetPresent = Bool32ToBool(rawDescription.CommInterfaces, 0x00000040u)
            };
        }

        #endregion

        #region Version

        /// <summary>
        /// The masks are built from binary strings: 0xFF000000 for the main version, 0x00FF0000 for
        /// the sub version and 0x0000FFFF for the release. Together they match the shift constants.
        /// </summary>
        private static readonly uint VersionMainMask = Convert.ToUInt32("11111111000000000000000000000000", 2);
        private static readonly uint VersionSubMask = Convert.ToUInt32("00000000111111110000000000000000", 2);
        private static readonly uint VersionReleaseMask = Convert.ToUInt32("00000000000000001111111111111111", 2);

        /// <summary>
        /// Splits a packed word by masking each field and shifting it down. For example, 0x0105000A
        /// gives main 1, sub 5 and release 10.
        /// </summary>
        internal static void MapVersionNumber(uint version, out uint release, out uint mainVersion, out uint subVersion)
        {
            mainVersion = (version & VersionMainMask) >> VersionMainShift;
            subVersion = (version & VersionSubMask) >> VersionSubShift;
            release = (version & VersionReleaseMask);
        }

        /// <summary>
        /// Packs the parts by shifting them into place and adding them. Nothing is masked, so main
        /// and sub must stay below 256 and release below 65536, or their bits spill into the
        /// neighbouring field.
        /// </summary>
        internal static void MapVersionNumber(uint release, uint mainVersion, uint subVersion, out uint armVersion)
        {
            armVersion = 0;
            armVersion += mainVersion << VersionMainShift;
            armVersion += subVersion << VersionSubShift;
            armVersion += release;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Mutable raw structure shared by the properties, `Update`, `GetData` and `ToBuffer`.
        /// </summary>
        private tBI_DeviceDescription m_DeviceDescription;
        /// <summary>
        /// Opaque bytes kept from parsing and written back unchanged; the code never inspects them.
        /// </summary>
        private readonly byte[] m_Reserved;

        #endregion
    }
}
