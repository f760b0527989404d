using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GardeVik.Tools.TraceLog
{
   /// <summary>
   /// Specifies general settings used by Trace Log Viewer.
   /// </summary>
   public class GeneralSettingsXml
   {
      /// <summary>
      /// Specifies the state of the window (minimized, maximized or normal).
      /// </summary>
      [XmlElement("WindowState")]
      public FormWindowState WindowState;

      /// <summary>
      /// Specifies the position of the window.
      /// </summary>
      [XmlElement("Location")]
      public Point Location;

      /// <summary>
      /// Specifies the size of the window.
      /// </summary>
      [XmlElement("Size")]
      public Size Size;

      /// <summary>
      /// Specifies whether 'Number' column is visible.
      /// </summary>
      [XmlElement("NumberColumnVisible")]
      public bool NumberColumnVisible;

      /// <summary>
      /// Specifies whether 'Date' column is visible.
      /// </summary>
      [XmlElement("DateColumnVisible")]
      public bool DateColumnVisible;

      /// <summary>
      /// Specifies whether 'Time' column is visible.
      /// </summary>
      [XmlElement("TimeColumnVisible")]
      public bool TimeColumnVisible;

      /// <summary>
      /// Specifies whether 'Delta' column is visible.
      /// </summary>
      [XmlElement("DeltaColumnVisible")]
      public bool DeltaColumnVisible;

      /// <summary>
      /// Specifies whether 'Relative' column is visible.
      /// </summary>
      [XmlElement("RelativeColumnVisible")]
      public bool RelativeColumnVisible;

      /// <summary>
      /// Specifies whether 'Source' column is visible.
      /// </summary>
      [XmlElement("SourceColumnVisible")]
      public bool SourceColumnVisible;

      /// <summary>
      /// Specifies whether 'Process' column is visible.
      /// </summary>
      [XmlElement("ProcessColumnVisible")]
      public bool ProcessColumnVisible;

      /// <summary>
      /// Specifies whether 'Thread' column is visible.
      /// </summary>
      [XmlElement("ThreadColumnVisible")]
      public bool ThreadColumnVisible;

      /// <summary>
      /// Specifies whether 'Type' column is visible.
      /// </summary>
      [XmlElement("TypeColumnVisible")]
      public bool TypeColumnVisible;

      /// <summary>
      /// Specifies whether 'Id' column is visible.
      /// </summary>
      [XmlElement("IdColumnVisible")]
      public bool IdColumnVisible;

      /// <summary>
      /// Specifies whether 'Message' column is visible.
      /// </summary>
      [XmlElement("MessageColumnVisible")]
      public bool MessageColumnVisible;

      /// <summary>
      /// Creates an instance of this class initialized with default values.
      /// </summary>
      public GeneralSettingsXml()
      {
         // XmlSerializer runs this constructor before reading, so any element missing from the
         // file keeps the value set here. Here only the Relative column starts hidden.
         WindowState = FormWindowState.Normal;
         Location = new Point(0, 0);
         Size = new Size(0, 0);

         NumberColumnVisible = true;
         DateColumnVisible = true;
         TimeColumnVisible = true;
         DeltaColumnVisible = true;
         RelativeColumnVisible = false;
         SourceColumnVisible = true;
         ProcessColumnVisible = true;
         ThreadColumnVisible = true;
         TypeColumnVisible = true;
         IdColumnVisible = true;
         MessageColumnVisible = true;
      }

      /// <summary>
      /// Creates an instance from XML serialized data.
      /// </summary>
      /// <param name="stream">Data stream.</param>
      /// <returns>The rehydrated instance or null if the information could not be obtained.</returns>
      internal static GeneralSettingsXml Create(Stream stream)
      {
         // The XmlElement names form the file format. Renaming one makes older files fall back to
         // the default for that value. Malformed XML makes Deserialize throw
         // InvalidOperationException.
         XmlSerializer xs = new XmlSerializer(typeof(GeneralSettingsXml));
         return xs.Deserialize(stream) as GeneralSettingsXml;
      }

      /// <summary>
      /// Converts the state of the instance to XML serialized data.
      /// </summary>
      /// <param name="stream">Data stream where data shall be stored.</param>
      internal void Serialize(Stream stream)
      {
         // Writes to the given stream without closing it. Location is written as X and Y, Size as
         // Width and Height, and WindowState by name, for example Maximized.
         XmlSerializer xs = new XmlSerializer(typeof(GeneralSettingsXml));
         xs.Serialize(stream, this);
      }
   }
}
