/*
 * Rewrites an FLX XML file of a version below 1.5 into a new file in the temp folder, streaming it
 * node by node and writing a zero in place of the content of selected elements. Migrate checks the
 * version and stores the source and target paths in fields, then runs Pre1_4Migration, which reads
 * those fields. Because of this, one instance serves one migration at a time. The static helpers
 * WriteShallowNode and ReplaceStringByZero do the node copying and value replacement.
 */
#region Namespaces

using System;
using System.IO;
using System.Xml;
using GardeVik.Tools.TraceLog;

#endregion

namespace LordeNo.DataSource.Common
{
  /// <summary>
  /// Implements the needed transformations between different FLX XML file versions and returns a temporary file
  /// that can be loaded with the ArmFluxusDataSource.
  /// 
  /// Migration is necessary if version is lesser 1.5
  /// 1.4 => 1.5
  /// Hardware: Replace the values of tags with integer values by zero (e.g.Geometry, DeviceAddress, IP4NetworkMask, IdAndProtect, ...)
  ///           XML is not deserializable with new arm fluxus datasource and HW
  /// </summary>
  internal class XMLFileMigrator
  {
    #region Constructors

    public XMLFileMigrator()
    {
    }

    #endregion

    private static readonly Source s_Log = new Source("DataSource.Common.XMLFileMigrator");
    private string m_FileToBeMigrated;
    private string m_TempOutFile;

    /// <summary>
    /// Returns an empty string when no migration is needed, for example for 1.5 or 2.0. Otherwise,
    /// for example for 1.4, it returns the path of the migrated file.
    /// </summary>
    public string Migrate(Version version, string fileToBeMigrated)
    {
      var oldestVersionSupportedByDevice = new Version(1, 5);

      if (version >= oldestVersionSupportedByDevice)
      {
        return string.Empty;
      }

      m_FileToBeMigrated = fileToBeMigrated;
      m_TempOutFile = GetTempFile("FLXxml");
      s_Log.LogInformation(string.Format("Migrate - Migration from old XML version {0}.{1} necessary", version.Major,
          version.Minor));

      if (version < new Version(1, 5))
      {
        Pre1_4Migration();
      }

      s_Log.LogInformation("Migrate - Finished");

      return m_TempOutFile;
    }

    private void Pre1_4Migration()
    {
      var readerSettings = new XmlReaderSettings {IgnoreWhitespace = true};

      var writerSettings = new XmlWriterSettings
      {
        Indent = true,
        IndentChars = "\t",
      };

      // IgnoreWhitespace drops the source whitespace, so the output layout comes only from the
      // writer's tab indentation.
      using (var reader = XmlReader.Create(m_FileToBeMigrated, readerSettings))
      using (var writer = XmlWriter.Create(m_TempOutFile, writerSettings))
      {
        while (reader.Read())
        {
          // IsStartElement first moves the reader to content, passing over comments, processing
          // instructions and whitespace, so the checks and WriteShallowNode see a content node. A
          // P start tag is copied unchanged before any other name is checked.
          if (reader.IsStartElement("P"))
          {
            WriteShallowNode(reader, writer);
          }
          else if (reader.IsStartElement("IP4NetworkMask"))
          {
            ReplaceStringByZero(reader, writer, "IP4NetworkMask", "IP4NetworkMask");
          }
          else if (reader.IsStartElement("DeviceAddress"))
          {
            ReplaceStringByZero(reader, writer, "DeviceAddress", "DeviceAddress");
          }
          else if (reader.IsStartElement("Data1"))
          {
            ReplaceStringByZero(reader, writer, "Data1", "EOILogger->Items->Item->Data1");
          }
          else if (reader.IsStartElement("Data2"))
          {
            ReplaceStringByZero(reader, writer, "Data2", "EOILogger->Items->Item->Data2");
          }
          else if (reader.IsStartElement("Geometry"))
          {
            // Copies nodes one at a time until the ID start element; if ID never appears, the loop
            // stops at the end of the file.
            while (!reader.EOF && !reader.IsStartElement("ID"))
            {
              WriteShallowNode(reader, writer);
              reader.Read();
            }
            if (!reader.EOF)
            {
              ReplaceStringByZero(reader, writer, "ID", "Geometry->ID");
            }
          }
          else if (reader.IsStartElement("IdAndProtect"))
          {
            while (!reader.EOF && !reader.IsStartElement("Created"))
            {
              WriteShallowNode(reader, writer);
              reader.Read();
            }
            if (!reader.EOF)
            {
              ReplaceStringByZero(reader, writer, "Created", "IdAndProtect->Created");
            }
            // ReplaceStringByZero leaves the reader on the end tag of Created, so one Read is
            // needed to reach the next node. If that node is not Modified, it is copied unchanged
            // after a warning.
            reader.Read();
            if (reader.IsStartElement("Modified"))
            {
              ReplaceStringByZero(reader, writer, "Modified", "IdAndProtect->Modified");
            }
            else
            {
              s_Log.LogWarning("       Did not find IdAndProtect->Modified after IdAndProtect->Created");
              WriteShallowNode(reader, writer);
            }
          }
          else
          {
            WriteShallowNode(reader, writer);
          }
        }
      }
    }

