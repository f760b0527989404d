/*
 * Exposes a current input pin. On top of the shared current/voltage input items, it adds one
 * boolean item bound to the physical input's act-as-active-current setting, and a rule ties that
 * item's relevance to the pin being active.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class CurrentInput : CurrentVoltageInput, ILogicCurrentInput
    {
        private readonly IProcessInput m_CurrentInput;
        private readonly TransmitterValue<bool> m_UseAsActiveInput;
        public CurrentInput(ITransmitterItemContainer container, IProcessInput physicalProcessInput, TransmitterUnitSelector unitSelector)
            : base(container, physicalProcessInput, unitSelector)
        {
            m_CurrentInput = physicalProcessInput;
            m_UseAsActiveInput = new TransmitterValue<bool>(this, Localization.CurrentInputUseAsActiveInput, physicalProcessInput.ActAsActiveCurrent);
            AddItem(m_UseAsActiveInput);

        }

        public ITransmitterValue<bool> UseAsActiveInput
        {
            get
            {
                return m_UseAsActiveInput;
            }
        }

        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        private void AddAllRules()
        {
            // UseAsActiveInput becomes relevant only while IsActive is relevant and true and the
            // physical input reports its act-as-active-current setting as relevant.
            Rule
                .IfRelevantAndTrue(IsActive)
                .And.IfConstantlyTrue(m_CurrentInput.ActAsActiveCurrent.IsRelevant)
                .SetRelevant(UseAsActiveInput)
                ;
        }
    }
}
