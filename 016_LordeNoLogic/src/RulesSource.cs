/*
 * Factory for rules that all share one ISourcePredicateContainer. Each Set... or Do method wraps
 * an action taking the destination, the rule and the current condition result, then builds a Rule
 * or ValidationRule with it. The new rule is passed to the creation callback before its Init call,
 * and the same rule is returned to the caller. And yields a RuleSourceProvider that reuses this
 * instance and its container.
 */
using System;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Models.Setup.Common;

namespace LordeNo.Logic
{
	/// <summary>
	/// Creates rules.
	/// </summary>
	/// <remarks>
	/// This should effectively be a class nested in <see cref="RuleBase"/>, but implemented in a
	/// separate class due to dependency issues.
	/// </remarks>
	internal class RulesSource
	{
		/// <summary>
		/// Receives each new rule before Init runs on it.
		/// </summary>
		private readonly Action<IRule> m_RuleCreatedAction;
		/// <summary>
		/// Shared by every rule this source builds, so all of them are driven by the same
		/// conditions.
		/// </summary>
		private readonly ISourcePredicateContainer m_ActionContainer;

		internal RulesSource(Action<IRule> ruleCreatedAction, ISourcePredicateContainer container)
		{
			m_RuleCreatedAction = ruleCreatedAction;
			m_ActionContainer = container;
		}

		/// <summary>
		/// A fresh extender is built on each access, but all of them point back to this source and
		/// its container.
		/// </summary>
		public RuleSourceProvider And
		{
			get { return new RuleSourceExtender(this); }
		}

		/// <summary>
		/// The action runs with the current condition result, so IsReadOnly follows it both ways:
		/// it is set when the condition is true and cleared when it is false.
		/// </summary>
		public IRule SetReadOnly(params ITransmitterValueBase[] items)
		{
			var rule = new Rule(m_ActionContainer, items, (dst, theRule, conditionTrue) =>
			{
				dst.IsReadOnly = conditionTrue;
			});
			m_RuleCreatedAction(rule);
			rule.Init();
			return rule;
		}

		public IRule SetNotEquipped(params ITransmitterValueBase[] items)
		{
			var rule = new Rule(m_ActionContainer, items, (dst, theRule, conditionTrue) =>
			{
				dst.IsNotEquipped = conditionTrue;
			});
			m_RuleCreatedAction(rule);
			rule.Init();
			return rule;
		}

		/// <summary>
		/// The inverse of SetNotEquipped: when the condition is true, IsNotEquipped becomes false.
		/// </summary>
		public IRule SetEquipped(params ITransmitterValueBase[] items)
		{
			var rule = new Rule(m_ActionContainer, items, (dst, theRule, conditionTrue) =>
			{
				dst.IsNotEquipped = !conditionTrue;
			});
			m_RuleCreatedAction(rule);
			rule.Init();
			return rule;
		}

		/// <summary>
		/// Inverts the condition onto IsIrrelevant, so the items become irrelevant when the
		/// condition is false.
		/// </summary>
		public IRule SetRelevant(params ITransmitterValueBase[] items)
		{
			var rule = new Rule(m_ActionContainer, items, (dst, theRule, conditionTrue) =>
			{
				dst.IsIrrelevant = !conditionTrue;
			});
			m_RuleCreatedAction(rule);
			rule.Init();
			return rule;
		}

		public IRule SetIrrelevant(params ITransmitterValueBase[] items)
		{
			var rule = new Rule(m_ActionContainer, items, (dst, theRule, conditionTrue) =>
			{
				dst.IsIrrelevant = conditionTrue;
			});
			m_RuleCreatedAction(rule);
			rule.Init();
			return rule;
		}

		/// <summary>
		/// The captured item is used, not dst, and the action runs only when the condition is true;
		/// when it turns false nothing is undone.
		/// </summary>
		public IRule Do<TTransmitterValue>(TTransmitterValue item,
			Action<TTransmitterValue> action) where TTransmitterValue : ITransmitterValueBase
		{
			var rule = new Rule(m_ActionContainer, new ITransmitterValueBase[] { item }, (dst, theRule, conditionTrue) =>
			{
				if(conditionTrue)
				{
					action(item);
				}
			});
			m_RuleCreatedAction(rule);
			rule.Init();
			return rule;
		}

