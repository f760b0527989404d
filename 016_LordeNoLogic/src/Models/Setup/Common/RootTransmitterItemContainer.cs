/*
 * Stands in as the root of the transmitter item tree: it satisfies ITransmitterItemContainer, but
 * almost every member only reports through GuardProperty that it was reached and then yields a
 * default value. Parent returns the object itself, DiffersFromDefaultValue is a fixed false, and
 * the per-item notification callbacks do nothing and log nothing. The declared events are never
 * raised by the shown members except ErrorMessagesChanged, which only the protected
 * OnErrorMessagesChanged raises.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Logic;
using LordeNo.Logic.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Logic.Models.Setup.Common
{
	/// <remarks>
	/// We currently create this type at runtime
	/// since we need a compiled version of it in our application
	/// to use it for the matching engine. When the matching engine
	/// is not needed anymore, convert this class back into a C# type and remove
	/// the building step ConvertForMatching.xslt and all corresponding
	/// Solution/Project references to this file.
	/// </remarks>
	internal class RootTransmitterItemContainer : ITransmitterItemContainer
	{
		/// <summary>
		/// Shared trace source for every instance, used only by GuardProperty.
		/// </summary>
		private static readonly Source s_Log = new Source("Logic.RootTransmitterItemContainer");

		/// <summary>
		/// CallerMemberName fills in the calling member, so a call from Apply logs "Property Apply
		/// of RootTransmitterItemContainer was issued", even for methods. default(T) makes the
		/// result null for reference types and false for bool.
		/// </summary>
		private static T GuardProperty<T>([System.Runtime.CompilerServices.CallerMemberName] string name = "")
		{
			var message = string.Format("Property {0} of RootTransmitterItemContainer was issued", name);
			s_Log.LogError(message);
			return default(T);
		}

		/// <summary>
		/// Returning this makes the root its own parent, so code that climbs Parent links cannot
		/// get past this object.
		/// </summary>
		public IEditState Parent
		{
			get
			{
				return this;
			}
		}
		public string LocalizedName
		{
			get { return GuardProperty<string>(); }
		}

		public string LocalizedDescription
		{
			get { return GuardProperty<string>(); }
		}

		public bool IsChanged
		{
			get { return GuardProperty<bool>(); }
		}

		public event EventHandler IsChangedChanged;

		/// <summary>
		/// Fixed false answer that, unlike the guarded members, writes no log entry.
		/// </summary>
		public bool DiffersFromDefaultValue
		{
			get { return false; }
		}

		public event EventHandler DiffersFromDefaultValueChanged;

		public bool HasErrorMessages
		{
			get { return GuardProperty<bool>(); }
		}

		public IEnumerable<string> ErrorMessages
		{
			get { return GuardProperty<IEnumerable<string>>(); }
		}

		public event EventHandler ErrorMessagesChanged;

		/// <summary>
		/// The delegate is copied to a local first so a handler removed between the null check and
		/// the call cannot cause a null invocation.
		/// </summary>
		protected void OnErrorMessagesChanged()
		{
			var handler = ErrorMessagesChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public bool HasDifferences
		{
			get { return GuardProperty<bool>(); }
		}

		public event EventHandler HasDifferencesChanged;

		public IEnumerable<IComparisonEntry> ComparisonResults
		{
			get { return GuardProperty<IEnumerable<IComparisonEntry>>(); }
		}

		public IEnumerable<IComparisonEntry> Differences
		{
			get { return GuardProperty<IEnumerable<IComparisonEntry>>(); }
		}

		public event EventHandler DifferencesChanged;

		/// <summary>
		/// Yields null through GuardProperty rather than an empty table.
		/// </summary>
		public IDifferencesTable CalculateDifferences()
		{
			return GuardProperty<IDifferencesTable>();
		}

		/// <summary>
		/// Returns false for every compareIndex after logging; the index is not read.
		/// </summary>
		public bool ExistsCompareItem(int compareIndex)
		{
			return GuardProperty<bool>();
		}

		/// <summary>
		/// Void members call GuardProperty only for its log entry; the bool type argument is
		/// arbitrary and the result is discarded.
		/// </summary>
		public void Apply()
		{
			GuardProperty<bool>();
		}

		public void Undo()
		{
			GuardProperty<bool>();
		}

		public void AddRules()
		{
			GuardProperty<bool>();
		}

		public void RemoveRules()
		{
			GuardProperty<bool>();
		}

		public void SetIsReadOnly(bool isReadOnly)
		{
			GuardProperty<bool>();
		}

		public bool Contains(ITransmitterValueBase value)
		{
			return GuardProperty<bool>();
		}

		public void DestroyItems()
		{
			GuardProperty<bool>();
		}

		public void Synchronized()
		{
			GuardProperty<bool>();
		}

		public void UpdateUnits()
		{
			GuardProperty<bool>();
		}

		public void Unbind()
		{
			GuardProperty<bool>();
		}

		/// <summary>
		/// Deliberately silent: value changes reported up to the root are dropped without a log
		/// entry, as are the Item... callbacks below.
		/// </summary>
		public void TransmitterValueChanged(ITransmitterValueBase value)
		{
		}

		public void OnDifferingChanged(bool newValue)
		{
			GuardProperty<bool>();
		}

		public void ItemIsChangedChanged(IEditState item, bool isChanged)
		{
		}

		public void ItemHasDifferencesChanged(IEditState item, bool hasDifferences)
		{
		}

		public void ItemDifferencesChanged(IEditState item)
		{
		}

		public void OnDifferencesChanged()
		{
			GuardProperty<bool>();
		}

		public void ItemDiffersFromDefaultValueChanged(IEditState item, bool differsFromDefault)
		{
		}

		/// <summary>
		/// Like the other matching members, this yields null after logging.
		/// </summary>
		public IMatchableContainer<IMatchableTransmitterValue> Container
		{
			get { return GuardProperty<IMatchableContainer<IMatchableTransmitterValue>>(); }
		}

		public void Bind(IContainerMatch<IMatchableTransmitterValue> sink)
		{
			GuardProperty<bool>();
		}

		public string CompareId
		{
			get { return GuardProperty<string>(); }
		}

		/// <summary>
		/// The id is ignored; the result is always null.
		/// </summary>
		public IMatchableContainer<IMatchableTransmitterValue> GetChildContainerById(string id)
		{
			return GuardProperty<IMatchableContainer<IMatchableTransmitterValue>>();
		}

		public IMatchableTransmitterValue GetValueById(string id)
		{
			return GuardProperty<IMatchableTransmitterValue>();
		}

		public IEnumerable<IMatchableContainer<IMatchableTransmitterValue>> ChildContainers
		{
			get
			{
				return GuardProperty<IEnumerable<IMatchableContainer<IMatchableTransmitterValue>>>();
			}
		}

		public IEnumerable<IMatchableTransmitterValue> Values
		{
			get
			{
				return GuardProperty<IEnumerable<IMatchableTransmitterValue>>();
			}
		}
	}
}
