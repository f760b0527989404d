/*
 * Diagram entry for current outputs, layered on the current/voltage/frequency entry. It marks
 * outputs on a HART module in the displayed name. It also adds the output type and a separately
 * supplied active-loop flag to the transmitters.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using System.Linq;

namespace LordeNo.UI.SetupView
{
    public class CurrentOutputDiagramViewModel : CurrVoltFreqDiagramViewModel
    {
        private readonly ILogicCurrentOutput m_CurrentOutput;
        private readonly ITransmitterValue<bool> m_CurrentOutputsAsActiveEnabled;

        public CurrentOutputDiagramViewModel(ILogicCurrentOutput currentOutput, IEditStateValueProvider valueProvider, ITransmitterValue<bool> isCurrentLoopsAsActiveEnabled, IEnumerable<string> usedChannels) 
            : base(currentOutput, valueProvider, usedChannels)
        {
            m_CurrentOutput = currentOutput;
            m_CurrentOutputsAsActiveEnabled = isCurrentLoopsAsActiveEnabled;
        }

        /// <summary>
        /// For example, a HART module output named "X" is shown as "X (" plus the localized HART
        /// text plus ")"; any other output keeps the base name unchanged.
        /// </summary>
        protected override string NameImp => m_CurrentOutput.IsHartModuleOutput ? $"{base.NameImp} ({Localization.Setup.Setup.Hart})" : base.NameImp;

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // The resulting order is base transmitters, then output type, then the active-loop
            // flag. Both Concat calls are lazy, so the list is only produced when the caller
            // enumerates it.
            var res = base.CreateRelevantTransmitters();
            res = res.Concat(new[]
            {
                new RelevantTransmitter(m_CurrentOutput.OutputType),
            });
            res = res.Concat(new[]
            {
                new RelevantTransmitter(m_CurrentOutputsAsActiveEnabled),
            });

            return res;
        }
    }
}
