/*
 * Base class for device pins that gives each pin a name and a shared rule. The rule flags a
 * physical output range whose span is under 10 percent of a nominal end value, and derived classes
 * turn it on by calling AddCommonRule.
 */
using System;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public abstract class PinBase : TransmitterItemContainerBase
    {
        /// <summary>
        /// This is a percentage of the nominal end value, not an absolute span.
        /// </summary>
        const double MinPhysicalOutputRanges = 10;

        double m_NominalEndValue;

        protected PinBase(ITransmitterItemContainer container, string name)
            : base(container)
        {
            Name = name;
        }

        public string Name { get; private set; }

        protected void AddCommonRule(ILogicProcessOutput output, double nominalEndValue)
        {
            // The rule reads this field when it is evaluated, not when it is set up. If
            // AddCommonRule is called again, the rule uses the new value.
            m_NominalEndValue = nominalEndValue;

            // The rule is evaluated only when relevant and reports its error on both the OutputMin
            // and OutputMax values.
            Rule.IfRelevantAndTrue<double>(output.Scaling.OutputMin, output.Scaling.OutputMax, OutputRangeTooSmall)
                .SetError(delegate { return UI.SetupViewToolTipErrorPhysicalOutputRangeTooSmall; }, output.Scaling.OutputMin, output.Scaling.OutputMax);
        }

        bool OutputRangeTooSmall(ITransmitterValue<double> minValue, ITransmitterValue<double> maxValue)
        {
            // For example, a nominal end value of 500 gives a minimum span of 50. A range from 4
            // to 20 has a span of 16, which is smaller, so it is flagged.
            double minimumDifference = m_NominalEndValue * MinPhysicalOutputRanges / 100d;
            // Because of Abs, swapped min and max values are judged by their span alone. A nominal
            // end value of zero or less never counts as too small.
            bool outputRangeTooSmall = Math.Abs(maxValue.Value - minValue.Value) < minimumDifference;

            return outputRangeTooSmall;
        }
    }
}
