/*
 * Holds the two-way mapping between a channel's raw setup sections and the generated channel
 * objects, shared by channel blob subclasses. Each Update helper takes a raw section by ref and
 * overwrites its fields from the matching object. Each Get helper builds new objects from a raw
 * section without changing it. A subclass calls one pair per section of its own setup record, and
 * the pairs mirror each other field by field, apart from the narrowing and status-bit rules noted
 * at each helper.
 */
using System;
using System.Linq;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.ArmFluxus.Raw;

namespace LordeNo.DataSource.ArmFluxus
{
    abstract class ChannelBlob : Blob
    {
        protected ChannelBlob(BlobHeader header)
            : base(header)
        {
        }        

        /// <summary>
        /// Each BoolToBool8 call starts from the status produced by the line before it, so the
        /// Valid and Processed bits are combined into one ChanStatus. Valid is passed as isActive
        /// or isValid, so an active channel is always stored as valid: isActive true with isValid
        /// false reads back with both true.
        /// </summary>
        protected static void UpdateIDAndNames(ref tBI_ChannelID rawID, ref tBI_ChannelNameAndTagStrings rawNameAndTag, ChannelIDandNames idAndNames)
        {
            rawID.ChanCode = ChannelStringToByte(idAndNames.ChannelID);
            rawID.ChanStatus = BoolToBool8(rawID.ChanStatus, idAndNames.isActive || idAndNames.isValid, (int)tBI_ChannelID.tBI_ChanStatus.ChanStatus_Valid);
            rawID.ChanStatus = BoolToBool8(rawID.ChanStatus, idAndNames.isActive, (int)tBI_ChannelID.tBI_ChanStatus.ChanStatus_Processed);
            rawNameAndTag.InfoOptBits = idAndNames.InfoOptBits;
            rawNameAndTag.MeasPointName = StringToUnicodeArray(idAndNames.MeasPoint, 16);
            rawNameAndTag.MeasPointID = StringToUnicodeArray(idAndNames.MeasPointID, 16);
        }

        protected static void UpdatePrimaryResultAndUnits(ref tBI_PrimaryMRandUnits raw, ChannelPrimaryResultAndUnits resultsAndUnits)
        {
            raw.InfoOptBits = resultsAndUnits.InfoOptBits;
            raw.PrimaryMR.AsIntXX = resultsAndUnits.PrimaryMeasResult_ENUM;
            raw.FlowVelocity.AsIntXX = resultsAndUnits.Units.FlowVelocity_ENUM;
            raw.HeatFlow.AsIntXX = resultsAndUnits.Units.HeatFlow_ENUM;
            // The three totals go into 16-bit union members through ushort casts; in an unchecked
            // context a value above 65535 keeps only its low 16 bits.
            raw.HeatTotal.Union1.AsInt16XX = (ushort)resultsAndUnits.Units.HeatTotal_ENUM;
            raw.MassFlow.AsIntXX = resultsAndUnits.Units.MassFlow_ENUM;
            raw.MassTotal.Union1.AsInt16XX = (ushort)resultsAndUnits.Units.MassTotal_ENUM;
            raw.VolumeFlow.AsIntXX = resultsAndUnits.Units.VolumeFlow_ENUM;
            raw.VolumeTotal.Union1.AsInt16XX = (ushort)resultsAndUnits.Units.VolumeTotal_ENUM;
            // The four byte-sized units are bounded by their enum counts first, so an out-of-range
            // number is stored as 0 rather than as an undefined member.
            raw.Concentration = (UnitConcentration_t)(byte)GetEnumOrDefault(resultsAndUnits.Units.Concentration_ENUM, (uint)UnitConcentration_t.UnitConcentration_Count);
            raw.FractionMol = (UnitFractionMol_t)(byte)GetEnumOrDefault(resultsAndUnits.Units.FractionMol_ENUM, (uint)UnitFractionMol_t.UnitFractionMol_Count);
            raw.FractionMass = (UnitFractionMass_t)(byte)GetEnumOrDefault(resultsAndUnits.Units.FractionMass_ENUM, (uint)UnitFractionMass_t.UnitFractionMass_Count);
            raw.FractionVolume = (UnitFractionVolume_t)(byte)GetEnumOrDefault(resultsAndUnits.Units.FractionVolume_ENUM, (uint)UnitFractionVolume_t.UnitFractionVolume_Count);
        }

