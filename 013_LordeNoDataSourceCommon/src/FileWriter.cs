/*
 * Writes device data to disk or to a stream, choosing the format from the file extension: XML
 * through XmlWriter with the shared settings, or the binary .FLUXUS form through the ArmFluxus
 * objects. Every XML path writes the same frame: a FLUXUS root in the serializer's namespace with
 * schema location and version, then a Device element, with setups and measuring sets serialized
 * inside it. Each data set must have UpdateMeasuringSet called before its MeasuringSet is
 * serialized or written. A full save marks the device data unchanged only after the write
 * succeeds. SaveXmlDataset and SaveArmFlx log and rethrow, while the other writers log and return
 * false.
 */
using GardeVik.Tools.TraceLog;
using System;
using System.IO;
using System.Linq;
using System.Xml;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// The class for manipulating data object and converting it to XML or FLUXUS-file formats.
    /// </summary>
    internal class FileWriter
    {
        private static readonly Source s_Log = new Source("DataSource.Common.FileWriter");

        /// <summary>
        /// CloseOutput makes closing the writer also close the file or stream it wraps; UTF-8, tab
        /// indents and the platform newline shape every XML document written here.
        /// </summary>
        private readonly XmlWriterSettings m_Settings = new XmlWriterSettings
        {
            CloseOutput = true,
            Encoding = System.Text.Encoding.UTF8,
            Indent = true,
            IndentChars = "\t",
            NewLineChars = Environment.NewLine,
            ConformanceLevel = ConformanceLevel.Document
        };

        /// <summary>
        /// Converts data object to XML file-format and saves to stream.
        /// </summary>
        public void SaveXmlDataset(Stream stream, DataSet dataSet)
        {
            try
            {
                string nameSpace = DeviceDataXMLSerializer.GetNameSpace();
                string schemaFileName = DeviceDataXMLSerializer.GetSchemaFileName();

                // This writer is only flushed, never closed, so the caller's stream stays open
                // despite CloseOutput and remains the caller's to close.
                XmlWriter xmlWriter = XmlWriter.Create(stream, m_Settings);

                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("FLUXUS", nameSpace);
                // Declares the xsi prefix on the root so that the following schemaLocation
                // attribute can use it.
                xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                // The value pairs the namespace with the schema file name, separated by one space,
                // e.g. "ns schema.xsd".
                xmlWriter.WriteAttributeString("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance", nameSpace + " " + schemaFileName);
                xmlWriter.WriteAttributeString("version", DeviceDataXMLSerializer.SerializationVersion.ToString());
                xmlWriter.WriteStartElement("Device");

                // Exactly one measuring set follows, so the count is fixed at 1.
                xmlWriter.WriteElementString("MeasuringSetCount", "1");
                xmlWriter.WriteStartElement("MeasuringSets");

                // The check is inside the try, so the IOException is logged by the catch before it
                // reaches the caller.
                if (dataSet == null)
                    throw new IOException("SaveXML - Failed unexpected!");

                // Refreshes MeasuringSet from the data set so that the serialized content is
                // current.
                dataSet.UpdateMeasuringSet();
                MeasuringSet measuringSet = dataSet.MeasuringSet;
                // The measuring set is written as the single child of MeasuringSets.
                DeviceDataXMLSerializer.DataSetSerializer.Serialize(xmlWriter, measuringSet);

                xmlWriter.WriteEndElement(); //MeasuringSets
                xmlWriter.WriteEndElement(); //Device
                xmlWriter.WriteEndElement(); //FLUXUS
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
            }
            catch (Exception ex)
            {
                s_Log.LogError("SaveXmlDataset - Writing failed with exception: " + ex);
                throw;
            }
        }

        /// <summary>
        /// Save data in file which has been loaded as flxxml/xml or FLX.
        /// </summary>
        public bool Save(string fileName, DeviceData deviceData, ArmFluxusDevice armDeviceData)
        {
            // GetExtension yields null for a null path, which maps to empty and so to the default
            // case; ToUpper makes the match case-insensitive, e.g. "run.FlxXml" becomes ".FLXXML"
            // and goes to SaveXML.
            string extension = (Path.GetExtension(fileName) ?? string.Empty).ToUpper();
            switch (extension)
            {
                case ".XML":
                case ".FLXXML":
                    return SaveXML(fileName, deviceData);
                // Binary .FLX output is not written; the caller gets false and a warning is
                // logged.
                case ".FLX":
                    s_Log.LogWarning(string.Format("Save - Cannot save V25 binary file {0}. This feature is not implemented!", fileName));
                    return false;
                // Only this branch uses armDeviceData, and SaveArmFlx rethrows, so Save can throw
                // here while its other failures return false.
                case ".FLUXUS":
                    return SaveArmFlx(fileName, armDeviceData, deviceData);
                default:
                    s_Log.LogWarning(string.Format("Save - Cannot save file {0}. Unknown file ending {1}", fileName, extension));
                    return false;
            }
        }

        /// <summary>
        /// Uses the same extension dispatch as Save, but for a setup alone; additionalPayload is
        /// used only for .FLUXUS.
        /// </summary>
        public bool SaveSetup(string fileName, FluxusSetup setup, byte[] additionalPayload)
        {
            string extension = (Path.GetExtension(fileName) ?? string.Empty).ToUpper();
            switch (extension)
            {
                case ".XML":
                case ".FLXXML":
                    return SaveSetupXml(fileName, setup);
                case ".FLX":
                    s_Log.LogWarning(string.Format("Save - Cannot save V25 binary file {0}. This feature is not implemented!", fileName));
                    return false;
                case ".FLUXUS":
                    return SaveSetupArmFlx(fileName, setup, additionalPayload);
                default:
                    s_Log.LogWarning(string.Format("Save - Cannot save file {0}. Unknown file ending {1}", fileName, extension));
                    return false;
            }
        }

        /// <summary>
        /// Converts data object to XML file-format and saves to file.
        /// </summary>
        private bool SaveXML(string fileName, DeviceData deviceData)
        {
            try
            {
                string nameSpace = DeviceDataXMLSerializer.GetNameSpace();
                string schemaFileName = DeviceDataXMLSerializer.GetSchemaFileName();

                // Creating the writer on a path opens the file, which Close at the end releases;
                // UnChange runs only after that.
                XmlWriter xmlWriter = XmlWriter.Create(fileName, m_Settings);

                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("FLUXUS", nameSpace);
                xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                xmlWriter.WriteAttributeString("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance", nameSpace + " " + schemaFileName);
                xmlWriter.WriteAttributeString("version", DeviceDataXMLSerializer.SerializationVersion.ToString());
                xmlWriter.WriteStartElement("Device");

                // Any attached binary data is embedded as Base64 text ahead of the setup.
                if (deviceData.HasAttachedFLXData)
                {
                    string base64string = Convert.ToBase64String(deviceData.GetV25Data());
                    xmlWriter.WriteElementString("AttachedFLXData", base64string);
                }

                if (deviceData.CurrentSetup != null)
                {
                    // CurrentSetup must be a FluxusSetup; any other type throws
                    // InvalidCastException, which the catch turns into false.
                    Setup setup = ((FluxusSetup)deviceData.CurrentSetup).Setup;
                    // The loggers are copied onto the setup so that they are serialized with it.
                    setup.SnapLogger = deviceData.SnapLogger;
                    setup.EOILogger = deviceData.EoiLogger;
                    DeviceDataXMLSerializer.SetupSerializer.Serialize(xmlWriter, setup);
                }
                
                // Count enumerates DataSets once here, before the loop enumerates them again to
                // write each set.
                xmlWriter.WriteElementString("MeasuringSetCount", deviceData.DataSets.Count().ToString());
                xmlWriter.WriteStartElement("MeasuringSets");

                foreach (IDataSet oneDataSet in deviceData.DataSets)
                {
                    // An IDataSet that is not a DataSet aborts the whole save, and the method
                    // returns false.
                    DataSet dataSet = oneDataSet as DataSet;
                    if (dataSet == null)
                        throw new System.Data.DataException("SaveXML - Failed unexpected!");

                    dataSet.UpdateMeasuringSet();

                    MeasuringSet measuringSet = dataSet.MeasuringSet;

                    DeviceDataXMLSerializer.DataSetSerializer.Serialize(xmlWriter, measuringSet);
                }

                xmlWriter.WriteEndElement(); //MeasuringSets
                xmlWriter.WriteEndElement(); //Device
                xmlWriter.WriteEndElement(); //FLUXUS
                xmlWriter.WriteEndDocument();
                xmlWriter.Close();
                // Clears the changed state only after the document has been completely written and
                // closed.
                deviceData.UnChange();

                return true;
            }
            catch (Exception ex)
            {
                s_Log.LogError(string.Format("SaveXML - Writing {0} failed with exception: {1}", fileName, ex));
                return false;
            }
        }

        /// <summary>
        /// Converts data object to XML file-format and saves to file.
        /// </summary>
        private bool SaveSetupXml(string fileName, FluxusSetup setup)
        {
            try
            {
                string nameSpace = DeviceDataXMLSerializer.GetNameSpace();
                string schemaFileName = DeviceDataXMLSerializer.GetSchemaFileName();

                XmlWriter xmlWriter = XmlWriter.Create(fileName, m_Settings);

                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("FLUXUS", nameSpace);
                xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                xmlWriter.WriteAttributeString("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance", nameSpace + " " + schemaFileName);
                xmlWriter.WriteAttributeString("version", DeviceDataXMLSerializer.SerializationVersion.ToString());
                xmlWriter.WriteStartElement("Device");

                Setup uiSetup = setup.Setup;
                DeviceDataXMLSerializer.SetupSerializer.Serialize(xmlWriter, uiSetup);

                // A setup file carries no measuring sets, but it keeps a count of 0 and an empty
                // MeasuringSets element so its layout matches a full file.
                xmlWriter.WriteElementString("MeasuringSetCount", "0");
                xmlWriter.WriteStartElement("MeasuringSets");
                xmlWriter.WriteEndElement(); // MeasuringSets

                xmlWriter.WriteEndElement(); // Device
                xmlWriter.WriteEndElement(); // FLUXUS

                xmlWriter.WriteEndDocument();
                xmlWriter.Close();

                return true;
            }
            catch (Exception ex)
            {
                s_Log.LogError(string.Format("SaveSetupXML - Writing {0} failed with exception: {1}", fileName, ex));
                return false;
            }
        }

        /// <summary>
        /// Converts data object to fluxus-file format and saves to file.
        /// </summary>
        private static bool SaveArmFlx(string fileName, ArmFluxusDevice device, DeviceData deviceData)
        {
            try
            {
                // Both setups are updated before the device buffer is read, so the bytes written
                // follow the current setups and data sets.
                if (deviceData.FactorySetup != null)
                    ((FluxusSetup)deviceData.FactorySetup).UpdateArmFluxusSetup();

                if (deviceData.CurrentSetup != null)
                {
                    // A current setup that is not X2 cannot be written in this format and is
                    // rejected with an IOException.
                    if (!deviceData.IsCurrentSetupX2)
                        throw new IOException("Cannot save without binary data in source.");
                    ((FluxusSetup)deviceData.CurrentSetup).UpdateArmFluxusSetup();
                }

                foreach (IDataSet dataSet in deviceData.DataSets)
                {
                    DataSet codevDataSet = dataSet as DataSet;
                    if (codevDataSet == null)
                        throw new IOException("SaveArmFlx - Failed unexpected!");

                    // Each data set is refreshed as a measuring set first and then in its
                    // ArmFluxus form.
                    codevDataSet.UpdateMeasuringSet();
                    codevDataSet.UpdateArmFluxusDataSet();
                }

                // The whole device buffer is written in one call, replacing any existing file.
                File.WriteAllBytes(fileName, device.GetBuffer());
                deviceData.UnChange();
                return true;
            }
            catch (Exception ex)
            {
                s_Log.LogError("SaveArmFlx - Writing " + fileName + " failed with exception: " + ex);
                throw;
            }
        }

        private static bool SaveSetupArmFlx(string fileName, ISetup setup, byte[] additionalPayload)
        {
            try
            {
                byte[] setupData = setup.UpdateAndGetArmFlxData();
                // The payload is appended after the setup bytes, e.g. 200 setup bytes and 16
                // payload bytes give a 216-byte file; a null payload writes the setup bytes alone.
                if (additionalPayload != null)
                    setupData = setupData.Concat(additionalPayload).ToArray();
                File.WriteAllBytes(fileName, setupData);
                return true;
            }
            catch (Exception ex)
            {
                s_Log.LogError("SaveSetupArmFlx - Writing " + fileName + " failed with exception: " + ex);
                return false;
            }
        }
    }
}
