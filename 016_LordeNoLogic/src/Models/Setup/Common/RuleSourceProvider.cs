/*
 * Builds rule sources from conditions on transmitter items. Every public method asks the subclass
 * for a fresh predicate container, registers one or more labelled conditions in it, and passes the
 * filled container to the subclass's GetRulesSource. The conditions are lambdas that capture the
 * transmitter items, so they read IsIrrelevant and Value whenever the container evaluates them,
 * not when the rule is declared. Most conditions combine a value test with the item's relevance,
 * while the constant conditions are tied to no item and Watch adds always-true ones. The two
 * abstract hooks decide the container type and what the resulting rule source does with it.
 */
using System;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Models.Setup.Common
{
    internal abstract class RuleSourceProvider
    {
        /// <summary>
        /// Called once at the start of each builder method, and all conditions added afterwards go
        /// into whatever it returns; a container shared between calls would mix the conditions of
        /// different rule sources.
        /// </summary>
        protected abstract ISourcePredicateContainer GetSourcePredicateContainer();

        /// <summary>
        /// Receives the container after all of its conditions have been added, and its result is
        /// what every builder returns to its caller.
        /// </summary>
        protected abstract RulesSource GetRulesSource(ISourcePredicateContainer container);

        public RulesSource IfRelevant(ITransmitterValueBase transmitterItem)
        {
            var container = GetSourcePredicateContainer();
            // Uses AddRelevanceCondition rather than AddCondition, unlike the value-based
            // builders, and the only test is that the item is relevant.
            container.AddRelevanceCondition(transmitterItem, () => !transmitterItem.IsIrrelevant, "IfRelevant");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndTrue(ITransmitterValueBase transmitterItem, Func<bool> condition)
        {
            var container = GetSourcePredicateContainer();
            // condition() runs before the relevance check, so it is invoked even when the item is
            // irrelevant; the combined result is still false then.
            container.AddCondition(transmitterItem, () => condition() && !transmitterItem.IsIrrelevant, "IfRelevantAndTrue");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndTrue<T>(ITransmitterValue<T> transmitterItem1, ITransmitterValue<T> transmitterItem2, Func<ITransmitterValue<T>, ITransmitterValue<T>, bool> condition)
        {
            var container = GetSourcePredicateContainer();
            // The same two-item test is registered once under each item, and each entry is guarded
            // only by its own item's relevance. For example, if item1 is irrelevant, the item1
            // entry is false while the item2 entry still evaluates condition. Relevance is checked
            // first here, so condition is skipped for the irrelevant item.
            container.AddCondition(transmitterItem1, () => !transmitterItem1.IsIrrelevant && condition(transmitterItem1, transmitterItem2), "IfRelevantAndTrue");
            container.AddCondition(transmitterItem2, () => !transmitterItem2.IsIrrelevant && condition(transmitterItem1, transmitterItem2), "IfRelevantAndTrue");
            return GetRulesSource(container);
        }

        public RulesSource IfIrrelevantOrEmptyString(ITransmitterValue<string> transmitterItem)
        {
            var container = GetSourcePredicateContainer();
            // Inverts the relevance rule of the other builders: it is true when the item is
            // irrelevant, or when it is relevant and its text is null or zero-length. A relevant
            // item holding some text gives false.
            container.AddCondition(transmitterItem, () => transmitterItem.IsIrrelevant || string.IsNullOrEmpty(transmitterItem.Value), "IfIrrelevantOrEmptyString");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndTrue<TTransmitter>(TTransmitter transmitterItem, Predicate<TTransmitter> predicate)
            where TTransmitter : ITransmitterValueBase
        {
            var container = GetSourcePredicateContainer();
            // The predicate receives the transmitter itself, not its Value, so it can inspect any
            // member of the concrete type.
            container.AddCondition(transmitterItem, () => predicate(transmitterItem) && !transmitterItem.IsIrrelevant, "IfRelevantAndTrue");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndTrue(ITransmitterValue<bool> transmitterItem)
        {
            var container = GetSourcePredicateContainer();
            // For a bool item the current Value is the test itself, and an irrelevant item always
            // gives false.
            container.AddCondition(transmitterItem, () => transmitterItem.Value && !transmitterItem.IsIrrelevant, "IfRelevantAndTrue");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndEquals<TSourceValue>(ITransmitterValue<TSourceValue> transmitterItem, TSourceValue value)
        {
            var container = GetSourcePredicateContainer();
            // The static Equals compares the current value, so a null value compares without
            // throwing; the value is also baked into the description text.
            container.AddCondition(transmitterItem, () => Equals(transmitterItem.Value, value) && !transmitterItem.IsIrrelevant, $"IfRelevantAndEquals({value})");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndEqualsNot<TSourceValue>(ITransmitterValue<TSourceValue> transmitterItem, TSourceValue value)
        {
            var container = GetSourcePredicateContainer();
            // Null-safe like IfRelevantAndEquals, but true for every other value, including null
            // when value is non-null. It is still false whenever the item is irrelevant.
            container.AddCondition(transmitterItem, () => !Equals(transmitterItem.Value, value) && !transmitterItem.IsIrrelevant, $"IfRelevantAndEqualsNot({value})");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndEqualsAny<TSourceValue>(ITransmitterValue<TSourceValue> transmitterItem, params TSourceValue[] values)
        {
            var container = GetSourcePredicateContainer();
            // Enumerable.Contains uses the default equality comparer, so with no values passed the
            // test is never true. The label lists the values; for example, 1 and 2 give
            // IfRelevantAndEqualsAny(1; 2).
            container.AddCondition(transmitterItem, () => values.Contains(transmitterItem.Value) && !transmitterItem.IsIrrelevant, $"IfRelevantAndEqualsAny({string.Join("; ", values)})");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndEqualsNone<TSourceValue>(ITransmitterValue<TSourceValue> transmitterItem, params TSourceValue[] values)
        {
            var container = GetSourcePredicateContainer();
            // With an empty values array this condition is true whenever the item is relevant.
            container.AddCondition(transmitterItem, () => !values.Contains(transmitterItem.Value) && !transmitterItem.IsIrrelevant, $"IfRelevantAndEqualsNone({string.Join("; ", values)})");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndFalse<T>(ITransmitterValue<T> transmitterItem1, ITransmitterValue<T> transmitterItem2, Func<ITransmitterValue<T>, ITransmitterValue<T>, bool> condition)
        {
            var container = GetSourcePredicateContainer();
            // Negates the two-item test and registers it once per item, like the matching
            // IfRelevantAndTrue overload. Here condition runs before each item's relevance check.
            container.AddCondition(transmitterItem1, () => !condition(transmitterItem1, transmitterItem2) && !transmitterItem1.IsIrrelevant, "IfRelevantAndFalse");
            container.AddCondition(transmitterItem2, () => !condition(transmitterItem1, transmitterItem2) && !transmitterItem2.IsIrrelevant, "IfRelevantAndFalse");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndFalse<T>(ITransmitterValue<T> transmitterItem1, ITransmitterValue<T> transmitterItem2, ITransmitterValue<T> transmitterItem3, Func<ITransmitterValue<T>, ITransmitterValue<T>, ITransmitterValue<T>, bool> condition)
        {
            var container = GetSourcePredicateContainer();
            // Adds three entries, one per item, and each holds the negated three-item test guarded
            // by that item's relevance only.
            container.AddCondition(transmitterItem1, () => !condition(transmitterItem1, transmitterItem2, transmitterItem3) && !transmitterItem1.IsIrrelevant, "IfRelevantAndFalse");
            container.AddCondition(transmitterItem2, () => !condition(transmitterItem1, transmitterItem2, transmitterItem3) && !transmitterItem2.IsIrrelevant, "IfRelevantAndFalse");
            container.AddCondition(transmitterItem3, () => !condition(transmitterItem1, transmitterItem2, transmitterItem3) && !transmitterItem3.IsIrrelevant, "IfRelevantAndFalse");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndTrue<T>(ITransmitterValue<T> transmitterItem1, ITransmitterValue<T> transmitterItem2, ITransmitterValue<T> transmitterItem3, Func<ITransmitterValue<T>, ITransmitterValue<T>, ITransmitterValue<T>, bool> condition)
        {
            var container = GetSourcePredicateContainer();
            container.AddCondition(transmitterItem1, () => condition(transmitterItem1, transmitterItem2, transmitterItem3) && !transmitterItem1.IsIrrelevant, "IfRelevantAndTrue");
            container.AddCondition(transmitterItem2, () => condition(transmitterItem1, transmitterItem2, transmitterItem3) && !transmitterItem2.IsIrrelevant, "IfRelevantAndTrue");
            container.AddCondition(transmitterItem3, () => condition(transmitterItem1, transmitterItem2, transmitterItem3) && !transmitterItem3.IsIrrelevant, "IfRelevantAndTrue");
            return GetRulesSource(container);
        }

        public RulesSource IfNotRelevant(ITransmitterValueBase transmitterItem)
        {
            var container = GetSourcePredicateContainer();
            // Registered as a relevance condition like IfRelevant, but true exactly when the item
            // is irrelevant.
            container.AddRelevanceCondition(transmitterItem, () => transmitterItem.IsIrrelevant, "IfNotRelevant");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndFalse(ITransmitterValue<bool> transmitterItem)
        {
            var container = GetSourcePredicateContainer();
            container.AddCondition(transmitterItem, () => !transmitterItem.Value && !transmitterItem.IsIrrelevant, "IfRelevantAndFalse");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndFalse<TValue>(ITransmitterValue<TValue> transmitterItem, Predicate<TValue> predicate)
        {
            var container = GetSourcePredicateContainer();
            // Unlike the transmitter overload below, the predicate sees only the current Value,
            // not the item.
            container.AddCondition(transmitterItem, () => !predicate(transmitterItem.Value) && !transmitterItem.IsIrrelevant, "IfRelevantAndFalse");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndFalse<TTransmitter>(TTransmitter transmitterItem, Predicate<TTransmitter> predicate)
            where TTransmitter : ITransmitterValueBase
        {
            var container = GetSourcePredicateContainer();
            container.AddCondition(transmitterItem, () => !predicate(transmitterItem) && !transmitterItem.IsIrrelevant, "IfRelevantAndFalse");
            return GetRulesSource(container);
        }

        public RulesSource IfRelevantAndChanges<T>(ITransmitterValue<T> transmitterItem)
        {
            var container = GetSourcePredicateContainer();
            // Carries no value test: the condition is just relevance, registered under the item
            // through AddCondition, and nothing here compares old and new values.
            container.AddCondition(transmitterItem, () => !transmitterItem.IsIrrelevant, "IfRelevantAndChanges");
            return GetRulesSource(container);
        }

        public RulesSource IfConstantlyTrue(Func<bool> predicate)
        {
            var container = GetSourcePredicateContainer();
            // Not tied to any transmitter item, and the delegate is called again each time the
            // container evaluates it.
            container.AddConstantCondition(predicate, "IfConstantlyTrue");
            return GetRulesSource(container);
        }

        public RulesSource IfConstantlyTrue(bool value)
        {
            var container = GetSourcePredicateContainer();
            // The bool is captured once, so this condition keeps the value given at this call.
            container.AddConstantCondition(() => value, "IfConstantlyTrue");
            return GetRulesSource(container);
        }

        public RulesSource IfConstantlyFalse(Func<bool> predicate)
        {
            var container = GetSourcePredicateContainer();
            // Negates the delegate on each evaluation, not once at registration.
            container.AddConstantCondition(() => !predicate(), "IfConstantlyFalse");
            return GetRulesSource(container);
        }

        public RulesSource IfConstantlyFalse(bool value)
        {
            var container = GetSourcePredicateContainer();
            container.AddConstantCondition(() => !value, "IfConstantlyFalse");
            return GetRulesSource(container);
        }

        public RulesSource Watch(params ITransmitterValueBase[] transmitterItems)
        {
            var container = GetSourcePredicateContainer();

            foreach (var transmitterItem in transmitterItems)
            {
                // Each item gets an always-true condition, so its entry never filters anything;
                // with no items, the container gets no condition at all.
                container.AddCondition(transmitterItem, () => true, "Watch");
            }

            return GetRulesSource(container);
        }
    }
}