        /// <summary>
        /// Maps any value at or beyond enumCount to 0 and passes smaller values through. With a
        /// count of 5, the value 7 becomes 0 while 3 stays 3, and 257 becomes 0 instead of wrapping
        /// to 1 in the caller's byte cast.
        /// </summary>
        private static uint GetEnumOrDefault(uint value, uint enumCount)
        {
            if (value >= enumCount)     // can happen if the values were patched incorrect
                return 0;               // fallback to 0 the default in enums is set to index 0!
            else
                return value;
        }

        /// <summary>
        /// The times and the delay are narrowed with uint casts and the threshold with a float cast
        /// before being stored.
        /// </summary>
        protected static void UpdateDampings(ref tBI_Damping raw, ChannelDampings dampings)
        {
            raw.InfoOptBits = dampings.InfoOptBits;
            raw.DampingTime = (uint)dampings.Time;
            raw.DynamicDamping.TimeConst = (uint)dampings.Dynamic.Time;
            raw.DynamicDamping.Threshold = (float)dampings.Dynamic.Threshold;
            raw.ProcErrorDelay = (uint)dampings.ProcErrorDelay;
        }

        /// <summary>
        /// Writes the five links one by one. The object's StopTotalizer is stored in the raw
        /// HoldTotalizer link, and GetRemoteActions maps it back the same way.
        /// </summary>
        protected static void UpdateRemoteActions(ref tBI_RemoteActionsLinkage raw, ChannelRemoteActions remoteActions)
        {
            raw.InfoOptBits = remoteActions.InfoOptBits;
            UpdateRemoteActionLink(ref raw.ActivateFastFood, remoteActions.ActivateFastFood);
            UpdateRemoteActionLink(ref raw.ResetTotalizer, remoteActions.ResetTotalizer);
            UpdateRemoteActionLink(ref raw.SignalLock, remoteActions.SignalLock);
            UpdateRemoteActionLink(ref raw.HoldTotalizer, remoteActions.StopTotalizer);
            UpdateRemoteActionLink(ref raw.NoCalcChanUse, remoteActions.NoCalcChanUse);
        }

        /// <summary>
        /// Copies the flag bits and the enabled flag, then writes the name of the triggering input
        /// into the existing InputName array in place.
        /// </summary>
        private static void UpdateRemoteActionLink(ref tBI_RemoteActionLink rawRemoteActionLink, RemoteAction remoteAction)
        {
            rawRemoteActionLink.InfoOptBits = remoteAction.InfoOptBits;
            rawRemoteActionLink.Enabled = BoolToBool8(remoteAction.isEnabled);
            StringToAnsiArray(remoteAction.ActivatedBy, ref rawRemoteActionLink.InputName);
        }

        /// <summary>
        /// The raw LimitItems array decides how many alarms are written; alarms.Alarm must hold at
        /// least that many entries, and extras are ignored.
        /// </summary>
        protected static void UpdateAlarms(ref tBI_LimitValueDetect raw, ChannelAlarms alarms)
        {
            raw.InfoOptBits = alarms.InfoOptBits;
            for (int alarmIndex = 0; alarmIndex < raw.LimitItems.Count(); alarmIndex++)
                UpdateLimitItem(ref raw.LimitItems[alarmIndex], alarms.Alarm[alarmIndex]);
        }

