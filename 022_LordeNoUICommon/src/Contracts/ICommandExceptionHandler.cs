using System;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common.Contracts
{
    /// <summary>
    /// Receives the exceptions of a command's execute handler (RelayCommand).
    /// </summary>
    public interface ICommandExceptionHandler
    {
        void HandleCommandException(Exception exception);
    }

    /// <summary>
    /// Hands a command's exception to the application report manager.
    /// </summary>
    public class CommandExceptionSender : ICommandExceptionHandler
    {
        private readonly IApplicationReportManager m_ApplicationReportManager;

        public CommandExceptionSender(IApplicationReportManager applicationReportManager)
        {
            m_ApplicationReportManager = applicationReportManager;
        }

        public void HandleCommandException(Exception exception)
        {
            m_ApplicationReportManager.HandleException(exception);
        }
    }
}
