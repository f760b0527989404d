/*
 * Holds what is loaded for one device: factory and current setups, signal snaps, and data sets
 * with a selection over them. Data sets can be cloned, deleted or made the current setup. The
 * data, snaps or attached FLX data can be saved to a file, each reporting success as bool. Changed
 * and Changes expose change tracking, and events report setup, snap and data-set changes.
 */
namespace LordeNo.Contracts.Logic
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using Common;
    using DataSource;

    public interface ILogicDeviceData
    {
        ILogicDataSet FactorySetup { get; }
        ILogicDataSet CurrentSetup { get; }
        IEnumerable<ILogicSignalSnap> SignalSnaps { get; }

        IEnumerable<ILogicDataSet> DataSets { get; }
        ILogicDeviceDataSelection Selection { get; }
        string Name { get; }
        string LongName { get; }

        bool Changed { get; }
        IEnumerable<EDeviceDataChangeAction> Changes { get; }

        bool IsCurrentSetupX2 { get; }
        bool IsArmDeviceData { get; }

        bool HasAttachedFLXData { get; }

        ILogicDataSet CloneDataSet(ILogicDataSet dataSet);
        void DeleteDataSet(ILogicDataSet dataSet);

        void SetCurrentSetup(ILogicDataSet dataSet);

        bool Save(string fileName);
        /// <summary>
        /// This overload also reports completion through finishedCallback besides its bool return.
        /// </summary>
        bool Save(string fileName, Action<bool> finishedCallback);
        bool SaveSnaps(string fileName);
        bool SaveAttachedFLXData(string fileName);
        
        IUnit GetLordeNoUnit(GPP gpp);
        IUnit GetLordeNoUnit(EUnitSelectionMode mode);
        
        XmlDocument GetExcelPreview(ReportDiagrams diagrams, EReportTab tab);
        bool WriteExcelReport(ReportDiagrams diagrams, string fileName);

        event EventHandler<LogicDataSetEventArgs> FactorySetupChanged;
        event EventHandler<LogicDataSetEventArgs> CurrentSetupChanged;
        event EventHandler SignalSnapsChanged;
        event EventHandler<LogicDataSetInsertedEventArgs> DataSetInserted;
        event EventHandler<LogicDataSetEventArgs> DataSetRemoved;
        event EventHandler CurrentSetupRestored;
    }
}
