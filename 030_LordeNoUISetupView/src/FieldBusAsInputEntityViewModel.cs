/*
 * Shows the fieldbus as an input pin in the diagram. The entity is named after the localized
 * fieldbus type. Its connector text is the Terminals value of the first device process output
 * whose type is FieldBus, or empty when there is none. The entity counts as active only when
 * inputs via fieldbus are enabled and the bus mode is AsFieldbus. The constructor wires both of
 * those values to FireIsActiveChanged, and Unsubscribe removes the same two handlers.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.UI.Common;
using LordeNo.UI.SetupView.ViewModels.Diagrams.EntityViewModels;

namespace LordeNo.UI.SetupView
{
    public class FieldBusAsInputEntityViewModel : PinDiagramViewModel
    {
        private readonly ILogicFieldbusSettings m_Fieldbus;
        private readonly ILogicDeviceDescription m_DeviceDescription;

        /// <summary>
        /// The isActive transmitter passed to the base is null, so activity comes only from the
        /// IsActive override. GetFieldBusTerminal is static because it runs before the fields are
        /// assigned.
        /// </summary>
        public FieldBusAsInputEntityViewModel(ILogicFieldbusSettings fieldbus, ILogicDeviceDescription deviceDescription, IEditStateValueProvider valueProvider)
            : base(Localizator.GetEnumText(fieldbus.FieldBusType), null, GetFieldBusTerminal(deviceDescription), valueProvider)
        {
            m_Fieldbus = fieldbus;
            m_DeviceDescription = deviceDescription;

            // Both values feed IsActive, so a change in either one must raise the notification.
            m_Fieldbus.IsInputsViaFieldbusEnabled.ValueChanged += FireIsActiveChanged;
            m_Fieldbus.BusMode.ValueChanged += FireIsActiveChanged;
        }

        #region EntityViewModelBase

        public override void Unsubscribe()
        {
            base.Unsubscribe();

            m_Fieldbus.IsInputsViaFieldbusEnabled.ValueChanged -= FireIsActiveChanged;
            m_Fieldbus.BusMode.ValueChanged -= FireIsActiveChanged;
        }

        /// <summary>
        /// Takes the first FieldBus output only and returns an empty string when none exists, never
        /// null from this method.
        /// </summary>
        private static string GetFieldBusTerminal(ILogicDeviceDescription deviceDescription)
        {
            ILogicDeviceProcessOutput output = deviceDescription.ProcessOutputs.DeviceProcessOutputs.FirstOrDefault(
                x => x.OutputType == EProcessOutputType.FieldBus);

            return output != null ? output.Terminals : string.Empty;
        }

        public override bool IsActive
        {
            get
            {
                if (Designer.Active)
                    return true;

                // For example, inputs enabled with BusMode AsSender gives false, and inputs
                // enabled with AsFieldbus gives true.
                return m_Fieldbus.IsInputsViaFieldbusEnabled.Value && m_Fieldbus.BusMode.Value == EBusMode.AsFieldbus;
            }
        }

        #endregion EntityViewModelBase

        #region DiagramViewModelBase

        protected override string LowerTextImp
        {
            get { return string.Empty; }
        }

        #endregion DiagramViewModelBase

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // The lambda reads FieldBusType each time the value is requested, so the shown type
            // follows the current setting.
            yield return new RelevantTransmitter(new ConstantTransmitterValueString(Setup.CommonType, () => Localizator.GetEnumText(m_Fieldbus.FieldBusType)), null);

            yield return new RelevantTransmitter(m_Fieldbus.BusMode, null);

            yield return new RelevantTransmitter(m_Fieldbus.DeviceAddress, null);

            // The terminals row appears only when the device has a FieldBus output with non-empty
            // terminals, and this is checked when the sequence is enumerated.
            if (!string.IsNullOrEmpty(GetFieldBusTerminal(m_DeviceDescription)))
                yield return new RelevantTransmitter(new ConstantTransmitterValueString(Setup.InOutPinsTerminals, () => GetFieldBusTerminal(m_DeviceDescription)), null);

            yield return new RelevantTransmitter(m_Fieldbus.IsInputsViaFieldbusEnabled, null);

            yield return new RelevantTransmitter(m_Fieldbus.IsWriteProtectionEnabled, null);

            yield return new RelevantTransmitter(m_Fieldbus.IsSimulationModeEnabled, null);
        }
    }
}
