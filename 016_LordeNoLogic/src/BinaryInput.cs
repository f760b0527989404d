/*
 * Wraps one physical process input as a configurable logic pin. The constructor takes the pin name
 * and input kind from the physical input and builds a read-only linkage text. Initialize then
 * seeds IsActive and NegateInput from the physical input's flags and registers both as child
 * items. AddRules adds a rule that makes the linkages and negation relevant while IsActive is
 * relevant and true.
 */
using Localization = LordeNo.Logic.Localization;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class BinaryInput :
        PinBase,
        ILogicBinaryInput
    {
        /// <summary>
        /// Supplies the pin name, the input type, the initial flag values and the terminal text,
        /// and is fixed for the object's life.
        /// </summary>
        private readonly IProcessInput m_PhysicalProcessInput;
        private TransmitterValue<bool> m_IsActive;
        private TransmitterValue<bool> m_NegateInput;
        private readonly TransmitterValueString m_ConnectedLinkages;

        public BinaryInput(ITransmitterItemContainer container, IProcessInput physicalProcessInput)
            : base(container, physicalProcessInput.DevicePin.Name)
        {
            IsChanged = false;
            m_PhysicalProcessInput = physicalProcessInput;
            ProcessInputKind = physicalProcessInput.InputType;
            // Read-only text whose getter always yields an empty string and whose setter ignores
            // the value it is given.
            m_ConnectedLinkages = new TransmitterValueString(this, Localization.ProcessInputLinkageMeasuredBy, () => string.Empty,
                                                            v => { }) { IsReadOnly = true };
            // Must run after m_PhysicalProcessInput is assigned, because Initialize reads that
            // input's IsActive and NegateBinaryInput flags.
            Initialize();
        }

        public EProcessInputType ProcessInputKind { get; private set; }

        public ITransmitterValueString ConnectedLinkages { get { return m_ConnectedLinkages; } }

        public ITransmitterValue<bool> IsActive { get { return m_IsActive; } }

        public ITransmitterValue<bool> NegateInput { get { return m_NegateInput; } }

        public string Terminals { get { return Helpers.ReadTerminals(m_PhysicalProcessInput.DevicePin); } }

        public override void AddRules()
        {
            // This class's rule is registered before the base class's rules.
            AddAllRules();
            base.AddRules();
        }

        private void Initialize()
        {
            m_IsActive = new TransmitterValue<bool>(this, Localization.IsActiveInput,
                m_PhysicalProcessInput.IsActive);

            m_NegateInput = new TransmitterValue<bool>(this, Localization.BinaryInputNegateInput,
                m_PhysicalProcessInput.NegateBinaryInput);

            AddItem(m_IsActive);
            AddItem(m_NegateInput);
        }

        private void AddAllRules()
        {
            Rule.IfRelevantAndTrue(IsActive).SetRelevant(ConnectedLinkages, NegateInput);
        }
    }
}
