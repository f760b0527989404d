/*
 * Diagram entry for current/voltage inputs. It shows the measure value as its lower text and adds
 * measurement, user-value and scaling settings to the generic process-input transmitters. A
 * handler on the measure value keeps the lower text current; Unsubscribe detaches it when the
 * entry is discarded.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using System.Linq;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class CurrentVoltageInputEntityDiagramViewModel : ProcessInputEntityDiagramViewModel
    {
        private readonly ILogicCurrentVoltageInput m_Input;

        public CurrentVoltageInputEntityDiagramViewModel(ILogicCurrentVoltageInput input, IEditStateValueProvider valueProvider, 
            IEnumerable<ILogicInputLinkage> linkages) : base(input, valueProvider, linkages)
        {
            m_Input = input;
            // Any change of the measure value raises the lower-text change notification, so the
            // diagram refreshes its text.
            m_Input.Measure.ValueChanged += FireLowerTextChanged;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            // This removes the same handler added in the constructor; while the handler stays
            // attached, the input's event keeps a reference to this view model.
            m_Input.Measure.ValueChanged -= FireLowerTextChanged;
        }

        /// <summary>
        /// In the WPF designer a fixed placeholder is shown; otherwise the localizer turns the
        /// current measure value into display text.
        /// </summary>
        protected override string LowerTextImp => Designer.Active ? "LowerText" : Localizator.GetGPP(m_Input.Measure.Value);

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // These ten input-specific transmitters follow the base name, terminals and
            // active-flag entries.
            return base.CreateRelevantTransmitters().Concat(new[]
            {
                    new RelevantTransmitter(m_Input.Measure),
                    new RelevantTransmitter(m_Input.MeasureUserValue.Name),
                    new RelevantTransmitter(m_Input.MeasureUserValue.Unit),
                    new RelevantTransmitter(m_Input.MeasureUserValue.Precision),
                    new RelevantTransmitter(m_Input.Scaling.InputMin),
                    new RelevantTransmitter(m_Input.Scaling.InputMax),
                    new RelevantTransmitter(m_Input.Scaling.MeasureMin),
                    new RelevantTransmitter(m_Input.Scaling.MeasureMax),
                    new RelevantTransmitter(m_Input.Scaling.IsErrorDetection),
                    new RelevantTransmitter(m_Input.Scaling.ErrorValue),
                });
        }
    }
}
