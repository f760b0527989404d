/*
 * Wraps the calculation-channel setup record that follows a blob header. FromBuffer bounds-checks
 * the buffer and marshals that record into one private field, and every other member reads or
 * edits that field in place. Update copies an edited CalculationChannel into it section by
 * section, using the helpers inherited from ChannelBlob and the two local calculation helpers, and
 * GetData runs the reverse mapping. ToBuffer hands the field to the base serializer, so
 * AfterLoadAdjustment and Update must run before it for their changes to be written.
 */
using System;
using System.Linq;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common;
using LordeNo.Common;
using LordeNo.DataSource.Common.Generated;
using CalculationChannel = LordeNo.DataSource.Common.Generated.CalculationChannel;

namespace LordeNo.DataSource.ArmFluxus
{
    class CalculationChannelBlob : ChannelBlob
    {
        /// <summary>
        /// The parsed setup lives only in this field; Update and AfterLoadAdjustment change its
        /// members through ref parameters, and these changes reach a buffer only when ToBuffer is
        /// called.
        /// </summary>
        private tBI_CalcChannelSetup m_CalculationChannelSetup;

        /// <summary>
        /// Private, so instances come only from FromBuffer, which supplies an already marshalled
        /// record.
        /// </summary>
        private CalculationChannelBlob(BlobHeader header, ref tBI_CalcChannelSetup calculationChannelSetup)
            : base(header)
        {
            m_CalculationChannelSetup = calculationChannelSetup;
        }

        /// <summary>
        /// Returns null instead of throwing when the record would run past the end of buffer. For
        /// example, with offset 100 and DataOffset plus UsedSize totalling 500, at least 600 bytes
        /// are needed. The record itself is read starting DataOffset bytes after offset, just past
        /// the header.
        /// </summary>
        public static CalculationChannelBlob FromBuffer(BlobHeader header, Byte[] buffer, Int32 offset)
        {
            // Check for buffer overflow
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
                return null;

            tBI_CalcChannelSetup calculationChannelSetup = new tBI_CalcChannelSetup();
            // This overload takes the offset by value and does not advance it, which is enough
            // because nothing else is read afterwards.
            Marshalling.ReadStructure(buffer, offset + BlobHeader.DataOffset, ref calculationChannelSetup);
            return new CalculationChannelBlob(header, ref calculationChannelSetup);
        }

        /// <summary>
        /// Decoded from the channel ID's code bytes on every read, so it reflects the code last
        /// written by Update.
        /// </summary>
        public String ChannelCode { get { return ChannelByteToString(m_CalculationChannelSetup.ChannelID.ChanCode); } }

        public override Int32 ToBuffer(Byte[] buffer, Int32 offset)
        {
            return ToBuffer(m_CalculationChannelSetup, buffer, offset);
        }

        /// <summary>
        /// Overwrites each mapped section of the setup from calculationChannel in a fixed order.
        /// None of the helpers checks for null, so calculationChannel and each of its sections must
        /// be set, and its arrays must be at least as long as the raw arrays they fill. Raw fields
        /// that the helpers do not map keep their loaded values.
        /// </summary>
        public void Update(CalculationChannel calculationChannel)
        {
            //
            // Calculation
            //
            UpdateCalculation(ref m_CalculationChannelSetup.Calculation, calculationChannel.Calculation);

            //
            // IDandNames
            //
            UpdateIDAndNames(ref m_CalculationChannelSetup.ChannelID, ref m_CalculationChannelSetup.ChannelNameAndTagStrings, calculationChannel.IDandNames);

            //
            // PrimaryResultAndUnits
            //
            UpdatePrimaryResultAndUnits(ref m_CalculationChannelSetup.PrimaryMRandUnits, calculationChannel.PrimaryResultAndUnits);

            //
            // Dampings
            //
            UpdateDampings(ref m_CalculationChannelSetup.Damping, calculationChannel.Dampings);

            //
            // RemoteActions
            // 
            UpdateRemoteActions(ref m_CalculationChannelSetup.RemoteActionsLinkage, calculationChannel.RemoteActions);

            //
            // Alarms
            //
            UpdateAlarms(ref m_CalculationChannelSetup.LimitValueDetect, calculationChannel.Alarms);
        }

