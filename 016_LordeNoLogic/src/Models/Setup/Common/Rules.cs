/*
 * Concrete provider that keeps the rules built through its rule sources. Each RulesSource gets a
 * fresh SourcePredicateContainer and a callback that appends to m_Rules. Removing a rule detaches
 * it before dropping it from the list.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Models.Setup.Common
{
    internal class Rules : RuleSourceProvider
    {
        readonly IList<IRule> m_Rules = new List<IRule>();

        public void RemoveAllRules()
        {
            // Removes from the end, one rule per pass, until the list is empty.
            while (m_Rules.Any())
            {
                RemoveRule(m_Rules.Last());
            }
        }

        public void RemoveRule(IRule rule)
        {
            if (rule == null)
            {
                return;
            }

            ((RuleBase)rule).Detach();
            // The cast above throws InvalidCastException for an IRule that is not a RuleBase, and
            // a null rule returns earlier without any change.
            m_Rules.Remove(rule);
        }

        #region RuleSourceProvider Implementation

        protected override ISourcePredicateContainer GetSourcePredicateContainer()
        {
            return new SourcePredicateContainer();
        }

        protected override RulesSource GetRulesSource(ISourcePredicateContainer container)
        {
            return new RulesSource(rule => m_Rules.Add(rule), container);
        }

        #endregion
    }
}
