/*
 * Presents a binary process input in the setup diagram by extending the generic process-input
 * entity with the input's negation flag. The constructor subscribes to the negation value and to
 * the connected-linkage list. Unsubscribe detaches both handlers after the base class has detached
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class BinaryInputEntityDiagramViewModel : ProcessInputEntityDiagramViewModel
    {
        private readonly ILogicBinaryInput m_Input;

        public BinaryInputEntityDiagramViewModel(ILogicBinaryInput input, IEditStateValueProvider valueProvider, IEnumerable<ILogicInputLinkage> linkages) : base(input, valueProvider, linkages)
        {
            m_Input = input;
            // A change of the negation flag only affects the lower text, so only that notification
            // is raised.
            m_Input.NegateInput.ValueChanged += FireLowerTextChanged;
            m_Input.ConnectedLinkages.ValueChanged += ConnectedLinkagesOnValueChanged;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            m_Input.NegateInput.ValueChanged -= FireLowerTextChanged;
            m_Input.ConnectedLinkages.ValueChanged -= ConnectedLinkagesOnValueChanged;
        }

        private void ConnectedLinkagesOnValueChanged(object sender, EventArgs eventArgs)
        {
            // Any change to the connected linkages re-raises the active-state notification for
            // this entity.
            FireIsActiveChanged(this, EventArgs.Empty);
        }

        protected override string LowerTextImp
        {
            // In the designer a fixed placeholder is shown. Otherwise the text is "Negated" when
            // the input is inverted and empty when it is not.
            get { return Designer.Active ? "LowerText" : (m_Input.NegateInput.Value ? "Negated" : string.Empty); }
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // Appends the negation flag after the transmitters the base class lists for this
            // input.
            return base.CreateRelevantTransmitters().Concat(new[] { new RelevantTransmitter(m_Input.NegateInput) }); 
        }
    }
}
