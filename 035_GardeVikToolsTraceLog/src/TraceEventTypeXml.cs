using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GardeVik.Tools.TraceLog
{
	/// <summary>
	/// Represents state information of a single trace event filter.
	/// </summary>
	/// <remarks>The information object can be XML serialized.</remarks>
	public class TraceEventTypeXml
	{		
		/// <summary>
		/// Public parameterless constructor required for XML deserialization.
		/// </summary>
		public TraceEventTypeXml()
		{			
		}	
		
		/// <summary>
		/// The encapsulated trace event type.
		/// </summary>
		[XmlAttribute] public TraceEventType Type;
		

		/// <summary>
		/// The corresponding flag.
		/// </summary>
		[XmlAttribute]	public bool Enabled;
	}
} // namespace GardeVik.Tools.TraceLog
