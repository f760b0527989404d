/*
 * Checks a physical channel for enabled alarms and remote actions that would conflict with adding
 * a sensor, and then either switches them off or copies them to a calculation channel.
 * GetConflicts only reports what is enabled. DisableConflicts and MoveConflicts both end with
 * every alarm and remote action on the physical channel deactivated. MoveConflicts copies the
 * settings first, so a caller that wants to keep them must use it rather than DisableConflicts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Logic
{
    public class AddSensorConflictChecker
    {
        readonly PhysicalChannelProxy m_PhysicalChannelProxy;
        /// <summary>
        /// Only GetConflicts writes this field, and each call replaces it with a fresh instance, so
        /// a result from an earlier call is never changed afterwards.
        /// </summary>
        AddSensorConflicts m_Conflicts;

        public AddSensorConflictChecker(PhysicalChannelProxy physicalChannelProxy)
        {
            m_PhysicalChannelProxy = physicalChannelProxy;
        }

        internal AddSensorConflicts GetConflicts()
        {
            m_Conflicts = new AddSensorConflicts();
            if (m_PhysicalChannelProxy.Alarms.Alarms.Any(a => a.IsEnabled.Value))
            {
                m_Conflicts.AddConflict(EAddSensorConflict.Alarm);
            }
            if (m_PhysicalChannelProxy.RemoteActions.RemoteActions.Any(a => a.IsEnabled.Value))
            {
                m_Conflicts.AddConflict(EAddSensorConflict.RemoteAction);
            }
            return m_Conflicts;
        }

        internal void DisableConflicts()
        {
            Helpers.DeactivateAllAlarmsAndRemoteActions(m_PhysicalChannelProxy);
        }

        internal void MoveConflicts(CalculationChannelProxy calculationChannel)
        {
            // The enabled alarms are collected into a list before anything is changed, so Any and
            // the copy loop work on the same set.
            var alarms = m_PhysicalChannelProxy.Alarms.Alarms.Where(a => a.IsEnabled.Value).ToList();
            if (alarms.Any())
            {
                MoveAlarms(alarms, calculationChannel);
            }
            var remoteActions = m_PhysicalChannelProxy.RemoteActions.RemoteActions.Where(a => a.IsEnabled.Value).ToList();
            if (remoteActions.Any())
            {
                MoveRemoteActions(remoteActions, calculationChannel);
            }
            // This runs after both copies, because the copies read the source values and the
            // source items must still be filled in at that point.
            Helpers.DeactivateAllAlarmsAndRemoteActions(m_PhysicalChannelProxy);
        }

        static void MoveAlarms(IEnumerable<AlarmProxy> alarms, CalculationChannelProxy calculationChannel)
        {
            foreach (var alarm in alarms)
            {
                // Target alarms are matched by Id. A source alarm with no match on the calculation
                // channel is not copied, but it is still deactivated on the physical channel
                // afterwards.
                var targetAlarm = calculationChannel.Alarms.Alarms.FirstOrDefault(a => a.Id == alarm.Id);
                if (targetAlarm != null)
                {
                    targetAlarm.IsEnabled.Value = true;
                    targetAlarm.SourceCategory.Value = alarm.SourceCategory.Value;
                    targetAlarm.SourceItemId.Value = alarm.SourceItemId.Value;
                    targetAlarm.Function.Value = alarm.Function.Value;
                    targetAlarm.Mode.Value = alarm.Mode.Value;
                    targetAlarm.Trigger.Value = alarm.Trigger.Value;
                    targetAlarm.Hysterese.Value = alarm.Hysterese.Value;
                    targetAlarm.WindowCenter.Value = alarm.WindowCenter.Value;
                    targetAlarm.WindowWidth.Value = alarm.WindowWidth.Value;
                    targetAlarm.HoldInterval.Value = alarm.HoldInterval.Value;
                    targetAlarm.GlitchInterval.Value = alarm.GlitchInterval.Value;
                    targetAlarm.FailDelay.Value = alarm.FailDelay.Value;
                }
            }
            // The channel is marked as changed even when no alarm found a match.
            calculationChannel.SetIsChanged(true);
        }

        /// <summary>
        /// Verschiebt alle Fernschaltungs-Einstellungen
        /// außer CurveReposition und AutoImpulseWidth.
        /// </summary>
        static void MoveRemoteActions(IEnumerable<RemoteActionProxy> remoteActions, CalculationChannelProxy calculationChannel)
        {
            foreach (var remoteAction in remoteActions)
            {
                var type = remoteAction.Type;
                // Remote actions of these two types are never copied. Other types are matched to
                // the target by Type, so only the first target of each type is updated.
                if (type != ERemoteActionType.ActivateFastFood
                    && type != ERemoteActionType.NoCalcChanUse)
                {
                    var targetRemoteAction = calculationChannel.RemoteActions.RemoteActions.FirstOrDefault(ra => ra.Type == type);
                    if (targetRemoteAction != null)
                    {
                        targetRemoteAction.IsEnabled.Value = true;
                        targetRemoteAction.ActivatedBy.Value = remoteAction.ActivatedBy.Value;
                    }
                }
            }
            calculationChannel.SetIsChanged(true);
        }
    }
}
