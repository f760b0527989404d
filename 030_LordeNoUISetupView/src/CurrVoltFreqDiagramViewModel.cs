/*
 * Diagram entry for current, voltage or frequency outputs. It extends the process-output entry by
 * one transmitter for the idle-state setting, keeping the typed output so that setting can be
 * reached.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using System.Linq;

namespace LordeNo.UI.SetupView
{
    public class CurrVoltFreqDiagramViewModel : ProcessOutputDiagramViewModel
    {
        private readonly ILogicCurrVoltFreqOutput m_Output;

        public CurrVoltFreqDiagramViewModel(ILogicCurrVoltFreqOutput output, IEditStateValueProvider valueProvider, IEnumerable<string> usedChannels) 
            : base(output, valueProvider, usedChannels)
        {
            m_Output = output;
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // This entry is appended after the base list. Its label is built through a delegate
            // from the localized minimum text plus " =", so the text is read when the label is
            // requested.
            return base.CreateRelevantTransmitters().Concat(new[]
            {
                new RelevantTransmitter(m_Output.IdleStateIsNormallyMin, () => Localization.Setup.Setup.Minimum + " =")
            });
        }
    }
}
