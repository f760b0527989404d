/*
 * Base diagram entry for process outputs. The lower text shows the source channel and the
 * localized description of the source item. The entry counts as active only if its source channel
 * is among the used channels given by the caller. Handlers on the source channel and item refresh
 * the lower text, and Unsubscribe removes them. The transmitter list covers name, terminals,
 * active flag, source and scaling settings, which derived output entries extend.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using System.Linq;
using LordeNo.UI.Common;
using LordeNo.UI.SetupView.ViewModels.Diagrams.EntityViewModels;

namespace LordeNo.UI.SetupView
{
    public class ProcessOutputDiagramViewModel : PinDiagramViewModel
    {
        private readonly ILogicProcessOutput m_Output;
        private readonly IEnumerable<string> m_UsedChannels;

        protected ProcessOutputDiagramViewModel(ILogicProcessOutput output, IEditStateValueProvider valueProvider, IEnumerable<string> usedChannels)
            : base(output.Name, output.IsActive, output.Terminals, valueProvider)
        {
            m_UsedChannels = usedChannels;
            m_Output = output;
            // A change to either part of the source alters the lower text, so both raise the
            // change notification.
            output.Source.ChannelId.ValueChanged += FireLowerTextChanged;
            output.Source.ItemRid.ValueChanged += FireLowerTextChanged;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            // This detaches exactly the two handlers added in the constructor, one for one.
            m_Output.Source.ChannelId.ValueChanged -= FireLowerTextChanged;
            m_Output.Source.ItemRid.ValueChanged -= FireLowerTextChanged;
        }

        /// <summary>
        /// For example, channel "A" with an item whose RID resolves to "Flow" gives "A:Flow". In
        /// the WPF designer a fixed placeholder is shown instead.
        /// </summary>
        protected override string LowerTextImp => Designer.Active ? "LowerText" : $"{m_Output.Source.ChannelId.Value}:{Localizator.GetDescriptionFromRID(m_Output.Source.ItemRid.Value.ToString())}";

        public override bool IsActive
        {
            get
            {
                // The used-channel list is searched on each read with the current channel id, so a
                // changed source channel changes the result without rebuilding this object.
                return base.IsActive && m_UsedChannels.Contains(m_Output.Source.ChannelId.Value);
            }
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // The label is the localized common-name text, and the value is read through a
            // delegate from Name, so it follows the current name.
            yield return new RelevantTransmitter(new ConstantTransmitterValueString(Localization.Setup.Setup.CommonName, () => Name));

            // As with inputs, a null or empty terminal text leaves this line out.
            if (!string.IsNullOrEmpty(m_Output.Terminals))
            {
                yield return new RelevantTransmitter(new ConstantTransmitterValueString(Localization.Setup.Setup.InOutPinsTerminals, () => m_Output.Terminals));
            }
            yield return new RelevantTransmitter(m_Output.IsActive);
            yield return new RelevantTransmitter(m_Output.Source.ChannelId);
            yield return new RelevantTransmitter(m_Output.Source.ItemRid);
            yield return new RelevantTransmitter(m_Output.Source.TakeStatus);
            yield return new RelevantTransmitter(m_Output.Scaling.SourceMin);
            yield return new RelevantTransmitter(m_Output.Scaling.SourceMax);
            yield return new RelevantTransmitter(m_Output.Scaling.TakeAbsoluteSourceValue);
            yield return new RelevantTransmitter(m_Output.Scaling.ErrorMode);
            yield return new RelevantTransmitter(m_Output.Scaling.OutputError);
            yield return new RelevantTransmitter(m_Output.Scaling.OutputMin);
            yield return new RelevantTransmitter(m_Output.Scaling.OutputMax);
            yield return new RelevantTransmitter(m_Output.Scaling.PulsesPerUnit);
        }
    }
}
