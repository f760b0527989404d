using System;
using System.Diagnostics;

namespace GardeVik.Tools.TraceLog
{
	/// <summary>
	/// Represents filter state for filtering trace log messages based on their severity.
	/// </summary>
	internal class TraceEventTypes : ModificationManager
	{		
		/// <summary>
		/// Sets up the trace event types object.
		/// </summary>
		/// <remarks>By default, all trace event types are set which makes the object 
		/// effectively let all messages pass.</remarks>
		public TraceEventTypes()
		{
			ResetWithoutNotification();
		}

		/// <summary>
		/// Sets up the trace event types object based on cloned information.
		/// </summary>
		/// <param name="clone">Information based on which this should be set up.</param>
		internal TraceEventTypes(TraceEventTypeXml[] clone)
		{
			// Starts from an empty mask, so any type missing from the saved data stays disabled
			// here, whereas the parameterless constructor enables it.
			CloneFrom(clone);
		}

		/// <summary>
		/// Gets/sets a flag indicating whether a particular event type is enabled.
		/// </summary>
		/// <remarks>Unless a flag is set, associated trace event messages will 
		/// be filtered out.</remarks>
		public bool this[TraceEventType eventType]
		{
			get { return (0 != (m_typeMask & (int)eventType)); }
			set {
				// Only a real change bumps the version, so setting a flag to the value it already
				// has raises no event.
				if(value != this[eventType]) {
					if(value) 	m_typeMask |= (int)eventType;
					else		m_typeMask &= ~(int)eventType;
					HandleModification();
				}
			}
		}


		/// <summary>
		/// Resets all event types to default state, which means that all of the types are enabled.
		/// </summary>
		public void ResetWithoutNotification()
		{
			m_typeMask = 0;
			// Sets every bit that TraceEventType defines, so the default filter lets everything
			// through. This relies on the enum values being single-bit flags.
			foreach(TraceEventType evType in Enum.GetValues(typeof(TraceEventType))) 
				m_typeMask |= (int)evType;
		}


		/// <summary>
		/// Clones the state of this filter from the supplied object.
		/// </summary>
		/// <param name="clone">The information object from which to clone.</param>
		internal void CloneFrom(TraceEventTypeXml[] clone) 
		{
			// Suspending turns many flag changes into at most one notification. A type absent from
			// the array keeps its current state.
			SuspendNotifications();
			foreach(TraceEventTypeXml xml in clone) 
				this[xml.Type] = xml.Enabled;
			ResumeNotifications();
		}

		/// <summary>
		/// Creates a clone of the state of this filter.
		/// </summary>
		/// <returns>Array of information objects containing the state of this filter.</returns>
		internal TraceEventTypeXml[] CreateClone()
		{
			// One entry for each defined event type, in enum order, so a saved filter records
			// every type explicitly.
			TraceEventTypeXml[] clone = new TraceEventTypeXml[Enum.GetValues(typeof(TraceEventType)).Length];
			int i = 0;
			foreach(TraceEventType evType in Enum.GetValues(typeof(TraceEventType))) {
				TraceEventTypeXml xml = new TraceEventTypeXml();
				xml.Type = evType;
				xml.Enabled = this[evType];
				clone[i++] = xml;
			}
			return clone;
		}

		private int m_typeMask;	

	} // class TraceEventTypes
} // namespace GardeVik.Tools.TraceLog
