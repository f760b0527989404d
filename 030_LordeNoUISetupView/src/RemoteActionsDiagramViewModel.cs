/*
 * Container diagram for remote actions. It wraps each remote action in an entity view model and
 * hands these, with the localized tab header, to the container base. It exposes two flags telling
 * whether any active action is triggered by inputs or by event triggers.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using System.Linq;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class RemoteActionsDiagramViewModel : EntityContainerDiagramViewModel
    {
        [Obsolete("For WPF Designer Use only")]
        public RemoteActionsDiagramViewModel()
        {
        }

        /// <summary>
        /// The header is passed as a delegate, so its text is read when it is needed rather than
        /// fixed at construction.
        /// </summary>
        public RemoteActionsDiagramViewModel(ILogicRemoteActions actions, ILogicProcessInputs logicInputs, ILogicAlarms alarms,
            IEditStateValueProvider valueProvider) : base(GetEntities(actions, logicInputs, alarms, valueProvider), () => Localization.UI.UI.SetupViewTabRemoteActionsHeader)
        {
        }

        private static IEnumerable<RemoteActionEntityViewModel> GetEntities(ILogicRemoteActions actions, ILogicProcessInputs inputs, ILogicAlarms alarms, IEditStateValueProvider valueProvider)
        {
            // Select is lazy, so entity view models are created as the sequence is enumerated.
            return actions.RemoteActions.Select(ra => new RemoteActionEntityViewModel(ra, inputs, alarms, valueProvider));
        }

        public bool AnyRemoteActionsByInputs
        {
            get
            {
                // In the WPF designer this flag and the event-trigger flag below both return true,
                // regardless of the entities.
                if (Designer.Active) return true;

                // This is true when at least one entity is both active and activated by an input;
                // an empty container gives false.
                return Entities.OfType<RemoteActionEntityViewModel>().Any(ra => ra.IsActive && ra.ActivatedByInput);
            }
        }

        public bool AnyRemoteActionsByEventTriggers
        {
            get
            {
                if (Designer.Active) return true;
                
                // Same rule as above, but for actions activated by an event trigger.
                return Entities.OfType<RemoteActionEntityViewModel>().Any(ra => ra.IsActive && ra.ActivatedByEventTrigger);
            }
        }
    }
}
