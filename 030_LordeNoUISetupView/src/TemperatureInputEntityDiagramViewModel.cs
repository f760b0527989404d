/*
 * Diagram entry for temperature inputs. The lower text shows the sensor type, kept current by a
 * handler on that type that Unsubscribe removes. The process-input transmitters are extended with
 * the measure, sensor type and offset settings.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using System.Linq;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class TemperatureInputEntityDiagramViewModel : ProcessInputEntityDiagramViewModel
    {
        private readonly ILogicTemperatureInput m_Input;

        public TemperatureInputEntityDiagramViewModel(ILogicTemperatureInput input, IEditStateValueProvider valueProvider, 
            IEnumerable<ILogicInputLinkage> linkages) : base(input, valueProvider, linkages)
        {
            m_Input = input;
            // Changing the sensor type raises the lower-text change notification.
            m_Input.TemperatureSensor.Type.ValueChanged += FireLowerTextChanged;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            m_Input.TemperatureSensor.Type.ValueChanged -= FireLowerTextChanged;
        }

        /// <summary>
        /// The localizer turns the sensor type enum value into display text; in the WPF designer a
        /// fixed placeholder is used.
        /// </summary>
        protected override string LowerTextImp => Designer.Active ? "LowerText" : Localizator.GetEnumText(m_Input.TemperatureSensor.Type.Value);

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // These four entries follow the base name, terminals and active-flag entries.
            return base.CreateRelevantTransmitters().Concat(new[]
            {
                    new RelevantTransmitter(m_Input.Measure),
                    new RelevantTransmitter(m_Input.TemperatureSensor.Type),
                    new RelevantTransmitter(m_Input.TemperatureSensor.OffsetIsEnabled),
                    new RelevantTransmitter(m_Input.TemperatureSensor.OffsetValue),
                });
        }
    }
}
