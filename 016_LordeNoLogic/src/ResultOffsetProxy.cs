/*
 * Exposes a channel's analytics result offset as a single transmitter value whose unit follows the
 * fluid's selected analytic result. GetResultOffsetUnit picks the unit from the FluidProxy. Every
 * change to the selected result, or to any of the six analytic unit settings, calls
 * Value.UpdateUnits so that the unit is picked again.
 */
namespace LordeNo.Logic
{
    using System;
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Logic.Contracts;

    public class ResultOffsetProxy : TransmitterItemContainerBase
    {
        private readonly FluidProxy m_Fluid;

        public ResultOffsetProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IAnalyticsCorrection corrections, FluidProxy fluidProxy, string channelId) : base(container, nameLocalizationInfo, true)
        {
            m_Fluid = fluidProxy;
            ChannelId = channelId;

            // Value must exist before SubscribeEvents runs, because every subscribed handler calls
            // Value.UpdateUnits.
            Value = new TransmitterValue(this, nameLocalizationInfo, corrections.ResultOffset, GetResultOffsetUnit);
            AddItem(Value);

            SubscribeEvents();
        }

        public string ChannelId { get; private set; }
        public TransmitterValue Value { get; private set; }

        /// <summary>
        /// Falls back to a fixed GPPUnit with an empty name when no analytic results are available,
        /// when no branch matches, or when the chosen branch yields null. The GPP density test runs
        /// first, so any result that maps to GPP.Density takes the user unit ahead of the later
        /// branches.
        /// </summary>
        private IUnit GetResultOffsetUnit()
        {
            if (!m_Fluid.HasAvailableAnalyticResults) return new GPPUnit(string.Empty, 1, 0, 2);

            var channelResult = m_Fluid.AnalyticMeasureResult.Value;
            IUnit unit = null;

            if (GPP.Density == Helpers.GetAnalyticsGpp(channelResult))
            {
                unit = m_Fluid.GetAnalyticsUserUnit();
            }
            else if (channelResult == EAnalyticResult.ConcentrationSolution || 
                     channelResult == EAnalyticResult.ConcentrationSolvent)
            {
                unit = Helpers.GetGppUnit(GPP.Concentration, m_Fluid.AnalyticsConcentrationUnit.Value);
            }
            else if (channelResult == EAnalyticResult.FractionMass)
            {
                unit = Helpers.GetGppUnit(GPP.FractionMass, m_Fluid.AnalyticsFractionMassUnit.Value);
            }
            else if (channelResult == EAnalyticResult.FractionMol)
            {
                unit = Helpers.GetGppUnit(GPP.FractionMol, m_Fluid.AnalyticsFractionMolUnit.Value);
            }
            else if (channelResult == EAnalyticResult.FractionVolume)
            {
                unit = Helpers.GetGppUnit(GPP.FractionVolume, m_Fluid.AnalyticsFractionVolumeUnit.Value);
            }
            else if (channelResult == EAnalyticResult.MainDirect || channelResult == EAnalyticResult.AuxDirect || channelResult == EAnalyticResult.Density)
            {
                unit = m_Fluid.GetAnalyticsGlobalUnit(channelResult);
            }

            return unit ?? new GPPUnit(string.Empty, 1, 0, 2);
        }

        private void SubscribeEvents()
        {
            // Removing first keeps a repeated call from attaching the handler twice; in C#,
            // removing a handler that is not attached does nothing.
            UnsubscribeEvents();

            m_Fluid.AnalyticMeasureResult.ValueChanged += OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsConcentrationUnit.ValueChanged += OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsFractionMassUnit.ValueChanged += OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsFractionMolUnit.ValueChanged += OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsFractionVolumeUnit.ValueChanged += OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsGlobalUnit.ValueChanged += OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsUserUnit.ValueChanged += OnAnalyticMeasureChanged;
        }

        private void UnsubscribeEvents()
        {
            m_Fluid.AnalyticMeasureResult.ValueChanged -= OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsConcentrationUnit.ValueChanged -= OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsFractionMassUnit.ValueChanged -= OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsFractionMolUnit.ValueChanged -= OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsFractionVolumeUnit.ValueChanged -= OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsGlobalUnit.ValueChanged -= OnAnalyticMeasureChanged;
            m_Fluid.AnalyticsUserUnit.ValueChanged -= OnAnalyticMeasureChanged;
        }

        /// <summary>
        /// Only the unit is refreshed; the stored offset is not converted here.
        /// </summary>
        private void OnAnalyticMeasureChanged(object sender, EventArgs e)
        {
            Value.UpdateUnits();
        }
    }
}
