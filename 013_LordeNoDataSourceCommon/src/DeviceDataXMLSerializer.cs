using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using GardeVik.Tools.TraceLog;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// Builds and hands out the two XmlSerializer instances used to read measurement files, and
    /// derives the XML namespace and schema file name from the major part of the serialization
    /// version.
    /// </summary>
    public static class DeviceDataXMLSerializer
    {
        #region "Members"
        /// <summary>
        /// Only the major part (1) reaches the namespace and schema name; a file is read only when
        /// its major version equals this one.
        /// </summary>
        static readonly Version m_SerializationVersion = new Version("1.6");
        static XmlSerializer m_DataSetSerializer;
        static XmlSerializer m_SetupSerializer;
        static readonly Source s_Log = new Source("DataSource.CommonFileHandler");
        #endregion

        #region "Constructor"
        static DeviceDataXMLSerializer()
        {
            // Creating a serializer takes quite a while! Do it as early (asynchroneous) as possible, 
            // so that any later reading does not experience any delay.
            m_DataSetSerializer = null;
            m_SetupSerializer = null;
            // The thread starts from the static constructor, so building begins on first use of
            // this class; a getter called before it finishes builds its own serializer on the
            // calling thread.
            var serializerThread = new Thread(() => CreateSerializerAsynchronous());
            serializerThread.Start();
        }
        #endregion

        #region "Properties"
        internal static Version SerializationVersion
        {
            get { return m_SerializationVersion; }   
        }

        /// <summary>
        /// Never returns a cached failure: each access retries creation while the field is still
        /// null, and returns null if creation fails again.
        /// </summary>
        internal static System.Xml.Serialization.XmlSerializer DataSetSerializer
        {
            get
            {
                CreateDataSetSerializer();
                return m_DataSetSerializer;                 
            }
        }

        internal static System.Xml.Serialization.XmlSerializer SetupSerializer
        {
            get
            {
                CreateSetupSerializer();
                return m_SetupSerializer;
            }
        }
        #endregion

        #region "Methods"
        internal static string GetNameSpace()
        {
            int version = m_SerializationVersion.Major;
            // With version 1.6 this yields a namespace ending in "V1"; the file reader compares
            // the last character of a file's xmlns with its major version, so a major of 10 or
            // more would break that check.
            var nameSpace = @"http://www.schemas.telvetia.com/fluxus/V" + version.ToString();
            return nameSpace;
        }

        internal static string GetSchemaFileName()
        {
            int version = m_SerializationVersion.Major;
            // CodeBase is used to get the assembly's own directory; the schema is expected in a
            // "Schemas" subfolder next to it, e.g. "...\Schemas\FluxusV1.xsd".
            var path = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            string executablePath = Path.GetDirectoryName(path);
            var schemaFileName = @"FluxusV" + version.ToString() + ".xsd";
            return Path.Combine(executablePath, "Schemas", schemaFileName);
        }

        static void CreateSerializerAsynchronous()
        {
            // Prepare the conversion so that it is done already in parallel
            CreateDataSetSerializer();
            CreateSetupSerializer();
        }

        /// <summary>
        /// Two threads may both find the field null and each build a serializer; the last
        /// assignment wins and both results are usable, so only extra work is lost.
        /// </summary>
        static void CreateDataSetSerializer()
        {
            try
            {
                // There is no lock necessary! It is only important that second and third call checks are only done when m_Serializer is already created.
                if (m_DataSetSerializer != null)
                    return;
                // set the XML-attributes of the XML-document root-element, to match the xmlns and version attribute
                var root = new XmlRootAttribute
                {
                    ElementName = "MeasuringSet",
                    IsNullable = true,
                    Namespace = GetNameSpace()
                };
                // The root attribute must match the file's MeasuringSet element name and
                // namespace, otherwise Deserialize rejects the subtree.
                var serializer = new XmlSerializer(typeof (MeasuringSet), root);
                serializer.UnknownNode += new XmlNodeEventHandler(HandleUnknownNode);
                serializer.UnknownAttribute += new XmlAttributeEventHandler(HandleUnknownAttribute);
                // done - assignment is not mandatory at first creation
                m_DataSetSerializer = serializer;
                s_Log.LogInformation("CreateSerializerAsynchronous - MeasuringSet Serializer created.");
            }
            catch (Exception ex)
            {
                // A failure here clears both serializers, so the next getter call rebuilds either
                // one.
                s_Log.LogError("CreateSerializerAsynchronous - Failed with exception: " + ex.ToString());
                m_DataSetSerializer = null;
                m_SetupSerializer = null;
            } 
        }

        static void CreateSetupSerializer()
        {
            try
            {
                // There is no lock necessary! It is only important that second and third call checks are only done when m_Serializer is already created.
                if (m_SetupSerializer != null)
                    return;
                // set the XML-attributes of the XML-document root-element, to match the xmlns and version attribute
                var root = new XmlRootAttribute
                {
                    ElementName = "Setup",
                    IsNullable = true,
                    Namespace = GetNameSpace()
                };
                var serializer = new XmlSerializer(typeof (Setup), root);
                serializer.UnknownNode += new XmlNodeEventHandler(HandleUnknownNode);
                serializer.UnknownAttribute += new XmlAttributeEventHandler(HandleUnknownAttribute);
                // done - assignment is not mandatory at first creation
                m_SetupSerializer = serializer;
                s_Log.LogInformation("CreateSerializerAsynchronous - Setup Serializer created.");
            }
            catch (Exception ex)
            {
                s_Log.LogError("CreateSerializerAsynchronous - Failed with exception: " + ex.ToString());
                m_DataSetSerializer = null;
                m_SetupSerializer = null;
            } 
        }

        /// <summary>
        /// Unknown content is logged and skipped rather than failing the load, which lets files
        /// carrying extra elements still be read.
        /// </summary>
        static void HandleUnknownNode(object sender, XmlNodeEventArgs e)
        {
		    s_Log.LogWarning(
                    string.Format(
                        "HandleUnknownNode - Unknown Node at line {0} position {1} : {2}\t{3}",
                        e.LineNumber, e.LinePosition, e.Name, e.Text));
        }

        static void HandleUnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
		    s_Log.LogWarning(
                    string.Format(
                        "HandleUnknownAttribute - Unknown Attribute at line {0} position {1} : {2}='{3}'",
                        e.LineNumber, e.LinePosition, e.Attr.Name, e.Attr.Value));
        }
        #endregion
    }
}
