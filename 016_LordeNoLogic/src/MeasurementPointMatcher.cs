/*
 * Creates a hierarchy match of one reference measurement point against a set of others when
 * constructed, and releases that match through Dispose.
 */
using System.Collections.Generic;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.MatchEngine;

namespace LordeNo.Logic
{
    public class MeasurementPointMatcher
    {
        readonly IContainerMatch<IMatchableTransmitterValue> m_Match;

        public MeasurementPointMatcher(MeasurementPoint reference, IEnumerable<MeasurementPoint> compareSet)
        {
            m_Match = HierarchyMatcher<IMatchableTransmitterValue>.CreateMatch(reference, compareSet);
        }

        public void Dispose()
        {
            m_Match.Dispose();
        }
    }
}
