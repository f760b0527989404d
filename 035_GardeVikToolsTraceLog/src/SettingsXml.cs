using System.Xml.Serialization;
using System.IO;

namespace GardeVik.Tools.TraceLog
{
	/// <summary>
	/// Holds in-memory representation of the XML schema file for TraceLogViewer.
	/// </summary>
	/// <remarks>
	/// Use method <see cref="Serialize(Stream)"/> to convert a <see cref="SettingsXml"/> 
	/// object into an XML file.
	/// 
	/// Use method <see cref="Create"/> to convert an XML file into a <see cref="SettingsXml"/> 
	/// object. The method could fail.
	/// 
	/// If you cloned this object from a runtime storage object, then the objects should be
	/// processed according to the rules specified in their class definition.
	/// </remarks>
	public class SettingsXml
	{
		/// <summary>
		/// General information on the application (instance).
		/// </summary>
		[XmlElement(ElementName="General")]
		public GeneralSettingsXml			GeneralSettings;

		/// <summary>
		/// Process-to-ID mappings with information whether to log trace events 
		/// originating from a process with that mapping.
		/// </summary>
		[XmlElement(ElementName="ProcessFilter")]
		public TraceEventProcessListXml		TraceEventProcesses;

		/// <summary>
		/// Source descriptions with information whether to log trace events 
		/// originating from a source.
		/// 
		/// A source description may contain lists of xpath expressions, that
		/// indicate whether to filter trace events originating from that source.
		/// </summary>
		[XmlElement(ElementName="SourceFilter")]
		public TraceEventSourcesXml			TraceEventSources;

		/// <summary>
		/// Information on storage settings.
		/// </summary>
		[XmlElement(ElementName="Storage")]
		public TraceEventStorageXml			TraceEventStorage;

		/// <summary>
		/// Creates empty instances of all nested settings. At this point, 
		/// all subsettings are enabled by default.
		/// </summary>
		public SettingsXml()
		{
			// Every section exists from the start, so a file without some elements still gives
			// non-null sections after deserialization.
			GeneralSettings			= new GeneralSettingsXml();
			TraceEventProcesses		= new TraceEventProcessListXml();
			TraceEventSources		= new TraceEventSourcesXml();
			TraceEventStorage		= new TraceEventStorageXml();
		}

        /// <summary>
        /// Creates the SettingsXml instance from a stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <returns>SettingsXml</returns>
        internal static SettingsXml Create(Stream stream)
		{
			System.Xml.Serialization.XmlSerializer serializer = 
				new System.Xml.Serialization.XmlSerializer(typeof(SettingsXml));
			// Deserialize throws on malformed XML; the caller turns that into an error text.
			return serializer.Deserialize(stream) as SettingsXml;
		}

        /// <summary>
        /// Serializes the SettingsXml object to stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        internal void Serialize(Stream stream)
		{
			System.Xml.Serialization.XmlSerializer serializer = 
				new System.Xml.Serialization.XmlSerializer(typeof(SettingsXml));
			// Element names come from the XmlElement attributes, so renaming a field does not
			// change the file format, but changing an ElementName makes older files lose that
			// section.
			serializer.Serialize(stream, this);
		}
	}
}