        /// <summary>
        /// Builds a fresh CalculationChannel from the setup without modifying it, then applies one
        /// consistency rule to the result.
        /// </summary>
        public CalculationChannel GetData()
        {
            CalculationChannel calculationChannel = new CalculationChannel
                {
                    //
                    // Calculation
                    //
                    Calculation = GetCalculation(ref m_CalculationChannelSetup.Calculation),
                    //
                    // IDandNames
                    //
                    IDandNames = GetIDAndNames(ref m_CalculationChannelSetup.ChannelID, ref m_CalculationChannelSetup.ChannelNameAndTagStrings),
                    //
                    // PrimaryResultAndUnits
                    //
                    PrimaryResultAndUnits = GetPrimaryResultAndUnits(ref m_CalculationChannelSetup.PrimaryMRandUnits),
                    //
                    // Dampings
                    //
                    Dampings = GetDampings(ref m_CalculationChannelSetup.Damping),
                    //
                    // RemoteActions
                    // 
                    RemoteActions = GetRemoteActions(ref m_CalculationChannelSetup.RemoteActionsLinkage),
                    //
                    // Alarms
                    //
                    Alarms = GetAlarms(ref m_CalculationChannelSetup.LimitValueDetect)
                };

            // An active channel whose first calculation has no node naming a physical channel is
            // returned as inactive. Only the returned object changes; the setup field keeps its
            // active status, so a ToBuffer with no Update in between still writes the channel as
            // active.
            if (calculationChannel.IDandNames.isActive && !HasChannelValidLinks(calculationChannel.Calculation))
            {
                s_Log.LogWarning("Active Calculation Channel found, but no valid physical channels linked. Channel was deactivated.");
                calculationChannel.IDandNames.isActive = false;
            }

            return calculationChannel;
        }

