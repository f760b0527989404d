using LordeNo.Contracts.DataSource;

namespace LordeNo.Logic
{
    /// <remarks>
    /// Rules of the alarm facade. They follow what the alarm proxy writes: nothing while the alarm
    /// is disabled, trigger and hysteresis for the limit functions, centre and width for the window
    /// functions, neither for the error function.
    /// </remarks>
    public partial class AlarmFacade
    {
        private void AddAllRules()
        {
            Rule.IfRelevantAndTrue(m_IsEnabled)
                .SetRelevant(m_SourceCategory, m_SourceItemRid, m_Function, m_Mode, m_HoldInterval, m_GlitchInterval, m_FailDelay);

            Rule.IfRelevantAndTrue(m_IsEnabled).And.IfRelevantAndEqualsAny(m_Function, EAlarmFunction.Max, EAlarmFunction.Min)
                .SetRelevant(m_Trigger, m_Hysterese);

            Rule.IfRelevantAndTrue(m_IsEnabled).And.IfRelevantAndEqualsAny(m_Function, EAlarmFunction.InsideWindow, EAlarmFunction.OutsideWindow)
                .SetRelevant(m_WindowCenter, m_WindowWidth);
        }
    }
}
