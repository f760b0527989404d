using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
	/// <summary>
	/// Implements a container for source predicates.
	/// The predicate is evaluated when <see cref="IsConditionTrue"/> is called.
	/// </summary>
	internal class SourcePredicateContainer : ISourcePredicateContainer
	{
		/// <summary>
		/// Predicates are ANDed in insertion order, and an empty list counts as true.
		/// </summary>
		private readonly IList<PredicateGroup> m_List = new List<PredicateGroup>();

		/// <summary>
		/// Adds the specified condition.
		/// </summary>
		/// <param name="value">The value that has this condition assigned.</param>
		/// <param name="condition">The predicate that yields true or false.</param>
		/// <param name="predicateName">The name of the predicate.</param>
		public void AddCondition(ITransmitterValueBase value, Func<bool> condition, [CallerMemberName]string predicateName = "")
		{
			// Registering the same value twice subscribes twice, so one change raises
			// SourceChanged twice.
			value.IrrelevantChanged += SourceOnIrrelevantChanged;
			value.ValueChanged += SourceOnValueChanged;
			m_List.Add(new PredicateGroup(value, condition, predicateName));
		}

		/// <summary>
		/// Adds the specified condition.
		/// </summary>
		/// <param name="value">The value that has this condition assigned.</param>
		/// <param name="condition">The predicate that yields true or false.</param>
		/// <param name="predicateName">The name of the predicate.</param>
		public void AddRelevanceCondition(ITransmitterValueBase value, Func<bool> condition, string predicateName = "")
		{
			// Only relevance changes trigger re-evaluation here; value changes of this source do
			// not.
			value.IrrelevantChanged += SourceOnIrrelevantChanged;
			m_List.Add(new PredicateGroup(value, condition, predicateName));
		}

		/// <summary>
		/// Adds the constant condition.
		/// </summary>
		/// <param name="condition">The predicate that yields true or false.</param>
		/// <param name="predicateName">The name of the predicate.</param>
		public void AddConstantCondition(Func<bool> condition, [CallerMemberName] string predicateName = "")
		{
			// No source is subscribed, so a constant condition is rechecked only when some other
			// source raises a change.
			m_List.Add(new PredicateGroup(condition, predicateName));
		}

		private void SourceOnIrrelevantChanged(object sender, EventArgs eventArgs)
		{
			OnSourceChanged();
		}

		private void SourceOnValueChanged(object sender, EventArgs eventArgs)
		{
			OnSourceChanged();
		}

		/// <summary>
		/// Called when each source changed.
		/// </summary>
		public event EventHandler SourceChanged;

		/// <summary>
		/// Determines whether all source predicates are true.
		/// </summary>
		/// <returns>
		///   <c>true</c> if this instance is condition true; otherwise, <c>false</c>.
		/// </returns>
		public bool IsConditionTrue()
		{
			// Every result is cleared first, so the groups after a short-circuit show "Not
			// Evaluated" in the dump instead of an older result.
			foreach(var group in m_List)
			{
				group.LastKnownPredicateResult = null;
			}
			foreach(var group in m_List)
			{
				group.LastKnownPredicateResult = group.Predicate();
				// The first false stops evaluation, and later predicates are not called at all.
				if(!group.LastKnownPredicateResult.Value)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// For debugging purposes gets a full dump of the status of all source
		/// predicates that may shine some light on why a condition is not true.
		/// </summary>
		/// <returns>
		/// A full dump of the status of all source
		/// predicates.
		/// </returns>
		public string GetTextOutput()
		{
			string output = string.Join(Environment.NewLine, m_List.Select(k => k.ToString()));
			return output;
		}

		/// <summary>
		/// Called when [source changed].
		/// </summary>
		protected virtual void OnSourceChanged()
		{
			// The handler is copied to a local so that an unsubscription between the null check
			// and the call cannot make it null.
			var handler = SourceChanged;
			if(handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Represents a predicate and a source.
		/// </summary>
		private class PredicateGroup
		{
			public PredicateGroup(ITransmitterValueBase source, Func<bool> predicate, string predicateName)
			{
				Source = source;
				Predicate = predicate;
				PredicateName = predicateName;
			}

			public PredicateGroup(Func<bool> predicate, string predicateName)
			{
				Predicate = predicate;
				PredicateName = predicateName;
			}

			private ITransmitterValueBase Source { get; set; }

			/// <summary>
			/// Gets the predicate.
			/// </summary>
			public Func<bool> Predicate { get; private set; }

			/// <summary>
			/// Gets or sets the name of the predicate.
			/// </summary>
			/// <value>
			/// The name of the predicate.
			/// </value>
			private string PredicateName { get; set; }

			/// <summary>
			/// Gets or sets the last known result of the
			/// predicate.
			/// </summary>
			/// <value>
			/// The last known predicate evaluation result.
			/// </value>
			public bool? LastKnownPredicateResult { get; set; }

			/// <summary>
			/// Returns a string that represents a full dump of the <see cref="PredicateGroup"/> instance.
			/// </summary>
			/// <returns>
			/// A full dump of the <see cref="PredicateGroup"/> instance.
			/// </returns>
			public override string ToString()
			{
				// Only groups added through AddConstantCondition have no source.
				var sourceName = Source != null ? Rule.GetFullNameRecursive(Source) : "Constant Expression";
				return string.Format("{0} [{1}] ({2})", PredicateName, sourceName,
					LastKnownPredicateResult.HasValue ? LastKnownPredicateResult.Value.ToString() : "Not Evaluated");
			}
		}
	}
}
