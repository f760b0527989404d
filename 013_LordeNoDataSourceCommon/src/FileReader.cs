/*
 * Loads measurement files into a DeviceData model, picking the route by file extension. XML files
 * are first probed for version, namespace and set count, then migrated, schema-validated and read
 * setup first and then one MeasuringSet at a time. Old binary files are converted into a temporary
 * file in the newer binary format and loaded the same way as that format. LoadAsync at once
 * returns a progress hint (a set count, Int32.MaxValue, or -1 when loading cannot start), and once
 * a worker thread has been started the outcome arrives later through the callback, called from
 * that thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using ArmFluxus = LordeNo.DataSource.ArmFluxus;

namespace LordeNo.DataSource.Common
{
    internal class FileReader
    {
        #region "Members"
        static readonly Source s_Log = new Source("DataSource.Common.FileReader");

        /// <summary>
        /// Only the instance method LoadXMLFileAsyncLoader uses the migrator; the binary loaders
        /// are static and need no instance state.
        /// </summary>
        XMLFileMigrator m_XMLFileMigrator;
        #endregion

        #region "Constructor"
        public FileReader()
        {
            m_XMLFileMigrator = new XMLFileMigrator();
        }

        #endregion

        #region "Methods"
        public int LoadAsync(string fileName, DeviceData deviceData, Action<ELoadDeviceDataResult> finishedCallback)
        {
            // The extension is upper-cased before the switch, so "data.FlxXml" matches ".FLXXML"
            // as well.
            var fileEnding = Path.GetExtension(fileName).ToUpper();
            switch (fileEnding)
            {
                case ".XML":
                case ".FLXXML":
                    return LoadXMLFileAsync(fileName, deviceData, finishedCallback);
                case ".FLX":
                    return LoadV25FileAsync(fileName, deviceData, finishedCallback);
                case ".FLUXUS":
                    return LoadArmFlxFileAsync(fileName, deviceData, finishedCallback);
            }

            // An unknown ending returns -1 without calling the callback, so callers must treat -1
            // as a failure already reported.
            s_Log.LogWarning(string.Format("LoadAsync - Cannot load file {0}. Unknown file ending {1}", fileName, fileEnding));
            return -1;
        }

        /// <summary>
        /// Returns the set count from the probe as the progress total, or 0 when the file holds no
        /// MeasuringSetCount and the sets are only counted while reading. When the probe fails or
        /// the major version differs, -1 comes back and the callback is never called.
        /// </summary>
        int LoadXMLFileAsync(string fileName, DeviceData deviceData, Action<ELoadDeviceDataResult> finishedCallback)
        {
            // get number of datasets
            Version fileVersion;
            var ourVersion = DeviceDataXMLSerializer.SerializationVersion;

            int numberOfDatasets;
            var success = GetXMLFileInfos(fileName, out fileVersion, out numberOfDatasets);
            if (!success)
                return numberOfDatasets;

            // Check if version of the given file is useable
            if (fileVersion.Major < ourVersion.Major)
            {
                s_Log.LogWarning(string.Format("LoadXMLFileAsync - Unexpected old XML file version {0} we do not understand. Our version: {1}", fileVersion.ToString(), ourVersion.ToString()));
                return -1;
            }
            if (fileVersion.Major > ourVersion.Major)
            {
                s_Log.LogWarning(string.Format("LoadXMLFileAsync - XML file version {0} is newer than our version {1}. Upgrade to new LordeNo!", fileVersion.ToString(), ourVersion.ToString()));
                return -1;
            }

            // Read file in parallel, since this can take 10s of seconds on large files
            var loader = new Thread(() => LoadXMLFileAsyncLoader(fileVersion, fileName, deviceData, finishedCallback));
            loader.Start();
            return numberOfDatasets;
        }

        static int LoadV25FileAsync(string fileName, DeviceData deviceData, Action<ELoadDeviceDataResult> finishedCallback)
        {
            string tempFluxusFile;
            // Only UnknownFailure stops here; Success and SuccessButSnapsCorrupt both go on to
            // load the temporary file. In the stop case the callback runs at once on the caller's
            // thread, before -1 is returned.
            var result = GetTempFluxusFileFromV25File(fileName, out tempFluxusFile);
            if (result == ELoadDeviceDataResult.UnknownFailure)
            {
                finishedCallback(result);
                return -1;
            }

            // Put the delete wrapper around the given finish callback
            Action<ELoadDeviceDataResult> callback =
                (loadResult) =>
                                    {
                                        // This wrapper runs on the loader thread after the
                                        // temporary file has been read, so the file is deleted
                                        // before the caller's callback sees the result.
                                        File.Delete(tempFluxusFile);
                                        // If loading succeeded but conversion reported e.g.
                                        // SuccessButSnapsCorrupt, that conversion result is passed
                                        // on instead of plain Success.
                                        if (loadResult == ELoadDeviceDataResult.Success && result != ELoadDeviceDataResult.Success)
                                        {
                                            finishedCallback(result);
                                        }
                                        else if (result == ELoadDeviceDataResult.Success && loadResult != ELoadDeviceDataResult.Success)
                                        {
                                            // A failed load always wins over the conversion
                                            // result: both this branch and the last pass
                                            // loadResult on unchanged.
                                            finishedCallback(loadResult);
                                        }
                                        else
                                        {
                                            finishedCallback(loadResult);
                                        }
                                    };

            s_Log.LogInformation("LoadV25FileAsync - Successfully converted " + fileName + " to " + tempFluxusFile);
            return LoadArmFlxFileAsync(tempFluxusFile, deviceData, callback);
        }

        static int LoadArmFlxFileAsync(string fileName, DeviceData deviceData, Action<ELoadDeviceDataResult> finishedCallback)
        {
            // A new Thread is a foreground thread by default, so the process stays alive until the
            // load has finished.
            var loader = new Thread(() => LoadArmFlxFileAsyncLoader(fileName, deviceData, finishedCallback));
            loader.Start();
            return Int32.MaxValue; // number of sets is available at the very end; to show correct progress we must assume more sets than expected
        }

        static void LoadArmFlxFileAsyncLoader(string fileName, DeviceData deviceData, Action<ELoadDeviceDataResult> finishedCallback)
        {
            try
            {
                // read file
                try
                {
                    var data = File.ReadAllBytes(fileName);
                    // Set reports success as a bool; false is mapped to UnknownFailure below.
                    var result = deviceData.Set(data);
                    // Reset before the callback, as the XML loader does, so the callback sees the
                    // loaded model as unchanged.
                    deviceData.UnChange();
                    finishedCallback(result ? ELoadDeviceDataResult.Success : ELoadDeviceDataResult.UnknownFailure);
                }
                catch (Exception ex)
                {
                    s_Log.LogError("LoadArmFlxFileAsyncLoader - Reading " + fileName + " failed with exception: " + ex);
                    finishedCallback(ELoadDeviceDataResult.UnknownFailure);
                }
            }
            finally
            {
                // The finally clears the change state also when reading throws, so a partly filled
                // model is reported as unchanged too.
                deviceData.UnChange();
            }
        }

        /// <summary>
        /// Uses a plain reader with no schema validation just to read the header: version,
        /// namespace suffix and, where present, the set count. Every failure, including parse
        /// exceptions, returns false with numberOfSets still -1.
        /// </summary>
        static bool GetXMLFileInfos(string fileName, out Version version, out int numberOfSets)
        {
            version = new Version();
            numberOfSets = -1;
            try
            {
                // parse file, only read first elements
                var settings = new XmlReaderSettings {IgnoreWhitespace = true};
                var reader = XmlReader.Create(fileName, settings);
                bool success = reader.ReadToFollowing("FLUXUS");
                if (!success)
                {
                    s_Log.LogError("GetXMLFileInfos - Reading " + fileName +
                                   " failed. Root element FLUXUS not available");
                    reader.Close();
                    return false;
                }
                string stringVersion = reader.GetAttribute("version");
                // The version attribute must parse as a Version; when it is missing, new
                // Version(null) throws and the catch returns false.
                version = new Version(stringVersion);

                // Check xml namespace
                var ns = reader.GetAttribute("xmlns");
                // Only the last character of xmlns is compared with the major version: a namespace
                // ending in "V1" passes with version "1.6" and fails with "2.0".
                var majorVersionInNamespace = ns.Substring(ns.Length - 1, 1);
                if (version.Major != Convert.ToInt32(majorVersionInNamespace))
                {
                    s_Log.LogError("GetXMLFileInfos - Reading " + fileName +
                                   " failed. XML namespace does not match version, XML is invalid. xmlns: " + ns +
                                   " XML version:" + stringVersion);
                    reader.Close();
                    return false;
                }

                // ReadToFollowing searches the rest of the document, not only the direct children
                // of FLUXUS, so the first MeasuringSetCount anywhere after the root is taken.
                success = reader.ReadToFollowing("MeasuringSetCount");
                if (!success)
                {
                    // since 1.20 this is not present anymore. We must count MeasuringSets
                    numberOfSets = 0;
                    reader.Close();
                    return true;
                }
                // Non-integer content makes ReadElementContentAsInt throw; the catch then returns
                // false, and numberOfSets stays -1 because the assignment never happens.
                numberOfSets = reader.ReadElementContentAsInt();
                reader.Close();
                return true;
            }
            catch (Exception ex)
            {
                s_Log.LogError("GetXMLFileInfos - Reading " + fileName + " failed with exception: " + ex);
                return false;
            }
        }

        // converts the given *.flx file to a temporary file and delivers the file name.
        static ELoadDeviceDataResult GetTempFluxusFileFromV25File(string V25File, out string fullTempFileName)
        {
            try
            {
                // GetTempFile only builds a fresh name; the converter writes the file and the
                // wrapped callback in LoadV25FileAsync deletes it.
                fullTempFileName = GetTempFile("fluxus");
                var result = ArmFluxImporter.ConvertOldBinaryFileToNewBinaryFile(V25File, fullTempFileName);
                // Conversion results map one to one: Success to Success, SuccessButSnapsBroken to
                // SuccessButSnapsCorrupt, anything else to UnknownFailure.
                switch (result)
                {
                    case ArmFluxImporter.ConvertOldBinaryResult.Success:
                        return ELoadDeviceDataResult.Success;
                    case ArmFluxImporter.ConvertOldBinaryResult.SuccessButSnapsBroken:
                        return ELoadDeviceDataResult.SuccessButSnapsCorrupt;
                    default:
                        return ELoadDeviceDataResult.UnknownFailure;
                }
            }
            catch (Exception ex)
            {
                // An out parameter must be assigned on every path; callers check for
                // UnknownFailure before they use the name.
                fullTempFileName = string.Empty;
                s_Log.LogError("GetTempFluxusFileFromV25File - Failed with exception: " + ex);
                return ELoadDeviceDataResult.UnknownFailure;
            }
        }

        /// <summary>
        /// Runs on the loader thread. Worked results: 3 sets with 1 failing gives
        /// SuccessButSomeSeriesCorrupt, 3 good sets give Success, 3 failing sets give
        /// UnknownFailure, and a file with no sets gives Success since nothing failed.
        /// </summary>
        void LoadXMLFileAsyncLoader(Version fileVersion, string fileName, DeviceData deviceData, Action<ELoadDeviceDataResult> finishedCallback)
        {
            // return value consists of two parts: 1) number of ok sets (successfully read) 2) number of failed sets (failed to read)
            // depending on these numbers the finishedCallback is called with success, partial success or failed.
            int nbrSetsFailed = 0;
            // Despite its name this is a flag, set to true once any one set has loaded.
            bool nbrSetsOk = false;

            var migratedFileName = string.Empty;
            try
            {
                // A null or empty result means the original file is read as it is; otherwise the
                // migrated copy is read and then deleted in the finally below.
                migratedFileName = m_XMLFileMigrator.Migrate(fileVersion, fileName);
                if (!string.IsNullOrEmpty(migratedFileName))
                {
                    fileName = migratedFileName;
                }

                // prepare reading sets
                using (var reader = CreateReader(fileName))
                {
                    byte[] attachedFLXData;
                    // The setup and any attached binary data come before the first MeasuringSet,
                    // so they have to be read before the set loop moves the reader on.
                    var setup = ReadCurrentSetup(reader, out attachedFLXData);
                    if (attachedFLXData != null)
                    {
                        deviceData.SetV25Data(attachedFLXData);
                    }
                    if (setup != null)
                    {
                        // The null second argument is typed as ArmFluxusSetup, which fixes the
                        // overload the compiler picks.
                        deviceData.SetCurrentSetup(setup, (ArmFluxus.ArmFluxusSetup)null);
                        deviceData.SetSignalSnaps(setup.SnapLogger);
                    }

                    // now read subtree of measuring set
                    bool success = reader.ReadToFollowing("MeasuringSet");
                    int setCount = 0;
                    while (success)
                    {
                        XmlReader setReader = null;
                        try
                        {
                            // ReadSubtree bounds the reader to the current MeasuringSet, so a bad
                            // set cannot consume the ones after it. Closing it in the finally
                            // moves the outer reader to that element's end, and the next
                            // ReadToFollowing starts after it.
                            setReader = reader.ReadSubtree();
                            var deserObj =
                                DeviceDataXMLSerializer.DataSetSerializer.Deserialize(setReader);
                            var measuringSet = (MeasuringSet) deserObj;
                            var newDataSet = deviceData.AddNewDataSet(measuringSet, null);

                            s_Log.LogInformation("LoadXMLFileAsynchronous - Set " + (setCount + 1) + " successfully read. Data series: " + newDataSet.Series.Count() + " Data points: " + newDataSet.Points.Count());
                            nbrSetsOk = true;
                            setCount++;
                        }
                        catch (Exception e)
                        {
                            s_Log.LogError("LoadXMLFileAsynchronous - Reading set " +  (setCount + 1) +" failed with exception: " + e.ToString());
                            // continue with next set
                            s_Log.LogError("LoadXMLFileAsynchronous - Set " + (setCount + 1) + " was not loaded and will be ignored!");
                            // A failing set is counted and skipped; the loop carries on with the
                            // next MeasuringSet, and sets added earlier stay in the model.
                            nbrSetsFailed++;
                        }
                        finally
                        {
                            if (setReader != null)
                            {
                                setReader.Close();
                            }
                        }
                        success = reader.ReadToFollowing("MeasuringSet");
                    }
                    // make device data not changed *AFTER* reading several sets
                }
                // This runs before the callback, so the model handed back reads as unchanged; an
                // exception that escapes the reading, such as a failed setup read, skips it.
                deviceData.UnChange();
                // fire correct callback
                if (nbrSetsFailed == 0)
                    finishedCallback(ELoadDeviceDataResult.Success);
                else
                {
                    // Reached only when at least one set failed; the flag decides between partial
                    // success and total failure.
                    if (nbrSetsOk)
                        finishedCallback(ELoadDeviceDataResult.SuccessButSomeSeriesCorrupt);
                    else
                        finishedCallback(ELoadDeviceDataResult.UnknownFailure);
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-set handling end here, for example a failed migration, a
                // missing schema file or a bad header; sets already added decide between partial
                // success and failure.
                s_Log.LogError("LoadXMLFileAsynchronous - Reading " + fileName + " failed with exception: " + ex.ToString());
                finishedCallback(nbrSetsOk ? ELoadDeviceDataResult.SuccessButSomeSeriesCorrupt : ELoadDeviceDataResult.UnknownFailure);
            }
            finally
            {
                // Only the migrated copy is deleted, whether reading succeeded or not; the
                // caller's original file is left in place.
                if (!string.IsNullOrEmpty(migratedFileName))
                {
                    File.Delete(migratedFileName);
                }
            }
        }

        /// <summary>
        /// Each XML read builds a schema set from the schema file next to the assembly, for the
        /// namespace of the current major version. With a handler attached, validation problems are
        /// only logged as warnings and do not throw, so an invalid file is still read.
        /// </summary>
        XmlReader CreateReader(string fileName)
        {
            var ns = DeviceDataXMLSerializer.GetNameSpace();
            var schemaFileName = DeviceDataXMLSerializer.GetSchemaFileName();

            var schemas = new XmlSchemaSet();
            schemas.Add(ns, schemaFileName);
            var settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas = schemas;
            settings.ValidationEventHandler += new ValidationEventHandler(SchemaValidationCallBack);
            var reader = XmlReader.Create(fileName, settings);
            return reader;
        }

        private void SchemaValidationCallBack(object sender, ValidationEventArgs e)
        {
            s_Log.LogWarning(string.Format("Schema Validation Error: {0}", e.Message));
        }

        /// <summary>
        /// Expects FLUXUS, then Device as its first child, then an optional Definitions element
        /// that is skipped, an optional AttachedFLXData and then Setup. Breaking the order up to
        /// Device throws IOException, which ends the whole load; when Setup is not the next
        /// element, null comes back and the reader stays where it is for the set loop.
        /// </summary>
        static Setup ReadCurrentSetup(XmlReader reader, out byte[] attachedFLXData)
        {
            attachedFLXData = null;
            bool success = reader.ReadToFollowing("FLUXUS");
            if (!success)
            {
                throw new IOException("ReadSignalSnaps - Root element FLUXUS not available.");
            }
            // IgnoreWhitespace in the reader settings keeps Read from stopping on whitespace
            // between the elements.
            success = reader.Read();
            if (!success)
            {
                throw new IOException("ReadSignalSnaps - Reading beyond root element failed.");
            }
            if (reader.Name != "Device")
            {
                throw new IOException("ReadSignalSnaps - Device Tag not found.");
            }
            // seek to first child
            success = reader.Read();
            if (!success)
            {
                throw new IOException("ReadSignalSnaps - Reading beyond FLUXUS failed.");
            }

            // As there are always Definitions in the file (even when empty, the child may be "Definitions"). 
            // We don't check them, we even skip them, :-)
            if (reader.Name == "Definitions")
            {
                // Skip moves past the whole Definitions element, with all its children, to its
                // next sibling.
                reader.Skip();
            }

            // next may be attachedFLXData
            if (reader.Name == "AttachedFLXData")
            {
                // this contains the FLX data, that came with a v2.5 FLX file. We read it and pass it to DeviceData for storage.
                var base64Content = reader.ReadElementContentAsString();
                // Invalid Base64 makes FromBase64String throw a FormatException, which fails the
                // whole load. The read before it leaves the reader on the following node, so the
                // Setup check sees the next sibling.
                attachedFLXData = Convert.FromBase64String(base64Content);
            }

            if (reader.Name != "Setup")
            {
                return null;
            }

            // Deserialize consumes the Setup element, so the outer reader is already past it when
            // the search for the first MeasuringSet begins.
            var setup = (Setup)DeviceDataXMLSerializer.SetupSerializer.Deserialize(reader);
            return setup;
        }

        /// <summary>
        /// Returns a path of the form "&lt;guid&gt;.&lt;extension&gt;" in the temp folder without
        /// creating the file; a new GUID per call keeps parallel loads apart.
        /// </summary>
        static string GetTempFile(string extension)
        {
            var tempDir = Path.GetTempPath();
            //Generate a random file name
            var guid = Guid.NewGuid().ToString();
            //Alter the output file ending 
            var outputFileName = Path.ChangeExtension(guid, extension);
            var fullOutputFileName = Path.Combine(tempDir, outputFileName);
            return fullOutputFileName;
        }
        #endregion
    }
}
