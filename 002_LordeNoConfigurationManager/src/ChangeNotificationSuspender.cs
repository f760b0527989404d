using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Returned by ConfigurationManager.SuspendChangeNotifications; disposing it resumes the change
    /// notifications once.
    /// </summary>
    internal class ChangeNotificationSuspender : IChangeNotificationSuspender
    {
        private ConfigurationManager m_Manager;
        private readonly bool m_SendChangeMessage;
        private readonly object m_Container;

        /// <summary>
        /// On resume, the last held-back change is sent if sendFinalNotification is true.
        /// </summary>
        public ChangeNotificationSuspender(ConfigurationManager manager, bool sendFinalNotification)
        {
            m_Manager = manager;
            m_SendChangeMessage = sendFinalNotification;
            m_Container = null;
        }

        /// <summary>
        /// On resume, one change naming the container is sent.
        /// </summary>
        public ChangeNotificationSuspender(ConfigurationManager manager, object container)
        {
            m_Manager = manager;
            m_SendChangeMessage = true;
            m_Container = container;
        }

        public void Dispose()
        {
            if (m_Manager == null)
            {
                return;
            }

            m_Manager.ResumeChangeNotifications(m_SendChangeMessage, m_Container);
            m_Manager = null;
        }
    }
}
