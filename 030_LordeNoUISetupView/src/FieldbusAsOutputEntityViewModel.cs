/*
 * Shows the fieldbus as an output pin in the diagram. The name and connector text are built the
 * same way as for the input pin, from the fieldbus type and the first FieldBus process output's
 * terminals. Here the bus mode alone decides both the activity and the lower text, so the
 * constructor hooks BusMode to both change notifications. Unsubscribe detaches those two handlers.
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
    public class FieldbusAsOutputEntityViewModel : PinDiagramViewModel
    {
        private readonly ILogicFieldbusSettings m_Fieldbus;
        private readonly ILogicDeviceDescription m_DeviceDescription;

        public FieldbusAsOutputEntityViewModel(ILogicFieldbusSettings fieldbus, ILogicDeviceDescription deviceDescription, IEditStateValueProvider valueProvider)
            : base(Localizator.GetEnumText(fieldbus.FieldBusType), null, GetFieldBusTerminal(deviceDescription), valueProvider)
        {
            m_Fieldbus = fieldbus;
            m_DeviceDescription = deviceDescription;

            // BusMode drives both IsActive and LowerTextImp, so both notifications hang on the
            // same event.
            m_Fieldbus.BusMode.ValueChanged += FireIsActiveChanged;
            m_Fieldbus.BusMode.ValueChanged += FireLowerTextChanged;
        }

        #region EntityViewModelBase

        public override void Unsubscribe()
        {
            base.Unsubscribe();

            m_Fieldbus.BusMode.ValueChanged -= FireIsActiveChanged;
            m_Fieldbus.BusMode.ValueChanged -= FireLowerTextChanged;
        }

        /// <summary>
        /// Returns the first FieldBus output's Terminals, or an empty string when the device has no
        /// such output.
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

                // Unlike the input pin, IsInputsViaFieldbusEnabled plays no part here. AsFieldbus
                // or AsSender gives true, and any other mode gives false.
                return m_Fieldbus.BusMode.Value == EBusMode.AsFieldbus || m_Fieldbus.BusMode.Value == EBusMode.AsSender;
            }
        }

        #endregion EntityViewModelBase

        #region DiagramViewModelBase

        protected override string LowerTextImp
        {
            // The localized text of the current bus mode, kept current by the FireLowerTextChanged
            // subscription on BusMode.
            get { return Localizator.GetEnumText(m_Fieldbus.BusMode.Value); }
        }

        #endregion DiagramViewModelBase

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // The type row is computed when read through the lambda rather than fixed at
            // enumeration.
            yield return new RelevantTransmitter(new ConstantTransmitterValueString(Setup.CommonType, () => Localizator.GetEnumText(m_Fieldbus.FieldBusType)), null);

            yield return new RelevantTransmitter(m_Fieldbus.BusMode, null);

            yield return new RelevantTransmitter(m_Fieldbus.DeviceAddress, null);

            // The terminals row is left out when the device description yields no FieldBus
            // terminals.
            if (!string.IsNullOrEmpty(GetFieldBusTerminal(m_DeviceDescription)))
                yield return new RelevantTransmitter(new ConstantTransmitterValueString(Setup.InOutPinsTerminals, () => GetFieldBusTerminal(m_DeviceDescription)), null);

            yield return new RelevantTransmitter(m_Fieldbus.IsInputsViaFieldbusEnabled, null);

            yield return new RelevantTransmitter(m_Fieldbus.IsWriteProtectionEnabled, null);

            yield return new RelevantTransmitter(m_Fieldbus.IsSimulationModeEnabled, null);
        }
    }
}