    /// <summary>
    /// Builds a path from the temp folder, a new GUID and the extension FLXxml. The file is not
    /// created here; XmlWriter.Create creates it.
    /// </summary>
    private static string GetTempFile(string extension)
    {
      string path = System.IO.Path.GetTempPath();
      string filewithoutext = System.Guid.NewGuid().ToString();
      string filewithext = System.IO.Path.ChangeExtension(filewithoutext, extension);
      string fullpath = System.IO.Path.Combine(path, filewithext);

      return fullpath;
    }

    /// <summary>
    /// Writes the element with the text 0 and skips the source content. An empty element has
    /// nothing to skip; otherwise reading stops at the first end tag, which is the node's own when
    /// it holds only text. The reader is left on that end tag, and the caller's next Read moves
    /// past it.
    /// </summary>
    private static void ReplaceStringByZero(XmlReader reader, XmlWriter writer, string node, string comment)
    {
      writer.WriteElementString(node, "0");
      //skip the contents of the original node
      if (reader.IsEmptyElement)
      {
        return;
      }

      do
      {
        reader.Read();
      } while (reader.NodeType != XmlNodeType.EndElement);
    }

    /// <summary>
    /// Copies only the current node, never its children. A start tag is written with its attributes
    /// and closed at once if the source element is empty; other node types are written as a single
    /// end tag, text, CDATA or similar node. End tags are written in full so that each start tag
    /// written earlier is closed. Node types not listed write nothing.
    /// </summary>
    private static void WriteShallowNode(XmlReader reader, XmlWriter writer)
    {
      switch (reader.NodeType)
      {
        case XmlNodeType.Element:
          writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
          writer.WriteAttributes(reader, true);
          if (reader.IsEmptyElement)
          {
            writer.WriteEndElement();
          }
          break;
        case XmlNodeType.Text:
          writer.WriteString(reader.Value);
          break;
        case XmlNodeType.Whitespace:
        case XmlNodeType.SignificantWhitespace:
          writer.WriteWhitespace(reader.Value);
          break;
        case XmlNodeType.CDATA:
          writer.WriteCData(reader.Value);
          break;
        case XmlNodeType.EntityReference:
          writer.WriteEntityRef(reader.Name);
          break;
        case XmlNodeType.XmlDeclaration:
        case XmlNodeType.ProcessingInstruction:
          writer.WriteProcessingInstruction(reader.Name, reader.Value);
          break;
        case XmlNodeType.DocumentType:
          writer.WriteDocType(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"), reader.Value);
          break;
        case XmlNodeType.Comment:
          writer.WriteComment(reader.Value);
          break;
        case XmlNodeType.EndElement:
          writer.WriteFullEndElement();
          break;
      }
    }
  }
}