        /// <summary>
        /// Changes only one combination: primary result VolumeFlowNorm together with a liquid-only
        /// fluid list. In that case the fluid list becomes gas-only and mask 1 is set in the
        /// primary result's InfoOptBits. Every other combination is left as it is, and a second
        /// call changes nothing because the mode is no longer liquid-only.
        /// </summary>
        public void AfterLoadAdjustment()
        {
            bool isVolumeFlowNorm = (m_CalculationChannelSetup.PrimaryMRandUnits.PrimaryMR.AsEnum == PrimaryMeasResult_t.PMR_VolumeFlowNorm );
            bool isFluidListModeLiquidOnly = (m_CalculationChannelSetup.PrimaryMRandUnits.FluidListMode == FluidListMode_t.FLM_OnlyLIQ);
            if (isVolumeFlowNorm)
            {
                //
                // if (Primary MR == VolumeFlowNorm) && (FluidListMode == Liquid)
                //  - Update information:  Primary MR (= VolumeFlowNorm) or FluidListMode (= Liquid) are invalid, because
                //      Ticket #1369 changed from VolumeFlowNorm->VolumeFlowIndex == auto-conversion of PrimaryMR on import
                //
                if (isFluidListModeLiquidOnly)
                {
                    //
                    // Auto-change -> FLM_OnlyGas
                    //
                    m_CalculationChannelSetup.PrimaryMRandUnits.FluidListMode = FluidListMode_t.FLM_OnlyGas;

                    //
                    // Set the Information-flag: "ProcessAfterLoading"....
                    //
                    const UInt32 s_ProcessAfterLoading_Bitmask = 1;
                    SetBit(ref m_CalculationChannelSetup.PrimaryMRandUnits.InfoOptBits, s_ProcessAfterLoading_Bitmask, true);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any node of the first calculation names a physical channel;
        /// later entries of the array are never examined. A null array, a null first entry or a
        /// first entry with no nodes all count as no valid link.
        /// </summary>
        private static bool HasChannelValidLinks(CalculationChannelCalculation[] calculations)
        {
            if (calculations == null) return false;
            var calculation = calculations[0];
            if (calculation == null) return false;
            if (!calculation.Nodes.Any()) return false;

            foreach (var node in calculation.Nodes)
            {
                // The lookup uses the upper-cased form of each source name.
                if (LordeNo.Definitions.Channels.PhysicalChannels.Contains(node.SourceChannel.ToUpper()))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The raw array drives the loop: its length decides how many calculations and nodes are
        /// written. The calculations array and each Nodes array must therefore have at least as
        /// many entries, and any surplus incoming entries are ignored.
        /// </summary>
        private static void UpdateCalculation(ref tBI_CalcChannelCalculation[] raw, CalculationChannelCalculation[] calculations)
        {
            for (int calcIndex = 0; calcIndex < raw.Count(); calcIndex++)
            {
                raw[calcIndex].InfoOptBits = calculations[calcIndex].InfoOptBits;
                StringToAnsiArray(calculations[calcIndex].NonPrimaryResultSourceItemRID, ref raw[calcIndex].RIDChars);
                for (int nodeIndex = 0; nodeIndex < raw[calcIndex].NodeSourceAndOp.Count(); nodeIndex++)
                {
                    UpdateNodeSourceAndOp(ref raw[calcIndex].NodeSourceAndOp[nodeIndex], calculations[calcIndex].Nodes[nodeIndex]);
                }

                // Enumerations are copied as plain numbers. The clip modes are narrowed to byte
                // before the cast to ClipMode_t, which keeps only the low 8 bits of the incoming
                // number in an unchecked context.
                raw[calcIndex].CalculationType.AsIntXX = calculations[calcIndex].CalculationType_ENUM;
                raw[calcIndex].CalcMean = BoolToBool8(calculations[calcIndex].isCalcMean);
                raw[calcIndex].IgnoreFailInput = BoolToBool8(calculations[calcIndex].isIgnoreFailInput);
                raw[calcIndex].Scaling.Enabled = BoolToBool8(calculations[calcIndex].isScaleValue);
                raw[calcIndex].Scaling.Slope = (float)calculations[calcIndex].ScaleSlope;
                raw[calcIndex].Scaling.Offset = (float)calculations[calcIndex].ScaleOffset;
                raw[calcIndex].LowCut.Positive = (float)calculations[calcIndex].LowCutPOS;
                raw[calcIndex].LowCut.Negative = (float)calculations[calcIndex].LowCutNEG;
                raw[calcIndex].HighClipPos.Mode = (ClipMode_t)(byte)calculations[calcIndex].HighClipModePOS_ENUM;
                raw[calcIndex].HighClipPos.Value = (float)calculations[calcIndex].HighClipPOS;
                raw[calcIndex].HighClipNeg.Mode = (ClipMode_t)(byte)calculations[calcIndex].HighClipModeNEG_ENUM;
                raw[calcIndex].HighClipNeg.Value = (float)calculations[calcIndex].HighClipNEG;
            }
        }

        /// <summary>
        /// Converts one node's source name to the raw channel code and copies its sign-handling
        /// value.
        /// </summary>
        private static void UpdateNodeSourceAndOp(ref tBI_NodeSourceAndOp rawNodeSourceAndOp, CalculationChannelCalculationNode node)
        {
            rawNodeSourceAndOp.ChanCode = ChannelStringToByte(node.SourceChannel);
            rawNodeSourceAndOp.SignHandling.AsIntXX = node.SignHandling_ENUM;
        }

        /// <summary>
        /// Sizes every array from the raw data, so the returned calculations and each Nodes array
        /// have exactly the raw lengths that UpdateCalculation later expects.
        /// </summary>
        private static CalculationChannelCalculation[] GetCalculation(ref tBI_CalcChannelCalculation[] raw)
        {
            CalculationChannelCalculation[] calculation = new CalculationChannelCalculation[raw.Count()];
            for (int calcIndex = 0; calcIndex < calculation.Count(); calcIndex++)
            {
                calculation[calcIndex] = new CalculationChannelCalculation();
                calculation[calcIndex].InfoOptBits = raw[calcIndex].InfoOptBits;
                // ErrorOnImport is read from InfoOptBits with mask 1 << 0, which is 1.
                // UpdateCalculation writes back only InfoOptBits, so changing ErrorOnImport alone
                // never reaches the raw record.
                calculation[calcIndex].ErrorOnImport = Bool32ToBool(raw[calcIndex].InfoOptBits, 1 << 0);
                calculation[calcIndex].NonPrimaryResultSourceItemRID = ArrayToString(raw[calcIndex].RIDChars);
                calculation[calcIndex].Nodes = new CalculationChannelCalculationNode[raw[calcIndex].NodeSourceAndOp.Count()];
                for (int nodeIndex = 0; nodeIndex < calculation[calcIndex].Nodes.Count(); nodeIndex++)
                {
                    calculation[calcIndex].Nodes[nodeIndex] = new CalculationChannelCalculationNode();
                    calculation[calcIndex].Nodes[nodeIndex].SourceChannel = ChannelByteToString(raw[calcIndex].NodeSourceAndOp[nodeIndex].ChanCode);
                    calculation[calcIndex].Nodes[nodeIndex].SignHandling_ENUM = raw[calcIndex].NodeSourceAndOp[nodeIndex].SignHandling.AsIntXX;
                }
                calculation[calcIndex].CalculationType_ENUM = raw[calcIndex].CalculationType.AsIntXX;
                // The raw record holds no calculation text, so this is always returned empty and
                // UpdateCalculation never reads it.
                calculation[calcIndex].Calculation =  string.Empty;
                calculation[calcIndex].isCalcMean = Bool8ToBool(raw[calcIndex].CalcMean);
                calculation[calcIndex].isIgnoreFailInput = Bool8ToBool(raw[calcIndex].IgnoreFailInput);
                calculation[calcIndex].isScaleValue = Bool8ToBool(raw[calcIndex].Scaling.Enabled);
                calculation[calcIndex].ScaleSlope = raw[calcIndex].Scaling.Slope;
                calculation[calcIndex].ScaleOffset = raw[calcIndex].Scaling.Offset;
                calculation[calcIndex].LowCutPOS = raw[calcIndex].LowCut.Positive;
                calculation[calcIndex].LowCutNEG = raw[calcIndex].LowCut.Negative;
                calculation[calcIndex].HighClipModePOS_ENUM = (byte)raw[calcIndex].HighClipPos.Mode;
                calculation[calcIndex].HighClipPOS = raw[calcIndex].HighClipPos.Value;
                calculation[calcIndex].HighClipModeNEG_ENUM = (byte)raw[calcIndex].HighClipNeg.Mode;
                calculation[calcIndex].HighClipNEG = raw[calcIndex].HighClipNeg.Value;        
            }

            return calculation;
        }
    }
}
