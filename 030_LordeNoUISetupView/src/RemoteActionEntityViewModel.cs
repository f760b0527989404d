/*
 * Shows one remote action as a diagram entity whose lower text is the value of ActivatedBy. The
 * constructor passes the action's name and enabled flag to the base and listens to ActivatedBy,
 * raising the lower-text change on each update until Unsubscribe detaches the handler. The
 * activation source is classified by matching the ActivatedBy string against process input names
 * and alarm ids.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.UI.SetupView.ViewModels.Diagrams.EntityViewModels;

namespace LordeNo.UI.SetupView
{
    public class RemoteActionEntityViewModel : FlexibleEntityDiagramViewModel
    {
        readonly ILogicRemoteAction m_RemoteAction;
        readonly ILogicProcessInputs m_Inputs;
        readonly ILogicAlarms m_Alarms;

        public RemoteActionEntityViewModel(ILogicRemoteAction remoteAction, ILogicProcessInputs inputs, ILogicAlarms alarms, IEditStateValueProvider valueProvider)
            : base(remoteAction.LocalizedName, remoteAction.IsEnabled, valueProvider)
        {
            m_RemoteAction = remoteAction;
            m_Inputs = inputs;
            m_Alarms = alarms;
            m_RemoteAction.ActivatedBy.ValueChanged += FireLowerTextChanged;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            m_RemoteAction.ActivatedBy.ValueChanged -= FireLowerTextChanged;
        }

        public bool ActivatedByInput
        {
            get
            {
                // Exact string match against input names; if an input name equals an alarm id,
                // both this and ActivatedByEventTrigger return true.
                return m_Inputs.AllProcessInputs.Any(inp => inp.Name == m_RemoteAction.ActivatedBy.Value);
            }
        }

        public bool ActivatedByEventTrigger
        {
            get
            {
                return m_Alarms.Alarms.Any(alarm => alarm.Id == m_RemoteAction.ActivatedBy.Value);
            }
        }

        public override bool IsActive
        {
            get
            {
                // The designer flag forces the entity active; otherwise the base implementation
                // decides.
                return Common.Designer.Active || base.IsActive;
            }
        }

        protected override string LowerTextImp
        {

            get
            {
                if (!Common.Designer.Active)
                {
                    return m_RemoteAction.ActivatedBy.Value;
                }

                return "Lower";
            }
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // The lambda reads LocalizedName when the value is requested, not when this
            // transmitter is created.
            yield return new RelevantTransmitter(new ConstantTransmitterValueString(Localization.Setup.Setup.CommonName, () => m_RemoteAction.LocalizedName));
            yield return new RelevantTransmitter(m_RemoteAction.IsEnabled);
            yield return new RelevantTransmitter(m_RemoteAction.ActivatedBy);
        }
    }
}