		public IRule Do<TTransmitterValue>(TTransmitterValue item1, TTransmitterValue item2,
			Action<TTransmitterValue, TTransmitterValue> action)
			where TTransmitterValue : ITransmitterValueBase
		{
			var rule = new Rule(m_ActionContainer, new ITransmitterValueBase[] { item1, item2 }, (dst, theRule, conditionTrue) =>
			{
				if(conditionTrue)
				{
					action(item1, item2);
				}
			});
			m_RuleCreatedAction(rule);
			rule.Init();
			return rule;
		}

		/// <summary>
		/// The value mirrors the condition in both directions, unlike SetValue.
		/// </summary>
		public IRule SetTrue(ITransmitterValue<bool> booleanTransmitterFacade)
		{
			var rule = new Rule(m_ActionContainer, new[] { booleanTransmitterFacade }, (dst, theRule, conditionTrue) =>
			{
				booleanTransmitterFacade.Value = conditionTrue;
			});
			m_RuleCreatedAction(rule);
			rule.Init();
			return rule;
		}

		/// <summary>
		/// Writes the value only while the condition is true; a false condition leaves the last
		/// value in place.
		/// </summary>
		public IRule SetValue<T>(ITransmitterValue<T> transmitterValue, T value)
		{
			var rule = new Rule(m_ActionContainer, new ITransmitterValueBase[]{transmitterValue}, (dst, theRule, conditionTrue) =>
			{
				if(conditionTrue)
				{
					transmitterValue.Value = value;
				}
			});
			m_RuleCreatedAction(rule);
			rule.Init();
			return rule;
		}

		/// <summary>
		/// An empty items array throws InvalidOperationException. A null array fails earlier,
		/// inside Any, with ArgumentNullException.
		/// </summary>
		public IValidationRule SetError(Func<string> getMessageFunc, params ITransmitterValueBase[] items)
		{
			if(!items.Any())
			{
				throw new InvalidOperationException("Parameter items must not be empty");
			}
			var validationRule = new ValidationRule(m_ActionContainer, items, getMessageFunc, SetErrorIfTrueAction);

			m_RuleCreatedAction(validationRule);
			validationRule.Init();
			return validationRule;
		}

		/// <summary>
		/// Keeps the error list in step with the condition. A true condition adds the rule once,
		/// since the Contains check stops duplicates, and a false condition removes it. The cast to
		/// IValidationRule relies on SetError being the only place this action is supplied.
		/// </summary>
		private void SetErrorIfTrueAction(TransmitterValueSetterBase destinationValue, IRule rule, bool conditionTrue)
		{
			bool errorAlreadyExists = destinationValue.Errors.Contains(rule);
			if(conditionTrue && !errorAlreadyExists)
			{
				destinationValue.Errors.Add((IValidationRule)rule);
			}
			if(!conditionTrue)
			{
				if(errorAlreadyExists)
				{
					destinationValue.Errors.Remove((IValidationRule)rule);
				}
			}
		}

		/// <summary>
		/// This type is necessary that the dependencies of the CalculationValueRule type works.
		/// </summary>
		private class RuleSourceExtender : RuleSourceProvider
		{
			/// <summary>
			/// The source whose container and identity the provider hands back.
			/// </summary>
			private readonly RulesSource m_Source;

			public RuleSourceExtender(RulesSource source)
			{
				m_Source = source;
			}

			/// <summary>
			/// Gives the provider the same predicate container the owning source uses.
			/// </summary>
			protected override ISourcePredicateContainer GetSourcePredicateContainer()
			{
				return m_Source.m_ActionContainer;
			}

			/// <summary>
			/// The container argument is ignored; the owning source is always returned.
			/// </summary>
			protected override RulesSource GetRulesSource(ISourcePredicateContainer container)
			{
				return m_Source;
			}
		}
	}
}