        private static void UpdateLimitItem(ref tBI_LimitValueItem rawLimitItem, ChannelAlarmsAlarm alarm)
        {
            // RNrID is stored in the raw Reserved field, so that field is rewritten from the
            // object on every update instead of keeping its loaded bytes.
            StringToAnsiArray(alarm.RNrID, ref rawLimitItem.Reserved);
            rawLimitItem.Enabled = BoolToBool8(alarm.Enabled);
            StringToAnsiArray(alarm.SourceItemRID, ref rawLimitItem.RIDChars);
            // The ushort cast narrows CtrlBits to 16 bits.
            rawLimitItem.CtrlBits = (ushort)alarm.CtrlBits;
            rawLimitItem.TriggerFunction.AsIntXX = alarm.Function_ENUM;
            rawLimitItem.TriggerMode.AsIntXX = alarm.Mode_ENUM;
            rawLimitItem.LimitValue = (float)alarm.Trigger;
            rawLimitItem.Hysteresis = (float)alarm.Hysterese;
            rawLimitItem.HoldInterval = (float)alarm.HoldInterval;
            rawLimitItem.GlitchInt = (float)alarm.GlitchInterval;
            rawLimitItem.FailDelay = (float)alarm.FailDelay;
        }

        /// <summary>
        /// Returns a new object with TypeSpecified always true, whatever the raw data holds.
        /// isValid and isActive come from separate bits of the single ChanStatus value that
        /// UpdateIDAndNames writes.
        /// </summary>
        protected static ChannelIDandNames GetIDAndNames(ref tBI_ChannelID rawID, ref tBI_ChannelNameAndTagStrings rawNameAndTag)
        {
            ChannelIDandNames idAndNames = new ChannelIDandNames
                {
                    ChannelID = ChannelByteToString(rawID.ChanCode),
                    isValid = Bool8ToBool(rawID.ChanStatus, (int)tBI_ChannelID.tBI_ChanStatus.ChanStatus_Valid),
                    isActive = Bool8ToBool(rawID.ChanStatus, (int)tBI_ChannelID.tBI_ChanStatus.ChanStatus_Processed),
                    TypeSpecified = true,
                    InfoOptBits = rawNameAndTag.InfoOptBits,
                    MeasPoint = ArrayToString(rawNameAndTag.MeasPointName),
                    MeasPointID = ArrayToString(rawNameAndTag.MeasPointID)
                };
            return idAndNames;
        }

        /// <summary>
        /// Mirrors UpdatePrimaryResultAndUnits; the byte-sized units come back as stored, so a
        /// value that GetEnumOrDefault replaced with 0 reads back as 0, not as the original number.
        /// </summary>
        protected static ChannelPrimaryResultAndUnits GetPrimaryResultAndUnits(ref tBI_PrimaryMRandUnits raw)
        {
            ChannelPrimaryResultAndUnits result = new ChannelPrimaryResultAndUnits 
            { 
                InfoOptBits = raw.InfoOptBits,
                PrimaryMeasResult_ENUM = raw.PrimaryMR.AsIntXX,
                Units = new ChannelPrimaryResultAndUnitsUnits
                {
                    FlowVelocity_ENUM = raw.FlowVelocity.AsIntXX,
                    HeatFlow_ENUM = raw.HeatFlow.AsIntXX,
                    HeatTotal_ENUM = raw.HeatTotal.Union1.AsInt16XX,
                    MassFlow_ENUM = raw.MassFlow.AsIntXX,
                    MassTotal_ENUM = raw.MassTotal.Union1.AsInt16XX,
                    VolumeFlow_ENUM = raw.VolumeFlow.AsIntXX,
                    VolumeTotal_ENUM = raw.VolumeTotal.Union1.AsInt16XX,
                    Concentration_ENUM = (byte)raw.Concentration,
                    FractionMol_ENUM = (byte)raw.FractionMol,
                    FractionMass_ENUM = (byte)raw.FractionMass,
                    FractionVolume_ENUM = (byte)raw.FractionVolume
                }
            };
            return result;
        }

