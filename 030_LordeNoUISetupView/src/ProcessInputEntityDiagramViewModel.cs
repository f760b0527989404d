/*
 * Base diagram entry for process inputs. It passes the input's name, active flag and terminals to
 * the pin entry, and narrows the active state to inputs measured through an enabled linkage. Its
 * transmitter list gives name, terminals and active flag, which derived input entries extend.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using System.Linq;
using LordeNo.UI.Common;
using LordeNo.UI.SetupView.ViewModels.Diagrams.EntityViewModels;

namespace LordeNo.UI.SetupView
{
    public class ProcessInputEntityDiagramViewModel : PinDiagramViewModel
    {
        private readonly ILogicProcessInput m_Input;
        private readonly IEnumerable<ILogicInputLinkage> m_Linkages;

        protected ProcessInputEntityDiagramViewModel(ILogicProcessInput input, IEditStateValueProvider valueProvider, IEnumerable<ILogicInputLinkage> linkages) : base (input.Name, input.IsActive, input.Terminals, valueProvider)
        {
            m_Input = input;
            m_Linkages = linkages;
        }

        public override bool IsActive
        {
            get
            {
                // The entry is active only if the base says so and some enabled linkage names this
                // input as its measuring input. For example, if the one linkage pointing at this
                // input is disabled, the entry shows inactive; with no linkages the result is
                // false.
                return base.IsActive && m_Linkages.Where(l => l.IsEnabled.Value).Select(l => l.MeasuredByInput.Value).Contains(m_Input.Name);
            }
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            yield return new RelevantTransmitter(new ConstantTransmitterValueString(Localization.Setup.Setup.CommonName, () => m_Input.Name));
            // The terminals entry is left out when the input's terminal text is null or empty.
            if (!string.IsNullOrEmpty(m_Input.Terminals))
            {
                yield return new RelevantTransmitter(new ConstantTransmitterValueString(Localization.Setup.Setup.InOutPinsTerminals, () => m_Input.Terminals));
            }
            yield return new RelevantTransmitter(m_Input.IsActive);
        }
    }
}
