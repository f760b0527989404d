using System;
using System.IO;

namespace GardeVik.Tools.TraceLog
{
	/// <summary>
	/// Represents all settings of the TraceLogViewer application.
	/// </summary>
	/// <remarks>
	/// While all stored settings are enabled by default, they can be
	/// disabled by the user. In some cases, disabling a setting could lead
	/// to disabling other settings. For example, if process filtering is filtering 
	/// all processes, then all other filtering is meaningless. In this case, 
	/// more than one setting is changed in one "action".
	/// </remarks>
	internal class Settings : ModificationManager
	{
		#region private fields
		/// <summary>
		/// Some general settings.
		/// </summary>
		private readonly GeneralSettings m_GeneralSettings;

		/// <summary>
		/// Stores information on process settings.
		/// </summary>
		private readonly TraceEventProcessList m_TraceEventProcessList;

		/// <summary>
		/// Stores information on source settings, that is a list of 
		/// <see cref="TraceEventSource"/> instances.
		/// </summary>
		private readonly TraceEventSourceList m_TraceEventSourceList;

		/// <summary>
		/// Stores information on storage of trace events.
		/// </summary>
		private readonly TraceEventStorage m_TraceEventStorage;

        /// <summary>
        /// Convenience pointer to some source.
        /// </summary>
        private readonly TraceEventSource m_AnyAlso;

        /// <summary>
        /// Convenience pointer to some source.
        /// </summary>
        private readonly TraceEventSource m_AnyOnly;
		#endregion private fields

		/// <summary>
		/// Initializes a new instance of the <see cref="Settings"/> class.
		/// </summary>
		public Settings()
		{
			// All four child settings are created before any handler is attached, and their
			// changes reach Child_AfterModified.
			m_GeneralSettings = new GeneralSettings();
			m_TraceEventProcessList = new TraceEventProcessList();
			m_TraceEventSourceList = new TraceEventSourceList();
			m_TraceEventStorage = new TraceEventStorage();

			m_GeneralSettings.AfterModified += Child_AfterModified;
			m_TraceEventProcessList.AfterModified += Child_AfterModified;
			m_TraceEventSourceList.AfterModified += Child_AfterModified;
			m_TraceEventStorage.AfterModified += Child_AfterModified;

            // The two special sources are cached once; the source list is later refilled with
            // CloneFrom and never replaced, so this assumes the same objects stay valid.
            m_AnyAlso = m_TraceEventSourceList.AnySourceAllowAlso;
            m_AnyOnly = m_TraceEventSourceList.AnySourceAllowOnly;
		}

		#region public fields and properties
		/// <summary>
		/// Gets some general settings.
		/// </summary>
		/// <value>The general.</value>
		public GeneralSettings General
		{
			get { return m_GeneralSettings; }
		}

		/// <summary>
		/// Gets the list of processes that may be filtered. This list also 
		/// controls filtering by process.
		/// </summary>
		/// <value>The processes.</value>
		public TraceEventProcessList Processes
		{
			get { return m_TraceEventProcessList; }
		}

		/// <summary>
		/// Gets the list of sources that may be filtered. This list also
		/// controls filtering by source.
		/// </summary>
		/// <value>The sources.</value>
		public TraceEventSourceList Sources
		{
			get { return m_TraceEventSourceList; }
		}

		/// <summary>
		/// Gets the information on storage of trace events.
		/// </summary>
		/// <value>The storage settings.</value>
		public TraceEventStorage Storage
		{
			get { return m_TraceEventStorage; }
		}
		#endregion public fields and properties

