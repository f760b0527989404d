/*
 * Builds, at construction, a hierarchy match of one reference setup against a set of setups to
 * compare, and releases that match on Dispose.
 */
using System.Collections.Generic;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.MatchEngine;

namespace LordeNo.Logic
{
    public class SetupMatcher
    {
        private readonly IContainerMatch<IMatchableTransmitterValue> m_Match;

        public SetupMatcher(LogicSetup reference, IEnumerable<LogicSetup> compareSet)
        {
            m_Match = HierarchyMatcher<IMatchableTransmitterValue>.CreateMatch(reference, compareSet);
        }

        public void Dispose()
        {
            m_Match.Dispose();
        }
    }
}
