/*
 * Defines two trigger entities for the setup diagram, both built on
 * FlexibleEntityDiagramViewModel. One is for a binary input, keyed to its name and IsActive flag.
 * The other is for a process input's trigger, keyed to its name and Trigger.IsEnabled. Each
 * watches the one setting that feeds its lower caption, computes that caption in LowerTextImp, and
 * lists its settings in CreateRelevantTransmitters. Unsubscribe calls the base first and then
 * detaches its own handler.
 */
using System.Collections.Generic;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.UI.Common;
using LordeNo.UI.SetupView.ViewModels.Diagrams.EntityViewModels;

namespace LordeNo.UI.SetupView
{
    public class BinaryInputTriggerEntityDiagramViewModel : FlexibleEntityDiagramViewModel
    {
        private readonly ILogicBinaryInput m_Input;

        public BinaryInputTriggerEntityDiagramViewModel(ILogicBinaryInput input, IEditStateValueProvider valueProvider) : 
            base(input.Name, input.IsActive, valueProvider)
        {
            m_Input = input;
            // The negation flag feeds the lower caption, so a change to it raises
            // FireLowerTextChanged.
            m_Input.NegateInput.ValueChanged += FireLowerTextChanged;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            m_Input.NegateInput.ValueChanged -= FireLowerTextChanged;
        }

        protected override string LowerTextImp
        {
            get
            {
                // A negated input shows the localized negate text, otherwise the caption is empty.
                // Designer mode shows a fixed placeholder.
                if (!Designer.Active)
                    return m_Input.NegateInput.Value ? Setup.NegateValue : string.Empty;
                return "LowerText";
            }
        }

        /// <summary>
        /// Yields the name, the active flag and the negation flag in that order, each with a null
        /// second argument.
        /// </summary>
        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // The name is wrapped as a constant value labelled Setup.CommonName. The lambda reads
            // m_Input.Name at call time, not once here.
            RelevantTransmitter transmitter = new RelevantTransmitter(new ConstantTransmitterValueString(Setup.CommonName, () => m_Input.Name), null);
            yield return transmitter;

            transmitter = new RelevantTransmitter(m_Input.IsActive, null);
            yield return transmitter;

            transmitter = new RelevantTransmitter(m_Input.NegateInput, null);
            yield return transmitter;
        }
    }

    public class InputTriggerEntityDiagramViewModel : FlexibleEntityDiagramViewModel
    {
        private readonly ILogicProcessInputWithTrigger m_Input;

        public InputTriggerEntityDiagramViewModel(ILogicProcessInputWithTrigger input, IEditStateValueProvider valueProvider) : 
            base(input.Name, input.Trigger.IsEnabled, valueProvider)
        {
            m_Input = input;
            // Only the condition drives the caption. The other trigger settings are listed as
            // transmitters but are not watched here.
            m_Input.Trigger.Condition.ValueChanged += FireLowerTextChanged;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            m_Input.Trigger.Condition.ValueChanged -= FireLowerTextChanged;
        }

        protected override string LowerTextImp
        {
            get
            {
                // The caption is the localized text of the current condition enum value.
                if (!Designer.Active)
                    return Localizator.GetEnumText(m_Input.Trigger.Condition.Value);
                return "LowerText";
            }
        }

        /// <summary>
        /// Lists seven trigger settings in this order: enable flag, condition, Value, hysteresis,
        /// window centre, window width and glitch interval.
        /// </summary>
        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            RelevantTransmitter transmitter = new RelevantTransmitter(m_Input.Trigger.IsEnabled, null);
            yield return transmitter;

            transmitter = new RelevantTransmitter(m_Input.Trigger.Condition, null);
            yield return transmitter;

            transmitter = new RelevantTransmitter(m_Input.Trigger.Value, null);
            yield return transmitter;

            transmitter = new RelevantTransmitter(m_Input.Trigger.Hysteresis, null);
            yield return transmitter;

            transmitter = new RelevantTransmitter(m_Input.Trigger.WindowCenter, null);
            yield return transmitter;

            transmitter = new RelevantTransmitter(m_Input.Trigger.WindowWidth, null);
            yield return transmitter;

            transmitter = new RelevantTransmitter(m_Input.Trigger.GlitchInterval, null);
            yield return transmitter;
        }
    }
}
