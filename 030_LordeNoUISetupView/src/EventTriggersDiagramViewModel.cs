/*
 * Builds the alarms diagram: each alarm from the supplied ILogicAlarms becomes an
 * EventTriggerEntityViewModel sharing one edit-state value provider. The base container gets these
 * entities and a lambda that returns the localized alarms tab header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.DataSource;
using LordeNo.UI.Common;
using LordeNo.Definitions;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{

    public class EventTriggersDiagramViewModel : EntityContainerDiagramViewModel
    {
        #region CTors

        [Obsolete("For WPF Designer Use only")]
        public EventTriggersDiagramViewModel()
        {
        }

        public EventTriggersDiagramViewModel(ILogicAlarms alarms, IEditStateValueProvider valueProvider)
            : base(GetEntities(alarms, valueProvider), () => Localization.UI.UI.SetupViewTabAlarmsHeader)
        {
        }

        private static IEnumerable<EntityDiagramViewModel> GetEntities(ILogicAlarms alarms, IEditStateValueProvider valueProvider)
        {
            // The sequence is not materialized, so each enumeration of it constructs fresh entity
            // view models.
            return alarms.Alarms.Select(a => new EventTriggerEntityViewModel(a, valueProvider));
        } 
        #endregion
    }
}