        protected static ChannelDampings GetDampings(ref tBI_Damping raw)
        {
            ChannelDampings result = new ChannelDampings
            {
                InfoOptBits = raw.InfoOptBits,
                Time = raw.DampingTime,
                Dynamic = new ChannelDampingsDynamic 
                { 
                    Time = raw.DynamicDamping.TimeConst,
                    Threshold = raw.DynamicDamping.Threshold
                },
                ProcErrorDelay = raw.ProcErrorDelay
            };
            return result;
        }

        /// <summary>
        /// Builds a separate RemoteAction for each link, so callers can edit the result without
        /// touching the raw section; the raw HoldTotalizer link fills StopTotalizer.
        /// </summary>
        protected static ChannelRemoteActions GetRemoteActions(ref tBI_RemoteActionsLinkage raw)
        {
            ChannelRemoteActions result = new ChannelRemoteActions
            {
                InfoOptBits = raw.InfoOptBits,
                ActivateFastFood = new RemoteAction
                {
                    InfoOptBits = raw.ActivateFastFood.InfoOptBits,
                    isEnabled = Bool8ToBool(raw.ActivateFastFood.Enabled),
                    ActivatedBy = ArrayToString(raw.ActivateFastFood.InputName)
                },
                ResetTotalizer = new RemoteAction
                {
                    InfoOptBits = raw.ResetTotalizer.InfoOptBits,
                    isEnabled = Bool8ToBool(raw.ResetTotalizer.Enabled),
                    ActivatedBy = ArrayToString(raw.ResetTotalizer.InputName)
                },
                SignalLock = new RemoteAction
                {
                    InfoOptBits = raw.SignalLock.InfoOptBits,
                    isEnabled = Bool8ToBool(raw.SignalLock.Enabled),
                    ActivatedBy = ArrayToString(raw.SignalLock.InputName)
                },
                StopTotalizer = new RemoteAction
                {
                    InfoOptBits = raw.HoldTotalizer.InfoOptBits,
                    isEnabled = Bool8ToBool(raw.HoldTotalizer.Enabled),
                    ActivatedBy = ArrayToString(raw.HoldTotalizer.InputName)
                },
                NoCalcChanUse = new RemoteAction
                {
                    InfoOptBits = raw.NoCalcChanUse.InfoOptBits,
                    isEnabled = Bool8ToBool(raw.NoCalcChanUse.Enabled),
                    ActivatedBy = ArrayToString(raw.NoCalcChanUse.InputName)
                }
            };
            return result;
        }

        /// <summary>
        /// The result always has exactly the raw LimitItems length, which is the count UpdateAlarms
        /// later expects, and every element is newly created rather than left null.
        /// </summary>
        protected static ChannelAlarms GetAlarms(ref tBI_LimitValueDetect raw)
        {
            var result = new ChannelAlarms
            { 
                InfoOptBits = raw.InfoOptBits,
                Alarm = new ChannelAlarmsAlarm[raw.LimitItems.Count()]
            };

            for (int i = 0; i < result.Alarm.Count(); i++)
            {
                result.Alarm[i] = new ChannelAlarmsAlarm
                { 
                    RNrID = ArrayToString(raw.LimitItems[i].Reserved),
                    Enabled = Bool8ToBool(raw.LimitItems[i].Enabled),
                    SourceItemRID = ArrayToString(raw.LimitItems[i].RIDChars),
                    CtrlBits = raw.LimitItems[i].CtrlBits,
                    Function_ENUM = raw.LimitItems[i].TriggerFunction.AsIntXX,
                    Mode_ENUM = raw.LimitItems[i].TriggerMode.AsIntXX,
                    Trigger = raw.LimitItems[i].LimitValue,
                    Hysterese = raw.LimitItems[i].Hysteresis,
                    HoldInterval = raw.LimitItems[i].HoldInterval,
                    GlitchInterval = raw.LimitItems[i].GlitchInt,
                    FailDelay = raw.LimitItems[i].FailDelay
                };
            }

            return result;
        }
    }
}
