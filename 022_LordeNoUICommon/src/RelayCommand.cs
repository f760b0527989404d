using System;
using System.Windows.Input;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common.Contracts;
using LordeNo.UI.Common.Helper;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other
    /// objects by invoking delegates. The default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Action m_ExecuteHandler;
        readonly Func<bool> m_CanExecuteHandler;
        readonly ICommandExceptionHandler m_ExceptionHandler;

        /// <summary>
        /// Without a can-execute handler the command is always enabled.
        /// </summary>
        public RelayCommand(Action executeHandler, IApplicationReportManager appReportManager)
        {
            if (executeHandler == null)
            {
                throw new ArgumentNullException("executeHandler");
            }

            m_ExecuteHandler = executeHandler;
            // Every command gets its own sender bound to the given report manager, which receives
            // all failures of the execute handler.
            m_ExceptionHandler = new CommandExceptionSender(appReportManager);
        }

        /// <summary>
        /// Creates a new command.
        /// </summary>
        /// <param name="executeHandler">The execution logic.</param>
        /// <param name="canExecuteHandler">The execution status logic.</param>
        public RelayCommand(Action executeHandler, Func<bool> canExecuteHandler, IApplicationReportManager appReportManager)
            : this(executeHandler, appReportManager)
        {
            if (canExecuteHandler == null)
            {
                throw new ArgumentNullException("canExecuteHandler");
            }

            m_CanExecuteHandler = canExecuteHandler;
        }


        public bool CanExecute(object parameter)
        {
            if (m_CanExecuteHandler == null)
            {
                return true;
            }
            return m_CanExecuteHandler();
        }

        /// <summary>
        /// Subscribers are attached to the global RequerySuggested event, so WPF re-queries
        /// CanExecute on its own schedule and no explicit raise is needed.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Exceptions from the handler are passed to the exception handler and never reach the
        /// caller or the dispatcher.
        /// </summary>
        public void Execute(object parameter)
        {
            try
            {
                m_ExecuteHandler();
            }
            catch (Exception ex)
            {
                m_ExceptionHandler.HandleCommandException(ex);
            }
        }
    }
}
