using System;
using System.ComponentModel;
using System.Text;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    #region LinkageData

    /// <summary>
    /// Provides static linkage data, in addition to a TransmitterValueViewModel object.
    /// </summary>
    public class LinkageData : EditStateBaseViewModel
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inputLinkage"> The input linkage. </param>
        /// <param name="processInputs"> The process inputs. </param>
        /// <param name="deviceConnections"> The device connections. </param>
        /// <param name="primaryMeasureResult"> The defined primary measure result. </param>
        /// <param name="transducerLocation"> The defined transducer location. </param>
        public LinkageData(ILogicInputLinkage inputLinkage, ILogicProcessInputs processInputs, ILogicDeviceConnections deviceConnections, ITransmitterValue<EPrimaryResultId> primaryMeasureResult, ITransmitterValue<ETransducerLocation> transducerLocation)
            : base(inputLinkage)
        {
            m_InputLinkage = inputLinkage;
            m_FieldbusSettings = deviceConnections.FieldbusSettings;

            m_PrimaryMeasureResult = primaryMeasureResult;
            m_TransducerLocation = transducerLocation;

            // Check whether the linkage is for holding a heat flow value
            m_IsHeatFlowParameter = false;

            // Setup list of linkages which use harcoded, static transducer position
            m_InvertLocation = false;

            // Types not listed here keep both flags false, so their name never carries a
            // transducer side and they never listen to result or location changes.
            switch (inputLinkage.Type)
            {
                case EInputLinkageType.PTF_:
                    m_IsHeatFlowParameter = true;
                    break;

                // Downstream heat flow shows the side opposite the configured transducer location,
                // so this flag makes the name flip Upstream and Downstream.
                case EInputLinkageType.PTX_:
                    m_IsHeatFlowParameter = true;
                    m_InvertLocation = true;
                    break;

                case EInputLinkageType.MeasuredEnergy:
                    m_IsHeatFlowParameter = true;
                    break;

                // Supplied energy is named for the opposite side too, like the downstream heat
                // flow.
                case EInputLinkageType.SuppliedEnergy:
                    m_IsHeatFlowParameter = true;
                    m_InvertLocation = true;
                    break;
            }

            IsEnabled = new TransmitterValueBoolViewModel(inputLinkage.IsEnabled);
            MeasuredBy = new TransmitterValueLinkageEnumViewModel(inputLinkage, processInputs, deviceConnections);

            // subscribe to events
            Subscribe();
        }

        #endregion

        #region LocalizedName

        public override string LocalizedName
        {
            get
            {
                // The designer has no live transmitter values, so a fixed placeholder stands in
                // before any member is read.
                if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                {
                    return "LocalizedName";
                }

                // Get actual primary result
                if (m_PrimaryMeasureResult.Value != EPrimaryResultId.ThermalFlow ||
                    m_IsHeatFlowParameter == false)
                {
                    return base.LocalizedName;
                }

                // Get actual transducer location
                var transducerLocation = m_TransducerLocation.Value;

                // If linkage uses static, hardcoded transducer position, apply it
                if (m_InvertLocation)
                {
                    // Only Upstream and Downstream are swapped; any other location passes through
                    // unchanged.
                    if (ETransducerLocation.Supply == transducerLocation)
                    {
                        transducerLocation = ETransducerLocation.Return;
                    }
                    else if (ETransducerLocation.Return == transducerLocation)
                    {
                        transducerLocation = ETransducerLocation.Supply;
                    }
                }

                var transducerLocationKey = Enum.GetName(typeof (ETransducerLocation), transducerLocation);
                // A value with no enum member has no localization key, so the plain base name is
                // shown.
                if (transducerLocationKey == null) return base.LocalizedName;

                var localizedTransducerLocation = Localization.Localizator.GetText(Localization.ECategory.Common,
                    transducerLocationKey);
                // With an upstream location on a downstream linkage, the base name gets "
                // (Downstream)", using the localized side.
                var nameBuilder = new StringBuilder(base.LocalizedName);
                nameBuilder.Append(" (");
                nameBuilder.Append(localizedTransducerLocation);
                nameBuilder.Append(")");

                return nameBuilder.ToString();
            }
        }

        #endregion

        #region Public interface

        /// <summary>
        /// Gets the InputLinkageState.
        /// </summary>
        public TransmitterValueBoolViewModel IsEnabled { get; private set; }

        /// <summary>
        /// Gets the activated by signal.
        /// </summary>
        public TransmitterValueLinkageEnumViewModel MeasuredBy { get; private set; }

        /// <summary>
        /// Unsubscribe all events.
        /// </summary>
        public void UnsubscribeEvents()
        {
            // This class's handlers come off first, then the child view models drop their own
            // subscriptions.
            Unsubscribe();
            IsEnabled.UnsubscribeEvents();
            MeasuredBy.UnsubscribeEvents();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Subscribe to events. Avoid double subscribing by unsubscribing events first.
        /// </summary>
        void Subscribe()
        {
            // Avoid double subscribing.
            Unsubscribe();

            m_FieldbusSettings.IsInputsViaFieldbusEnabled.ValueChanged += OnFieldbusSettingsChanged;
            m_FieldbusSettings.BusMode.ValueChanged += OnFieldbusModeChanged;
            m_InputLinkage.MeasuredByInput.ValueChanged += OnActivatedByChanged;
            // The enabled state and the chosen input both rebuild the same source list.
            m_InputLinkage.IsEnabled.ValueChanged += OnActivatedByChanged;

            // Only heat-flow linkages show a location in their name, so only they have to refresh
            // it when result or location changes.
            if (m_IsHeatFlowParameter)
            {
                m_PrimaryMeasureResult.ValueChanged += OnLocalizedLinkageNameChanged;
                m_TransducerLocation.ValueChanged += OnLocalizedLinkageNameChanged;
            }
        }

        /// <summary>
        /// Unsubscribe from events.
        /// </summary>
        void Unsubscribe()
        {
            // This uses the same flag as Subscribe; the flag is readonly, so both sides always
            // touch the same handlers.
            if (m_IsHeatFlowParameter)
            {
                m_PrimaryMeasureResult.ValueChanged -= OnLocalizedLinkageNameChanged;
                m_TransducerLocation.ValueChanged -= OnLocalizedLinkageNameChanged;
            }

            m_InputLinkage.IsEnabled.ValueChanged -= OnActivatedByChanged;
            m_InputLinkage.MeasuredByInput.ValueChanged -= OnActivatedByChanged;
            m_FieldbusSettings.BusMode.ValueChanged -= OnFieldbusModeChanged;
            m_FieldbusSettings.IsInputsViaFieldbusEnabled.ValueChanged -= OnFieldbusSettingsChanged;
        }

        #endregion

        #region Sofware notifications

        /// <summary>
        /// Method triggered on notification by a software signal.
        /// Updates subscribers.
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The event args. </param>
        private void OnActivatedByChanged(object sender, EventArgs e)
        {
            MeasuredBy.UpdateLinkageList();
        }

        /// <summary>
        /// Method triggered on notification by a software signal.
        /// Updates subscribers.
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The event args. </param>
        private void OnFieldbusSettingsChanged(object sender, EventArgs e)
        {
            MeasuredBy.UpdateLinkageList();
        }

        /// <summary>
        /// Method triggered on notification by a software signal.
        /// Updates subscribers.
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The event args. </param>
        private void OnFieldbusModeChanged(object sender, EventArgs e)
        {
            // The bus mode only changes the selectable sources for HART fieldbuses; other bus
            // types ignore this event.
            if (m_FieldbusSettings.FieldBusType != Contracts.DataSource.EFieldbusType.Hart)
            {
                return;
            }

            MeasuredBy.UpdateLinkageList();
        }

        /// <summary>
        /// Method triggered on notification by a software signal.
        /// Updates subscribers.
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The event args. </param>
        private void OnLocalizedLinkageNameChanged(object sender, EventArgs e)
        {
            // The name is computed on each read, so the view must be told to read it again after
            // result or location changes.
            OnPropertyChanged(() => LocalizedName);
        }

        #endregion

        // member variables
        private readonly bool m_IsHeatFlowParameter;
        private readonly bool m_InvertLocation;
        private readonly ILogicInputLinkage m_InputLinkage;
        private readonly ILogicFieldbusSettings m_FieldbusSettings;
        private readonly ITransmitterValue<EPrimaryResultId> m_PrimaryMeasureResult;
        private readonly ITransmitterValue<ETransducerLocation> m_TransducerLocation;
    }

    #endregion
}
