/*
 * Presents one input linkage in the setup diagram: whether it is active, which measurand it
 * covers, and a readable label for the input that supplies its value. The constructor subscribes
 * to the linkage's enable flag and source selection so that IsActive and Source are re-announced
 * when either changes. Unsubscribe detaches those handlers; until it is called, the linkage's
 * events keep a reference to this view model.
 */
using System;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization.Setup;
using LordeNo.UI.Common;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class InputLinkageEntityViewModel : NotifyBase
    {
        private readonly ILogicInputLinkage m_Linkage;

        private readonly ILogicProcessInputs m_LogicInputs;

        #region CTors

        [Obsolete("For WPF Designer Use only")]
        public InputLinkageEntityViewModel()
        {
        }

        public InputLinkageEntityViewModel(ILogicInputLinkage linkage, ILogicProcessInputs logicInputs)
        {
            m_Linkage = linkage;
            m_LogicInputs = logicInputs;
            // One handler serves both events, so Unsubscribe has to remove it from both.
            m_Linkage.IsEnabled.ValueChanged += OnLinkageChanged;
            m_Linkage.MeasuredByInput.ValueChanged += OnLinkageChanged;
        }

        private void OnLinkageChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => IsActive);
            OnPropertyChanged(() => Source);
        } 

        public void Unsubscribe()
        {
            m_Linkage.IsEnabled.ValueChanged -= OnLinkageChanged;
            m_Linkage.MeasuredByInput.ValueChanged -= OnLinkageChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// In designer mode every linkage counts as active, so the placeholder rows all show.
        /// </summary>
        public bool IsActive { get { return Designer.Active || m_Linkage.IsEnabled.Value; } }

        public string Measurand
        {
            get
            {
                return Designer.Active ?
                    "Measurand" :
                    Localizator.GetText(ECategory.EInputLinkageType, Enum.GetName(typeof(EInputLinkageType), m_Linkage.Type));
            }
        }

        public bool SourceIsInput
        {
            // Exact, case-sensitive name comparison against every process input.
            get { return m_LogicInputs.AllProcessInputs.Any(inp => inp.Name == m_Linkage.MeasuredByInput.Value); }
        }

        public bool SourceIsFieldBus
        {
            get { return InputLinkages.FieldBus == m_Linkage.MeasuredByInput.Value; }
        }

        public string Source
        {
            get
            {
                if (Designer.Active)
                    return "Source";

                // Resolution order is field bus, fixed value, temperature input, binary input,
                // then current/voltage input, and the first match wins. For example, a source T1
                // that matches a temperature input gives T1 followed by the localized
                // Setup.Temperature text in parentheses.
                string source = m_Linkage.MeasuredByInput.Value; ;
                if (source == InputLinkages.FieldBus)
                    return Setup.FieldBus;

                if (source == InputLinkages.FixedValue)
                    return Setup.ChannelInputLinkageMeasuredByFixedValue;

                // SingleOrDefault throws if two inputs in one list share the source name; it does
                // not pick one.
                var temperatureInput = m_LogicInputs.TemperatureInputs.TemperatureInputs.SingleOrDefault(i => i.Name == source);
                if (temperatureInput != null)
                    return string.Format("{0} ({1})", temperatureInput.Name, Setup.Temperature);

                var binaryInput = m_LogicInputs.BinaryInputs.BinaryInputs.SingleOrDefault(i => i.Name == source);
                if (binaryInput != null)
                    return string.Format("{0} ({1})", binaryInput.Name, Setup.Binary);

                var currentVoltageInput = m_LogicInputs.AllProcessInputs.OfType<ILogicCurrentVoltageInput>().SingleOrDefault(i => i.Name == source);
                // A current/voltage input is labelled with its measure type through
                // Localizator.GetGPP.
                if (currentVoltageInput != null)
                    return string.Format("{0} ({1})", currentVoltageInput.Name, Localizator.GetGPP(currentVoltageInput.Measure.Value));
                // A source that matches nothing yields an empty label.
                return string.Empty;
            }
        }

        #endregion
    }
}