		#region public methods
		/// <summary>
		/// Checks whether trace event should be traced. The result is determined
		/// by all enabled filters.
		/// </summary>
		/// <param name="traceEvent">The trace event to filter.</param>
		/// <returns><c>true</c> if trace event should be traced; otherwise, <c>false</c>.</returns>
		public bool ShouldTrace(TraceEvent traceEvent)
		{
			// The indexers on the source and process lists must return an entry for any name seen
			// in an event, even an unknown one.
			TraceEventSource source = m_TraceEventSourceList[traceEvent.Source];

			// filter by generic source settings
			bool minimumSourcePassed = (source.Enabled && source.ShouldTrace(traceEvent));

			// check if any source settings are in use
			bool specificSourcePassed = (!m_AnyOnly.Enabled || 
				m_AnyOnly.ShouldTrace(traceEvent));

			// check if this event is generically allowed, in which case we do 
			// not need to check specific sources
			bool genericSettingsPassed =
				(m_AnyAlso.Enabled &&
				(m_AnyAlso.EventTypes[traceEvent.Type] ||
				(m_AnyAlso.Whitelist.Enabled && m_AnyAlso.Whitelist.IsMatched(traceEvent)) ||
				(m_AnyAlso.Blacklist.Enabled && !m_AnyAlso.Blacklist.IsMatched(traceEvent))));

			// filter by process
			bool processPassed = (m_TraceEventProcessList[traceEvent.Process].Enabled);

			// An event passes if it passes the "any source only" filter and the process filter,
			// and either its own source or the "any source also" rules allow it.
			return specificSourcePassed && 
				(genericSettingsPassed || minimumSourcePassed) && 
				processPassed;
		}

		/// <summary>
		/// Loads the settings from the XML storage.
		/// </summary>
		/// <returns>string</returns>
		public string LoadFromXml()
		{
			string error = "";
			Stream fileStream = null;
			try
			{
				string settingsFilePath = GetSettingsFilePath();
				// if the file does not exist, just load default settings
				if (!File.Exists(settingsFilePath))
				{
					// A missing file leaves the current settings as they are and is not an error.
					return string.Empty;
				}

				fileStream = File.Open(settingsFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
				SettingsXml src = SettingsXml.Create(fileStream);
				// Settings change only after the whole file has been read, so a parse failure
				// leaves them unchanged.
				CloneFrom(src);
			}
			catch (System.Exception ex)
			{
				// Errors come back as text with a stack trace; an empty string means success.
				error = ex.Message + "\n" + ex.StackTrace;	
			}
			finally
			{
				if (null != fileStream)
				{
					fileStream.Close();
				}
			}
			return error;
		}

		/// <summary>
		/// Stores the settings in the XML storage.
		/// </summary>
		/// <returns>string</returns>
		public string StoreToXml()
		{
			string error = "";
			Stream fileStream = null;
			try
			{
				string settingsFilePath = GetSettingsFilePath();
				// FileMode.Create truncates the old file, so a failure during serialization can
				// leave a partial file.
				fileStream = File.Open(settingsFilePath, FileMode.Create, FileAccess.Write, FileShare.Read);
				SettingsXml dest = CreateClone();
				dest.Serialize(fileStream);
			}
			catch (System.Exception ex)
			{
				error = ex.Message + "\n" + ex.StackTrace;
			}
			finally
			{
				if (null != fileStream)
				{
					fileStream.Close();
				}
			}
			return error;
		}
		#endregion public methods

		#region private methods
		private static string GetSettingsFilePath()
		{
			string applicationHomeDir = TraceLogViewerHelpers.GetApplicationHomeDirectory();
			string settingsFilePath = Path.Combine(
				applicationHomeDir, 
				"TraceLogViewerSettings.xml");
			return settingsFilePath;
		}

		// clone recursively from a clone, no redundancy please

		private void CloneFrom(SettingsXml clone)
		{
			// Suppresses the change events for the four separate clones, so listeners are not told
			// about a half-loaded state.
			SuspendNotifications();
			m_GeneralSettings.CloneFrom(clone.GeneralSettings);
			m_TraceEventProcessList.CloneFrom(clone.TraceEventProcesses);
			m_TraceEventSourceList.CloneFrom(clone.TraceEventSources);
			m_TraceEventStorage.CloneFrom(clone.TraceEventStorage);
			ResumeNotifications();
		}

		// clone recursively into a clone, no redundancy please

		private SettingsXml CreateClone()
		{
			SettingsXml dest = new SettingsXml();
			dest.GeneralSettings = m_GeneralSettings.CreateClone();
			dest.TraceEventProcesses = m_TraceEventProcessList.CreateClone();
			dest.TraceEventSources = m_TraceEventSourceList.CreateClone();
			dest.TraceEventStorage = m_TraceEventStorage.CreateClone();
			return dest;
		}
		#endregion private methods
	}
}
