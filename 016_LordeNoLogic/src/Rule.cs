/*
 * A rule that reacts to its predicate container. The constructor subscribes to SourceChanged, and
 * each raise, like the explicit Init call, evaluates the container once and hands that one result
 * to the action for every valid target setter. Detach first lets the base class clean up the
 * targets, then removes the subscription.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    internal class Rule : RuleBase
    {
        readonly ISourcePredicateContainer m_ActionContainer;
        readonly Action<TransmitterValueSetterBase, IRule, bool> m_Action;
        readonly string m_ActionName;
        bool m_ToBeDebugged;

        /// <summary>
        /// actionName defaults to the calling member's name through CallerMemberName, and it is
        /// used only in ToString.
        /// </summary>
        public Rule(ISourcePredicateContainer container, System.Collections.Generic.IEnumerable<ITransmitterValueBase> dest, Action<TransmitterValueSetterBase, IRule, bool> action, [CallerMemberName] string actionName = "")
            : base(dest)
        {
            m_ActionContainer = container;
            m_Action = action;
            m_ActionName = actionName;

            // Until Detach removes this handler, the container's event holds a reference to the
            // rule.
            m_ActionContainer.SourceChanged += ActionContainerOnSourceChanged;
        }

        void ActionContainerOnSourceChanged(object sender, EventArgs eventArgs)
        {
            PerformAction();
        }

        #region Overrides

        public override void Detach()
        {
            base.Detach();
            m_ActionContainer.SourceChanged -= ActionContainerOnSourceChanged;
        }

        public override IRule DebugMe()
        {
            return this;
        }

        #endregion

        public void Init()
        {
            // Without this call, the action first runs only on the next SourceChanged.
            PerformAction();
        }


        void PerformAction()
        {
            if (IsDetached)
            {
                Log.LogError(string.Format("Rule used despite being detached {0}", this));
                return;
            }

            // Evaluated once per run, so all targets receive the same bool.
            var conditionToBePerformed = m_ActionContainer.IsConditionTrue();
            foreach (var iItem in Dest)
            {
                m_Action(iItem, this, conditionToBePerformed);
            }

            if (m_ToBeDebugged)
            {
                Console.WriteLine(ToString());
            }
        }

        public override string ToString()
        {
            var targetNames = string.Join(Environment.NewLine, Dest.Select(d => $"[{GetFullNameRecursive(d as IEditState)}]"));
            return $"\n<{m_ActionName}\n{targetNames}\n{m_ActionContainer.GetTextOutput()}/>";
        }

        public static string GetFullNameRecursive(IEditState item, int hierarchyLevel = 0)
        {
            // Walks up the Parent links and stops at a missing item or parent, at the Root
            // container, or past ten levels. For example, item B under A under Root gives
            // Root.A.B.
            var parentName = (item == null || item.Parent == null || item.Parent == TransmitterItemContainerBase.Root || hierarchyLevel > 10)
                             ? "Root"
                             : GetFullNameRecursive(item.Parent, hierarchyLevel + 1);

            // A null item yields Root followed by a dot and nothing more, which is what ToString
            // shows for a target that is not an IEditState.
            return $"{parentName}.{item?.LocalizedName}";
        }
    }
}
