/*
 * Keeps the trace log's storage settings: an auto-save flag, a relative-path flag, a folder and a
 * file name. The settings class derives from ModificationManager, and each property setter calls
 * HandleModification only when the value really changes. TraceEventStorageXml is a plain public
 * copy of the same four values for XmlSerializer. CloneFrom loads such a copy, and CreateClone
 * builds a new one from the current state.
 */
#region using directives

using System.Xml.Serialization;
using System.IO;

#endregion using directives
 
namespace GardeVik.Tools.TraceLog
{
	//-----------------------------------------------------------------------------
	//class TraceEventStorage
	//-----------------------------------------------------------------------------
	internal class TraceEventStorage : ModificationManager
	{
        /// <summary>
        /// Backing fields, written either through the property setters or directly by CloneFrom.
        /// </summary>
        private bool m_autoSave;
        private bool m_isRelativePath;
        private string m_folder;
        private string m_file;

        //-----------------------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------------------
        public TraceEventStorage()
        {
            // The properties are set here rather than the fields. AutoSave starts as false, so its
            // setter skips HandleModification, while the other three values differ from the field
            // defaults and each one calls it.
            AutoSave = false;
            IsRelativePath = true;
            // Path.Combine gives ".\TraceLog" on Windows and "./TraceLog" on Unix-like systems.
            Folder = Path.Combine(".", "TraceLog");
            // The file name is the helper's application name plus ".log"; for example, "Viewer"
            // becomes "Viewer.log".
            File = TraceLogViewerHelpers.GetApplicationFileNameWithoutExtension() + ".log";
        }

        //-----------------------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------------------
        internal TraceEventStorage(TraceEventStorageXml clone)
        {
            // A null argument throws NullReferenceException inside CloneFrom.
            CloneFrom(clone);
        }

        public bool AutoSave
        {
            get { return m_autoSave; }
            set
            {
                // The check keeps a repeated assignment from calling HandleModification; for
                // strings, != compares contents, not references.
                if (value != m_autoSave)
                {
                    m_autoSave = value;
                    HandleModification();
                }
            }
        }


        public bool IsRelativePath
        {
            get { return m_isRelativePath; }
            set
            {
                if (value != m_isRelativePath)
                {
                    m_isRelativePath = value;
                    HandleModification();
                }
            }
        }

        public string Folder
        {
            get { return m_folder; }
            set
            {
                if (value != m_folder)
                {
                    m_folder = value;
                    HandleModification();
                }
            }
        }

        public string File
        {
            get { return m_file; }
            set
            {
                if (value != m_file)
                {
                    m_file = value;
                    HandleModification();
                }
            }
        }


        //-----------------------------------------------------------------------------
        // CloneFrom
        //-----------------------------------------------------------------------------
        internal void CloneFrom(TraceEventStorageXml clone)
        {
            // The fields are written directly, skipping the setters, and the four writes sit
            // between SuspendNotifications and ResumeNotifications.
            SuspendNotifications();
            m_autoSave = clone.AutoSave;
            m_isRelativePath = clone.IsRelativePath;
            m_folder = clone.Folder;
            m_file = clone.File;
            ResumeNotifications();
        }

        //-----------------------------------------------------------------------------
        // CreateClone
        //-----------------------------------------------------------------------------
        internal TraceEventStorageXml CreateClone()
        {
            // The result is a separate object, so later edits to either side do not affect the
            // other.
            TraceEventStorageXml clone = new TraceEventStorageXml();

            clone.AutoSave = m_autoSave;
            clone.IsRelativePath = m_isRelativePath;
            clone.Folder = m_folder;
            clone.File = m_file;
            return clone;
        }
	}



	//-----------------------------------------------------------------------------
	//class TraceEventStorageXml
	//-----------------------------------------------------------------------------
	public class TraceEventStorageXml
	{

		/// <summary>
		/// XmlSerializer writes each public field as a child element with the field's name.
		/// </summary>
		[XmlElement]
		public bool AutoSave;
		[XmlElement]
		public bool IsRelativePath;
		[XmlElement]
		public string Folder;
        [XmlElement]
        public string File;
	}

} // namespace GardeVik.Tools.TraceLog 
