using System;

namespace GardeVik.Tools.TraceLog
{
	/// <summary>
	/// Helper class that provides mechanics for cascading modification notifications 
	/// </summary>
	internal class ModificationManager
	{
		/// <summary>
		/// Handler type for modification notification 
		/// </summary>
		public event ModifiedEventHandler AfterModified;



		/// <summary>
		/// Instantiates the modification manager.
		/// </summary>		
		protected ModificationManager() {
			m_Version				= 0;
			m_LastNotifiedVersion	= 0;			
			m_NotifySubscribers		= true;
		}		

		/// <summary>
		/// Gets the version of the modification manager which is incremented 
		/// after any modification is finished.
		/// </summary>
		public int Version 
		{
			get { return m_Version; }
		}

		/// <summary>
		/// Handles modification notification from a child manager
		/// </summary>
		/// <param name="sender">The object that triggered the modification.</param>
		protected void Child_AfterModified(ModificationManager sender) {	
			// A child's change is counted as a change of this manager, which bumps its own version
			// and passes the event on up.
			HandleModification();
		}


		/// <summary>
		/// Prevents the event from being raised when the version is incremented.
		/// </summary>
		public void SuspendNotifications() {
			m_NotifySubscribers = false;
		}

		/// <summary>
		/// Allows the subscribers to receive an event upon version increase/change.
		/// </summary>
		/// <remarks>This method will raise a notification event if any version
		/// increment would otherwise go unnoticed.</remarks>
		public void ResumeNotifications() {
			m_NotifySubscribers = true; 
			// Raises a single event for a whole suspended batch, and none if nothing changed. A
			// nested Resume ends the suspension early, because this is a plain flag and not a
			// counter.
			if(m_Version != m_LastNotifiedVersion)
				NotifySubscribers();
		}

		/// <summary>
		/// Handles internal version increade and notifies subscribers if policy allows.
		/// </summary>
		protected void HandleModification() {			
			// The version is bumped even while notifications are suspended, so ResumeNotifications
			// can tell that something changed in between.
			m_Version++;
			if(m_NotifySubscribers) NotifySubscribers();
		}

		/// <summary>
		/// Notifies all subscribers that the version has changed.
		/// </summary>
		private void NotifySubscribers() {
			ModifiedEventHandler handler = AfterModified;
			if(handler != null) 
				handler(this);

			// Recorded after the handlers run, so a change made by a handler raises its own nested
			// event before this assignment.
			m_LastNotifiedVersion = m_Version;
		}



		protected	int		m_Version;
		protected	int		m_LastNotifiedVersion;
		protected	bool	m_NotifySubscribers;

	} // class ModificationManager
} // namespace GardeVik.Tools.TraceLog
