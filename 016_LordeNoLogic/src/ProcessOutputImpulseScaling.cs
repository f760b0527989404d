/*
 * Provides the impulse scaling settings of a binary output: a pulse value whose unit follows the
 * output's current source, and a pulse width with a fixed millisecond unit. The constructor
 * creates both values, and AddRules makes the pulse value refresh its units when the owning
 * output's source changes. GetSourceUnit works out that unit each time it is asked.
 */
namespace LordeNo.Logic
{
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Definitions;
    using LordeNo.Logic.Contracts;
    using System;
    
    public class ProcessOutputImpulseScaling : TransmitterItemContainerBase, IProcessOutputImpulseScaling
    {
        private readonly BinaryOutputBase m_BinaryOutput;
        private readonly TransmitterUnitSelector m_UnitSelector;
        private readonly TransmitterValue m_PulseValue;
        private readonly TransmitterValue m_PulseWidth;
        
        internal ProcessOutputImpulseScaling(BinaryOutputBase container, LocalizationInfo nameLocalizationInfo, IProcessOutput processOutput, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            this.m_BinaryOutput = container;
            this.m_UnitSelector = unitSelector;
            // Passing GetSourceUnit as a delegate, rather than a fixed unit, lets the pulse value
            // get its unit from whatever source is current.
            this.m_PulseValue = new TransmitterValue(this, Localization.ImpulseScalingPulseValue, processOutput.ScalingPulseValue, this.GetSourceUnit);
            // Pulse width always uses this fixed millisecond unit, whatever the source is.
            this.m_PulseWidth = new TransmitterValue(this, Localization.ImpulseScalingPulseWidth, processOutput.ScalingPulseWidth, () => new GPPUnit("ms", 1000, 0, 2));
            this.AddItem(this.m_PulseValue);
            this.AddItem(this.m_PulseWidth);
        }

        public override void AddRules()
        {
            base.AddRules();
            // Runs UpdateUnits on the pulse value when the source's ItemRid and SourceCategory are
            // relevant and change.
            this.Rule.IfRelevantAndChanges(this.m_BinaryOutput.Source.ItemRid).And.IfRelevantAndChanges(this.m_BinaryOutput.Source.SourceCategory).Do(this.m_PulseValue, pv => pv.UpdateUnits());
        }

        public ITransmitterValue PulseValue
        {
            get
            {
                return this.m_PulseValue;
            }
        }

        public ITransmitterValue PulseWidth
        {
            get
            {
                return this.m_PulseWidth;
            }
        }

        private IUnit GetSourceUnit()
        {
            ProcessOutputSource source = this.m_BinaryOutput.GetSource();
            // The source is matched by its enum name, and only names listed in
            // ProcessOutputSources.Impulse get a source-specific unit.
            string sourceName = Enum.GetName(typeof(EProcessOutputSourceRid), source.ItemRid.Value);
            if (ProcessOutputSources.Impulse.Contains(sourceName))
            {
                var relevantSource = source.ItemRid.Value;
                // Maps that same name to a GPP through the conversion table, then asks the unit
                // selector for the matching unit.
                GPP gpp = Definitions.ColConversions.GetGPPIdFromRID(Enum.GetName(typeof(EProcessOutputSourceRid), relevantSource));
                IUnit pulseValueUnit = this.m_UnitSelector.GetUnit(gpp);
                // A null unit, or one whose GPP is zero, means there was no general match, so the
                // lookup is repeated with the source's channel id.
                if (pulseValueUnit != null && pulseValueUnit.GPP != (GPP)0)
                {
                    return pulseValueUnit;
                }
                return this.m_UnitSelector.GetUnit(gpp, source.ChannelId.Value);
            }
            // Sources that are not impulse sources get the selector's unit for GPP zero.
            return this.m_UnitSelector.GetUnit((GPP)0);
        }
    }
}
