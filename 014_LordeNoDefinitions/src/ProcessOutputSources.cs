/*
 * Classifies process output sources in two forms: enum checks that say whether a source id belongs
 * to the impulse, alarm or signal diagnostics group, and lists of four-character source codes per
 * group. The impulse, alarm status and properties lists are held here; the other groups are
 * forwarded from AlarmSources, so changes there show up through these properties. The impulse and
 * alarm string lists spell the same ids that the matching Is... methods accept, so each pair must
 * be edited together.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Definitions
{
    public static class ProcessOutputSources
    {
        /// <summary>
        /// Returns true for the twelve impulse and energy counter ids, the same set spelled as
        /// strings in s_Impulse; any other value, including an undefined enum number, falls through
        /// to false.
        /// </summary>
        public static bool IsImpulseSource(EProcessOutputSourceRid sourceRid)
        {
            // The energy counters (IH..) are grouped with the impulse counters here.
            switch (sourceRid)
            {
                case EProcessOutputSourceRid.IVA_:
                case EProcessOutputSourceRid.IVP_:
                case EProcessOutputSourceRid.IVN_:
                case EProcessOutputSourceRid.INA_:
                case EProcessOutputSourceRid.INP_:
                case EProcessOutputSourceRid.INN_:
                case EProcessOutputSourceRid.IMA_:
                case EProcessOutputSourceRid.IMP_:
                case EProcessOutputSourceRid.IMN_:
                case EProcessOutputSourceRid.IHA_:
                case EProcessOutputSourceRid.IHP_:
                case EProcessOutputSourceRid.IHN_:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only the four alarm status entities (R1__ to R4__) count; any other source, including an unknown value,
        /// returns false.
        /// </summary>
        public static bool IsAlarmSource(EProcessOutputSourceRid sourceRid)
        {
            switch (sourceRid)
            {
                case EProcessOutputSourceRid.R1__:
                case EProcessOutputSourceRid.R2__:
                case EProcessOutputSourceRid.R3__:
                case EProcessOutputSourceRid.R4__:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true for ten ids: sound speed, flow velocity and intersection channels 1 to 3
        /// each, plus signal quality. The SignalDiagnostics string list comes from AlarmSources and
        /// is not checked against this set here.
        /// </summary>
        public static bool IsSignalDiagnosticsSource(EProcessOutputSourceRid sourceRid)
        {
            switch (sourceRid)
            {
                case EProcessOutputSourceRid.DiagnosticChannelSoundSpeed1:
                case EProcessOutputSourceRid.DiagnosticChannelSoundSpeed2:
                case EProcessOutputSourceRid.DiagnosticChannelSoundSpeed3:
                case EProcessOutputSourceRid.DiagnosticChannelFlowVelocity1:
                case EProcessOutputSourceRid.DiagnosticChannelFlowVelocity2:
                case EProcessOutputSourceRid.DiagnosticChannelFlowVelocity3:
                case EProcessOutputSourceRid.DiagnosticChannelOwidIntersection1:
                case EProcessOutputSourceRid.DiagnosticChannelOwidIntersection2:
                case EProcessOutputSourceRid.DiagnosticChannelOwidIntersection3:
                case EProcessOutputSourceRid.DiagnosticChannelSignalQuality:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// This and the other AlarmSources-backed properties return that class's list as is, so
        /// both classes hand out the same instance.
        /// </summary>
        public static IList<string> Soundspeed
        {
            get { return AlarmSources.Soundspeed; }
        }

        public static IList<string> FlowMoment
        {
            get { return AlarmSources.FlowMoment; }
        }

        public static IList<string> Totalizing
        {
            get { return AlarmSources.Totalizing; }
        }

        /// <summary>
        /// Impulse, AlarmStatus and Properties return arrays typed as IList: Add or Remove throws
        /// NotSupportedException, but an element can still be overwritten through the indexer, and
        /// every caller would then see the change.
        /// </summary>
        public static IList<string> Impulse
        {
            get { return s_Impulse; }
        }

        public static IList<string> AlarmStatus
        {
            get { return s_AlarmStatus; }
        }

        public static IList<string> Properties
        {
            get { return s_Properties; }
        }

        public static IList<string> SignalDiagnostics
        {
            get { return AlarmSources.SignalDiagnostics; }
        }

        public static IList<string> Hpi
        {
            get { return AlarmSources.Hpi; }
        }

        public static IList<string> HpiInterface
        {
            get { return AlarmSources.HpiInterface; }
        }

        public static IList<string> MiscInfo
        {
            get { return AlarmSources.MiscInfo; }
        }

        public static IList<string> ExtendedDiagnostics
        {
            get { return AlarmSources.ExtendedDiagnostics; }
        }

        #region Constant Lists ("PRIVATE" Fields)

        private static readonly IList<string> s_Impulse = new[]
            {"IVA_", "IVP_", "IVN_", "INA_", "INP_", "INN_", "IMA_", "IMP_", "IMN_", "IHA_", "IHP_", "IHN_"};

        /// <summary>
        /// Four alarm status prefixes, the same four sources accepted by IsAlarmSource.
        /// </summary>
        private static readonly IList<string> s_AlarmStatus = new[] {"R1__", "R2__", "R3__", "R4__"};

        /// <summary>
        /// Fourteen property codes, each four characters long like every code in this class, with
        /// an underscore filling the last place when the code has only three letters.
        /// </summary>
        private static readonly IList<string> s_Properties = new[]
            {"PTF_", "PTX_", "PTS_", "PTR_", "PTD_", "PPF_", "PPX_", "PPS_", "PPR_", "PPD_", "PROH", "PVK_", "PVD_", "PGCF"};

        #endregion
    }
}
