using System;

namespace LordeNo.Configuration.Contracts
{
    /// <summary>
    /// Returned by IConfigurationManager.SuspendChangeNotifications; disposing it resumes the change events.
    /// </summary>
    public interface IChangeNotificationSuspender : IDisposable
    {
    }
}
