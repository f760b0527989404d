/*
 * Builds the diagram entry for a binary output by reusing the general process-output entry. It
 * extends that entry's transmitter list with the pulse scaling values and the idle-state setting.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using System.Linq;

namespace LordeNo.UI.SetupView
{
    public class BinaryOutputEntityDiagramViewModel : ProcessOutputDiagramViewModel
    {
        private readonly ILogicBinaryOutput m_Output;

        public BinaryOutputEntityDiagramViewModel(ILogicBinaryOutput output, IEditStateValueProvider valueProvider, IEnumerable<string> usedChannels) : base(output, valueProvider, usedChannels)
        {
            m_Output = output;
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // The base transmitters come first, so these three follow the shared name, terminal,
            // source and scaling entries. The idle-state entry gets its own label: the localized
            // normally-open text followed by " =".
            return base.CreateRelevantTransmitters().Concat(new[]
            {
                new RelevantTransmitter(m_Output.ImpulseScaling.PulseValue),
                new RelevantTransmitter(m_Output.ImpulseScaling.PulseWidth),
                new RelevantTransmitter(m_Output.IdleStateIsNormallyOpen, () => Localization.Setup.Setup.NormallyOpen + " ="),
            });
        }
    }
}
