/*
 * An ICommand that passes the command parameter on to an execute delegate and an optional
 * can-execute delegate. If no can-execute delegate is given, the command is always enabled.
 * Exceptions thrown while executing go to a CommandExceptionSender built from the report manager
 * instead of leaving Execute. CanExecuteChanged is wired to WPF's CommandManager.RequerySuggested,
 * so WPF decides when bound controls query CanExecute again.
 */
using System;
using System.Windows.Input;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common.Contracts;
using LordeNo.UI.Common.Helper;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other objects by
    /// invoking delegates. The default return value for the CanExecute method is 'true'.
    /// </summary>
    public class RelayCommandWithParameter : ICommand
    {
        /// <summary>
        /// Created once per command in the constructor and used for every failed Execute call.
        /// </summary>
        readonly ICommandExceptionHandler m_ExceptionHandler;

        readonly Action<object> m_ExecutedHandler;
        readonly Func<object, bool> m_CanExecutedHandler;

        #region Constructors

        /// <summary>
        /// A null execute delegate throws at construction, so Execute can call it without a check.
        /// </summary>
        public RelayCommandWithParameter(Action<object> executeHandler, IApplicationReportManager appReportManager)
        {
            if (executeHandler == null)
            {
                throw new ArgumentNullException("executeHandler");
            }

            m_ExecutedHandler = executeHandler;
            m_ExceptionHandler = new CommandExceptionSender(appReportManager);
        }

        /// <summary>
        /// Creates a new command.
        /// </summary>
        /// <param name="executeHandler">The execution logic.</param>
        /// <param name="canExecuteHandler">The execution status logic.</param>
        public RelayCommandWithParameter(Action<object> executeHandler, Func<object, bool> canExecuteHandler, IApplicationReportManager appReportManager)
            : this(executeHandler, appReportManager)
        {
            // The chained constructor has already run, so a null execute delegate is reported
            // before a null can-execute delegate.
            if (canExecuteHandler == null)
            {
                throw new ArgumentNullException("canExecuteHandler");
            }

            m_CanExecutedHandler = canExecuteHandler;
        }

        #endregion // Constructors

        #region ICommand Members

        /// <summary>
        /// The parameter is the one the binding supplies; this class does not check it.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (m_CanExecutedHandler == null)
            {
                return true;
            }
            return m_CanExecutedHandler(parameter);
        }

        /// <summary>
        /// There is no method to raise this event; subscribers are attached to the static
        /// RequerySuggested event, which WPF raises whenever it thinks command states may have
        /// changed.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Any exception from the delegate is caught and given to the handler, so it only escapes
        /// if the handler itself throws. This method is virtual, so derived commands can add
        /// behaviour around it.
        /// </summary>
        public virtual void Execute(object parameter)
        {
            try
            {
                m_ExecutedHandler(parameter);
            }
            catch (Exception ex)
            {
                m_ExceptionHandler.HandleCommandException(ex);
            }
        }

        #endregion // ICommand Members
    }
}
