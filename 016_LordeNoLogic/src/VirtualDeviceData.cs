/*
 * Merges data sets from several real device connections into one virtual device. AddDataSet and
 * SetCurrentSetup wrap each real DataSet in a VirtualDataSet and insert it into one list kept
 * grouped by connection. A setup set goes to the front of its connection's group, and other sets
 * go to the end of it. Only enabled wrappers are exposed through DataSets, and enabling or
 * disabling one raises DataSetInserted or DataSetRemoved, updates the selection and hooks or
 * unhooks its snap notifications. Signal snaps are rebuilt in full from the enabled sets whenever
 * any of them changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class VirtualDeviceData : IVirtualDeviceData, ILogicDeviceData
    {
        /// <summary>
        /// Holds enabled and disabled wrappers in connection-grouped order; DataSets filters it, so
        /// positions here and in DataSets can differ.
        /// </summary>
        private readonly List<VirtualDataSet> m_VirtualDataSets;
        /// <summary>
        /// Flattened snaps of all enabled sets; CompileSnapList clears and refills this same list,
        /// so the enumerable handed out by SignalSnaps reflects every rebuild.
        /// </summary>
        private readonly List<ILogicSignalSnap> m_SignalSnaps;
        private readonly UnitSelector m_UnitSelector;
        private readonly DeviceDataSelection m_Selection;
        private readonly VirtualConnection m_VirtualConnection;
        private readonly IExcelGenerator m_ExcelGenerator;

        #region Constructor

        public VirtualDeviceData(VirtualConnection virtualConnection, ILordeNoFactory factory, IConfigurationManager configManager)
        {
            m_VirtualConnection = virtualConnection;
            m_ExcelGenerator = factory.CreateExcelGenerator(configManager);
            m_ExcelGenerator.Initialize(this);
            m_VirtualDataSets = new List<VirtualDataSet>();
            m_SignalSnaps = new List<ILogicSignalSnap>();
            m_UnitSelector = new UnitSelector(configManager);
            // The selection is given this instance and is told of each enable, disable and snap
            // rebuild below.
            m_Selection = new DeviceDataSelection(this);
        }

        #endregion

        #region Public Interface

        public void AddDataSets(ILogicDeviceData deviceData)
        {
            // The current setup is handled first; the `as DataSet` casts turn other ILogicDataSet
            // implementations into null, which both methods ignore.
            SetCurrentSetup(deviceData, deviceData.CurrentSetup as DataSet);

            foreach (var dataSet in deviceData.DataSets)
            {
                AddDataSet(dataSet as DataSet);
            }
        }

        public void AddDataSet(DataSet dataSet)
        {
            if (dataSet == null)
                return;

            // The owning connection is found by DataSets membership; a set that belongs to no
            // connection is dropped without any event.
            var connection = m_VirtualConnection.Connections.FirstOrDefault(c => c.DeviceData != null && c.DeviceData.DataSets.Contains(dataSet));
            if (connection == null)
                return;

            var vds = new VirtualDataSet(connection, dataSet, false);
            vds.IsEnabledChanged += VirtualDataSet_IsEnabledChanged;

            // Finds the slot just past the last wrapper of this connection's group, or the list
            // end if the group is absent. For [A1, A2, B1] and a new A set: A1 and A2 set found
            // and count to 2, B1 breaks, so index is 2.
            var index = 0;
            var found = false;

            foreach (var dataSet1 in m_VirtualDataSets)
            {
                if (!ReferenceEquals(dataSet1.Connection, connection))
                {
                    if (found)
                        break;
                }
                else
                {
                    found = true;
                }
                index++;
            }

            m_VirtualDataSets.Insert(index, vds);

            // VirtualDataSetInserted fires for disabled sets too; the logic-level DataSetInserted
            // only fires through EnableDataSetInternal.
            if (VirtualDataSetInserted != null)
                VirtualDataSetInserted(this, new VirtualDataSetInsertedEventArgs(dataSet, index, vds));

            if (vds.IsEnabled == false)
                return;

            EnableDataSetInternal(vds);
            AddAllSnaps(vds);
        }

        public void RemoveDataSets(ILogicDeviceData deviceData)
        {
            // ToList copies the matches first, because RemoveDataSet changes m_VirtualDataSets
            // while the loop runs.
            var sets = m_VirtualDataSets.Where(set => ReferenceEquals(set.RealDeviceData, deviceData)).ToList();
            foreach (var vset in sets)
            {
                RemoveDataSet(vset);
            }
        }

        public void RemoveDataSet(ILogicDataSet dataSet)
        {
            var virtualDataSet = m_VirtualDataSets.FirstOrDefault(set => ReferenceEquals(set.RealDataSet, dataSet));
            if (virtualDataSet == null)
                return;

            RemoveDataSet(virtualDataSet);
        }

        public void SetCurrentSetup(ILogicDeviceData deviceData, DataSet dataSet)
        {
            // eventuell vorhandenes aktuelles Datenset (wird zunächst entfernt, danach neues Setup angefügt)
            var currentVds = m_VirtualDataSets.FirstOrDefault(v => v.IsSetup && ReferenceEquals(v.RealDeviceData, deviceData));
            // Keeps at most one setup wrapper per device data: the old one is removed, with its
            // events, before any new one is added.
            if (currentVds != null)
                RemoveDataSet(currentVds);

            // neues Datenset übernehmen
            if (dataSet == null)
                return;

            // suche die Verbindung raus
            var connection = m_VirtualConnection.Connections.FirstOrDefault(c => c.DeviceData != null && ReferenceEquals(c.DeviceData.CurrentSetup, dataSet));
            if (connection == null)
                return;

            var vds = new VirtualDataSet(connection, dataSet, true);
            vds.IsEnabledChanged += VirtualDataSet_IsEnabledChanged;

            // Takes the index of the first wrapper of this connection, so the setup leads its
            // group. For [A1, B1] and a B setup the loop stops at B1 with index 1, and for an
            // unknown connection index is the list count.
            var index = 0;
            foreach (var dataSet1 in m_VirtualDataSets)
            {
                if (ReferenceEquals(dataSet1.Connection, connection))
                    break;

                index++;
            }

            m_VirtualDataSets.Insert(index, vds);

            if (VirtualDataSetInserted != null)
                VirtualDataSetInserted(this, new VirtualDataSetInsertedEventArgs(dataSet, index, vds));

            if (vds.IsEnabled == false)
                return;

            EnableDataSetInternal(vds);
            AddAllSnaps(vds);
        }

        #endregion

        #region Properties

        public IEnumerable<IVirtualDataSet> VirtualDataSets
        {
            get { return m_VirtualDataSets; }
        }

        #endregion

        #region Events

        public event EventHandler<VirtualDataSetInsertedEventArgs> VirtualDataSetInserted;
        public event EventHandler<VirtualDataSetEventArgs> VirtualDataSetRemoved;

        #endregion

        #region Private

        /// <summary>
        /// Steps run in order: DataSetRemoved is raised while the set is still listed, and the snap
        /// rebuild runs only after the removal so its snaps are no longer collected.
        /// </summary>
        private void RemoveDataSet(VirtualDataSet virtualDataSet)
        {
            if (virtualDataSet.IsEnabled)
                DisableDataSetInternal(virtualDataSet);

            virtualDataSet.IsEnabledChanged -= VirtualDataSet_IsEnabledChanged;
            m_VirtualDataSets.Remove(virtualDataSet);

            if (VirtualDataSetRemoved != null)
                VirtualDataSetRemoved(this, new VirtualDataSetEventArgs(virtualDataSet));

            RemoveAllSnaps(virtualDataSet);
        }

        private void VirtualDataSet_IsEnabledChanged(object sender, LogicDataSetEnabledEventArgs args)
        {
            // First throws if the sender is no longer in the list. Handlers are detached from
            // IsEnabledChanged on removal, so a removed set that raises this event does not
            // reach this line.
            var virtualDataSet = m_VirtualDataSets.First(set => ReferenceEquals(set, args.DataSet));
            // Disabling raises DataSetRemoved and unhooks snap notifications but leaves the
            // wrapper in the list, so it can be enabled again later.
            if (args.IsEnabled == false)
            {
                DisableDataSetInternal(virtualDataSet);
                RemoveAllSnaps(virtualDataSet);
                return;
            }

            EnableDataSetInternal(virtualDataSet);
            AddAllSnaps(virtualDataSet);
        }

        /// <summary>
        /// Does not change IsEnabled; callers call it either after the flag has already changed or
        /// right before removing the set.
        /// </summary>
        private void DisableDataSetInternal(VirtualDataSet virtualDataSet)
        {
            if (DataSetRemoved != null)
                DataSetRemoved(this, new LogicDataSetEventArgs(virtualDataSet));

            m_Selection.DataSetRemoved(virtualDataSet);

            virtualDataSet.SignalSnapsChanged -= VirtualDataSet_SignalSnapsChanged;
        }

        private void EnableDataSetInternal(VirtualDataSet virtualDataSet)
        {
            // The index is counted within DataSets, that is among enabled sets only. For [A1
            // enabled, A2 disabled, A3 enabled] enabling A3 gives index 1. The set must already be
            // listed and enabled, or the loop runs to the end.
            var index = 0;
            foreach (var dataSet in DataSets)
            {
                if (ReferenceEquals(dataSet, virtualDataSet))
                    break;

                index++;
            }

            if (DataSetInserted != null)
                DataSetInserted(this, new LogicDataSetInsertedEventArgs(virtualDataSet, index));

            m_Selection.DataSetAdded(virtualDataSet);

            virtualDataSet.SignalSnapsChanged += VirtualDataSet_SignalSnapsChanged;
        }

        private void RemoveAllSnaps(VirtualDataSet virtualDataSet)
        {
            // Only a set that has snaps can change the flattened list, so an empty one skips the
            // rebuild; the rebuild itself always covers every enabled set.
            if (virtualDataSet.SignalSnaps.Any() == false)
                return;

            CompileSnapList();
        }

        private void AddAllSnaps(VirtualDataSet virtualDataSet)
        {
            if (virtualDataSet.SignalSnaps.Any() == false)
                return;

            CompileSnapList();
        }

        private void VirtualDataSet_SignalSnapsChanged(object sender, EventArgs args)
        {
            CompileSnapList();
        }

        private void CompileSnapList()
        {
            // Snaps are gathered in DataSets order, so they follow the connection grouping. The
            // selection is updated before SignalSnapsChanged is raised.
            m_SignalSnaps.Clear();
            foreach (var dataSet in DataSets)
            {
                foreach (var signalSnap in dataSet.SignalSnaps)
                {
                    m_SignalSnaps.Add(signalSnap);
                }
            }
            m_Selection.UpdateSignalSnaps();
            if (SignalSnapsChanged == null)
                return;

            SignalSnapsChanged(this, EventArgs.Empty);
        }

        #endregion

        #region ILogicDeviceData

        /// <summary>
        /// The aggregate has no setup of its own: both setup properties return null.
        /// </summary>
        public ILogicDataSet FactorySetup
        {
            get { return null; }
        }

        public ILogicDataSet CurrentSetup
        {
            get { return null; }
        }

        public event EventHandler<LogicDataSetEventArgs> FactorySetupChanged
        {
            // Accessors are empty, so subscriptions are discarded and these events are never
            // raised.
            add { }
            remove { }
        }

        public event EventHandler<LogicDataSetEventArgs> CurrentSetupChanged
        {
            add { }
            remove { }
        }

        public event EventHandler CurrentSetupRestored
        {
            add { }
            remove { }
        }

        public IEnumerable<ILogicSignalSnap> SignalSnaps => m_SignalSnaps;

        public event EventHandler SignalSnapsChanged;

        /// <summary>
        /// A deferred query: each enumeration re-reads the list and the current IsEnabled flags, so
        /// results follow later changes.
        /// </summary>
        public IEnumerable<ILogicDataSet> DataSets
        {
            get { return m_VirtualDataSets.Where(set => set.IsEnabled); }
        }
        // ReSharper disable once MemberCanBePrivate.Global
        public ILogicDataSet ActiveDataSet { get; private set; }

        public ILogicDeviceDataSelection Selection
        {
            get { return m_Selection; }
        }

        public event EventHandler<LogicDataSetInsertedEventArgs> DataSetInserted;
        public event EventHandler<LogicDataSetEventArgs> DataSetRemoved;

        /// <summary>
        /// Cloning, deleting and choosing a setup do nothing here; CloneDataSet always returns
        /// null.
        /// </summary>
        public ILogicDataSet CloneDataSet(ILogicDataSet dataSet)
        {
            return null;
        }

        public void DeleteDataSet(ILogicDataSet dataSet)
        {
        }

        public void SetCurrentSetup(ILogicDataSet dataSet)
        {
        }

        /// <summary>
        /// Uses the active set's unit selector when one is set, otherwise passes null, and passes
        /// string.Empty as the third argument.
        /// </summary>
        public IUnit GetLordeNoUnit(GPP gpp)
        {
            // ReSharper disable once SimplifyConditionalTernaryExpression
            var selector = ActiveDataSet != null ? ActiveDataSet.LogicSetup.UnitSelector : null;
            return m_UnitSelector.GetLordeNoUnit(selector, gpp, string.Empty);
        }

        public IUnit GetLordeNoUnit(EUnitSelectionMode mode)
        {
            // ReSharper disable once SimplifyConditionalTernaryExpression
            var selector = ActiveDataSet != null ? ActiveDataSet.LogicSetup.UnitSelector : null;
            return m_UnitSelector.GetLordeNoUnit(selector, mode);
        }

        /// <summary>
        /// Report calls go to the generator, which was initialized with this instance in the
        /// constructor.
        /// </summary>
        public XmlDocument GetExcelPreview(ReportDiagrams diagrams, EReportTab tab)
        {
            return m_ExcelGenerator.GetExcelPreview(diagrams, tab);
        }

        public bool WriteExcelReport(ReportDiagrams diagrams, string fileName)
        {
            return m_ExcelGenerator.WriteExcelReport(diagrams, fileName);
        }

        /// <summary>
        /// Every save variant returns false and writes nothing; the callback overload never invokes
        /// finishedCallback.
        /// </summary>
        public bool Save(string fileName)
        {
            return false;
        }

        public bool Save(string fileName, Action<bool> finishedCallback)
        {
            return false;
        }

        public bool SaveSnaps(string fileName)
        {
            return false;
        }

        public bool SaveAttachedFLXData(string fileName)
        {
            return false;
        }

        /// <summary>
        /// Name and LongName are both string.Empty, and the state flags below are fixed: no
        /// changes, not X2, not ARM, no attached FLX data.
        /// </summary>
        public string Name
        {
            get { return string.Empty; }
        }

        public string LongName
        {
            get { return string.Empty; }
        }

        public bool Changed
        {
            get { return false; }
        }

        public IEnumerable<EDeviceDataChangeAction> Changes
        {
            get { return Enumerable.Empty<EDeviceDataChangeAction>(); }
        }

        public bool IsCurrentSetupX2
        {
            get { return false; }
        }

        public bool IsArmDeviceData
        {
            get { return false; }
        }

        public bool HasAttachedFLXData
        {
            get { return false; }
        }

        #endregion
    }
}
