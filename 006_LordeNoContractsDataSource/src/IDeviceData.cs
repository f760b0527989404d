namespace LordeNo.Contracts.DataSource
{
    using System;
    using System.Collections.Generic;

    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the fluxus main device data.
    /// </summary>
    public interface IDeviceData
    {
        /// <summary>
        /// Occurs when the factory setup is changed.
        /// </summary>
        event EventHandler<SetupEventArgs> FactorySetupChanged;

        /// <summary>
        /// Occurs when the current setup is changed.
        /// </summary>
        event EventHandler<SetupEventArgs> CurrentSetupChanged;

        /// <summary>
        /// Occurs when the signal snap is changed.
        /// </summary>
        event EventHandler SignalSnapsChanged;

        /// <summary>
        /// Occurs when a data set is added to the device data.
        /// </summary>
        event EventHandler<DataSetEventArgs> DataSetAdded;

        /// <summary>
        /// Occurs when a data set is removed from the device data.
        /// </summary>
        event EventHandler<DataSetEventArgs> DataSetRemoved;

        /// <summary>
        /// Occurs when a data set is inserted in the device data list.
        /// </summary>
        event EventHandler<DataSetInsertedEventArgs> DataSetInserted;

        /// <summary>
        /// Gets the factory setup.
        /// </summary>
        ISetup FactorySetup { get; }

        /// <summary>
        /// Gets the current setup.
        /// </summary>
        ISetup CurrentSetup { get; }
        
        /// <summary>
        /// Gets all available signal snaps.
        /// </summary>
        IEnumerable<ISignalSnap> SignalSnaps { get; }

        /// <summary>
        /// Gets all datasets.
        /// </summary>
        IEnumerable<IDataSet> DataSets { get; }

        /// <summary>
        /// Gets a value indicating whether the object has changed or not.
        /// </summary>
        bool Changed { get; }

        /// <summary>
        /// Gets the changes of the object.
        /// </summary>
        IEnumerable<EDeviceDataChangeAction> Changes { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has EOI logger data.
        /// </summary>
        bool HasEOILoggerData { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has x2 setup.
        /// </summary>
        bool IsCurrentSetupX2 { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has attached FLX data.
        /// </summary>
        bool HasAttachedFLXData { get; }

        /// <summary>
        /// Gets a value indicating whether this instance from arm device data.
        /// </summary>
        bool IsArmDeviceData { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is device data
        /// for restore.
        /// </summary>
        bool IsDeviceDataForRestore { get; set; }

        /// <summary>
        /// Adds the data set.
        /// </summary>
        /// <param name="fromMonitoring">if set to <c>true</c> [from monitoring].</param>
        /// <returns>The added data set.</returns>
        IDataSet AddDataSet(bool fromMonitoring = false);

        /// <summary>
        /// Clones the data set.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        /// <returns>The cloned data set.</returns>
        IDataSet CloneDataSet(IDataSet dataSet);

        /// <summary>
        /// Removes the data set.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        void RemoveDataSet(IDataSet dataSet);

        /// <summary>
        /// Loads the device data from a file asynchronously.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="finishedCallback">The finished callback.</param>
        /// <returns>The task id.</returns>
        int LoadAsync(string fileName, Action<ELoadDeviceDataResult> finishedCallback);

        /// <summary>
        /// Saves the kvr data to the specified file.
        /// </summary>
        /// <param name="fileName">Name of the kvr file.</param>
        /// <returns>True if the device data was successfully saved, otherwise false.</returns>
        bool Save(string fileName);

        /// <summary>
        /// Saves the specified setup to the specified file.
        /// </summary>
        /// <param name="setup">The setup to save.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>True if the setup was successfully saved, otherwise false.</returns>
        bool SaveSetup(ISetup setup, string fileName);

        /// <summary>
        /// Saves the kvr data to the specified file asynchronously.
        /// </summary>
        /// <param name="fileName">Name of the kvr file.</param>
        /// <param name="finishedCallback">The callback to call with the result when saving is finished.</param>
        /// <returns>True if the device data was successfully saved, otherwise false.</returns>
        bool SaveAsync(string fileName, Action<bool> finishedCallback);

        /// <summary>
        /// Saves the attached FLX data.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>True if the attached FLX data was successfully saved, otherwise false.</returns>
        bool SaveAttachedFLXData(string fileName);

        /// <summary>
        /// Saves the snaps.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <returns>True if the snaps where successfully saved, otherwise false.</returns>
        bool SaveSnaps(string fileName);

        /// <summary>
        /// Sets the factory setup.
        /// </summary>
        /// <param name="armFlxData">The device data that contains the setup.</param>
        /// <returns>True if the setup was set successfully, otherwise false.</returns>
        bool SetFactorySetup(byte[] armFlxData);

        /// <summary>
        /// Sets the current setup.
        /// </summary>
        /// <param name="armFlxData">The device data that contains the setup.</param>
        /// <returns>True if the setup was set successfully, otherwise false.</returns>
        bool SetCurrentSetup(byte[] armFlxData);

        /// <summary>
        /// Sets the current setup.
        /// </summary>
        /// <param name="v25FluxDataFile">The name of a v25-FluxData-file that contains the data of the setup.</param>
        /// <returns>True if the setup was set successfully, otherwise false.</returns>
        bool SetCurrentSetup(string v25FluxDataFile);

        /// <summary>
        /// Sets the current setup.
        /// </summary>
        /// <param name="dataSet">The data set to restore form.</param>
        void SetCurrentSetup(IDataSet dataSet);

        /// <summary>
        /// Sets the signal snaps.
        /// </summary>
        /// <param name="armFlxData">The device data that contains the setup.</param>
        /// <returns>True if the setup was set successfully, otherwise false.</returns>
        bool SetSignalSnaps(byte[] armFlxData);

        /// <summary>
        /// Sets the signal snaps.
        /// </summary>
        /// <param name="v25FluxDataFile">The name of a v25-FluxData-file that contains the data of the setup.</param>
        /// <returns>True if the setup was set successfully, otherwise false.</returns>
        bool SetSignalSnaps(string v25FluxDataFile);
        
        /// <summary>
        /// Sets all setups.
        /// </summary>
        /// <param name="armFlxData">The device data that contains the setup.</param>
        /// <returns>True if the setup was all setups successfully, otherwise false.</returns>
        bool Set(byte[] armFlxData);

        /// <summary>
        /// Sets all setups.
        /// </summary>
        /// <param name="v25FluxDataFile">The name of a v25-FluxData-file that contains the data of the setup.</param>
        /// <returns>True if the setup was all setups successfully, otherwise false.</returns>
        bool Set(string v25FluxDataFile);

        /// <summary>
        /// Restores the setup.
        /// </summary>
        /// <param name="setup">The setup.</param>
        /// <returns>True if the setup was successfully retored, otherwise false.</returns>
        bool RestoreSetup(ISetup setup);
    }
}
