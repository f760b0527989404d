/*
 * Wraps a generated calculation-channel record as a channel of type Calculation, and builds one
 * Calculation wrapper for each generated calculation entry. BasedOn works out which physical
 * channels the calculations read from. It calls the injected delegate each time it is read, so the
 * result follows the caller's current set of physical channels rather than a set fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// Implementation of ICalculationChannel that models a Calculation channel
    /// </summary>
    internal class CalculationChannel : Channel, ICalculationChannel
    {
        private readonly Func<IEnumerable<IPhysicalChannel>> m_GetPhysicalChannels;

        private readonly IList<ICalculation> m_Calculations = new List<ICalculation>();

        public CalculationChannel(Generated.CalculationChannel calcChannel, DataChangedHandler dataChangedHandler, Func<IEnumerable<IPhysicalChannel>> getPhysicalChannels)
            : base(EChannelType.Calculation, calcChannel.IDandNames, calcChannel.PrimaryResultAndUnits, calcChannel.Dampings, calcChannel.RemoteActions, calcChannel.Alarms, dataChangedHandler)
        {
            m_GetPhysicalChannels = getPhysicalChannels;
            foreach (var gen_calc in calcChannel.Calculation)
            {
                var calc = new Calculation(gen_calc, dataChangedHandler);
                m_Calculations.Add(calc);
            }
        }

        public IEnumerable<IPhysicalChannel> BasedOn
        {
            get
            {
                // The calculations' source channel IDs are combined and duplicates are dropped.
                // For example, sources A, B and A give {A, B}, and physical channels A, B and C
                // then yield A and B in the physical list's order. The query is lazy, so each
                // Contains call re-runs it.
                var basedOn = m_Calculations.SelectMany(c => c.SourceChannels.Select(s => s.ChannelId)).Distinct();
                return m_GetPhysicalChannels().Where(pch => basedOn.Contains(pch.ChannelID));
            }
        }
        public IList<ICalculation> Calculations
        {
            get { return m_Calculations; }
        }
    }
}
