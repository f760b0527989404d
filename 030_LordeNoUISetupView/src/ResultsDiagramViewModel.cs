/*
 * Holds the logger entity shown in the results area of the diagram. It is built either from the
 * logger settings and value provider or, for the WPF designer, with no model. Unsubscribe forwards
 * to the logger.
 */
using System;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class ResultsDiagramViewModel : NotifyBase
    {
        [Obsolete("For WPF Designer Use only")]
        public ResultsDiagramViewModel()
        {
            Logger = new LoggerEntityViewModel();
        }

        public ResultsDiagramViewModel(ILogicLoggerSettingsSettings logger, IEditStateValueProvider valueProvider)
        {
            Logger = new LoggerEntityViewModel(logger, valueProvider);
        }

        public LoggerEntityViewModel Logger { get; private set; }

        public void Unsubscribe()
        {
            Logger.Unsubscribe();
        }
    }
}
