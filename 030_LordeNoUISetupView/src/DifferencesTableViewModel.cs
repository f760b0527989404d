/*
 * Builds a table that compares the active data set with the selected compare sets. There is one
 * header per data set and one line per difference entry, and each line has one cell per column.
 * The active column shows the entry's reference item. Each other column shows the comparison value
 * at that set's position in CompareSets. The constructor reads the current selection from the
 * active device data, so the table is a snapshot taken at construction time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using System.Linq.Expressions;

namespace LordeNo.UI.SetupView
{
    public class DifferencesTableEntryViewModel : NotifyBase
    {
        private readonly IEditState m_ModelBase;
        private readonly IEditStateValueProvider m_ValueProvider;

        public DifferencesTableEntryViewModel(bool isActiveDataSet, bool isDifferent, IEditState modelBase, IEditStateValueProvider valueProvider)
        {
            m_ModelBase = modelBase;
            m_ValueProvider = valueProvider;
            IsActiveDataSet = isActiveDataSet;
            IsDifferent = isDifferent;

            // Only transmitter values get a live refresh of their text. Container items have no
            // value event to follow.
            ITransmitterValueBase valueBase = modelBase as ITransmitterValueBase;
            if (valueBase != null)
            {
                valueBase.ValueChanged += (sender, args) => OnPropertyChanged(() => Value);
            }
        }

        public string Value
        {
            get{return m_ValueProvider.GetValueText(m_ModelBase);}
        }

        public bool IsActiveDataSet { get; private set; }

        public bool IsDifferent { get; private set; }
    }

    public class DifferencesTableLineViewModel : NotifyBase
    {
        private readonly IEditStateValueProvider m_ValueProvider;
        private readonly List<DifferencesTableEntryViewModel> m_Entries;
        private readonly IEditState m_Model;

        public DifferencesTableLineViewModel(IEditState item, int level, IEditStateValueProvider valueProvider)
        {
            m_ValueProvider = valueProvider;
            m_Entries = new List<DifferencesTableEntryViewModel>();
            m_Model = item;
            Level = level;
        }

        public string Name 
        { 
            get{return m_ValueProvider.GetName(m_Model);}
        }

        public bool IsContainer
        {
            // Any item that is not a transmitter value is shown as a container line.
            get { return !(m_Model is ITransmitterValueBase); }
        }

        public int Level { get; private set; }

        public IEnumerable<DifferencesTableEntryViewModel> Entries
        {
            get {return m_Entries;}
        }

        public void Add(DifferencesTableEntryViewModel tableEntry)
        {
            m_Entries.Add(tableEntry);
        }
    }

    public class DifferencesTableHeaderViewModel : NotifyBase
    {
        public DifferencesTableHeaderViewModel(string dataSetName, bool isActiveDataSet)
        {
            DataSetName = dataSetName;
            IsActiveDataSet = isActiveDataSet;
        }

        public string DataSetName { get; private set; }

        public bool IsActiveDataSet { get; private set; }
    }

    public class DifferencesTableViewModel : SelectionViewModelBase
    {
        public DifferencesTableViewModel(IDifferencesTable logicTable) : base(string.Empty)
        {
            // With no differences, the table gets empty header and line lists, and the selection
            // is not read at all.
            if (!logicTable.Differences.Any())
            {
                DataSets = new List<DifferencesTableHeaderViewModel>();
                Differences = new List<DifferencesTableLineViewModel>();
                return;
            }
            ILogicDeviceData deviceData = ActiveDeviceData.DeviceData;
            ILogicDeviceDataSelection selection = deviceData.Selection;
            // There is one column for the active set plus one per compare set. For example, two
            // compare sets give three columns.
            int columnCount = 1 + selection.CompareSets.Count();
            ILogicDataSet[] allSets = selection.AllSets.ToArray();
            List<DifferencesTableHeaderViewModel> headers = new List<DifferencesTableHeaderViewModel>();
            List<DifferencesTableLineViewModel> diffs = new List<DifferencesTableLineViewModel>();
            
            foreach (ILogicDataSet set in allSets)
            {
                string name = set.Selection.GetName(SelectionNameLength.Full, true);
                // The active set is found by reference equality with the selection's current data
                // set.
                DifferencesTableHeaderViewModel header = new DifferencesTableHeaderViewModel(name, set == selection.DataSet);
                headers.Add(header);
            }

            // Maps each column to -1 for the active set, or to the set's index in CompareSets,
            // which is also the index into each entry's ComparisonValues. For example, with
            // AllSets [A, B, C], active set B and CompareSets [A, C], the result is [0, -1, 1].
            int[] columnIndizes = new int[columnCount];
            List<ILogicDataSet> compareSets = new List<ILogicDataSet>(selection.CompareSets);
            // This assumes AllSets lists at least columnCount sets, in the column order used by
            // the headers.
            for (int t = 0; t < columnCount; t++)
            {
                ILogicDataSet c = allSets.ElementAt(t);
                columnIndizes[t] = c == selection.DataSet ? -1 : compareSets.IndexOf(c);
            }

            foreach (IDifferenceEntry entry in logicTable.Differences)
            {
                DifferencesTableLineViewModel line = new DifferencesTableLineViewModel(entry.ReferenceItem, entry.Level, ViewModelBase.CommonData.Logic.EditStateValueProvider);
                for (int t = 0; t < columnCount; t++)
                {
                    if (columnIndizes[t] == -1)
                    {
                        // The active column shows the reference item itself and is always flagged
                        // as different.
                        line.Add(new DifferencesTableEntryViewModel(true, true, entry.ReferenceItem, ViewModelBase.CommonData.Logic.EditStateValueProvider));
                    }
                    else
                    {
                        // Relies on ComparisonValues being ordered like CompareSets, because the
                        // column index is used as a positional lookup.
                        IComparisonValue comparisonItem = entry.ComparisonValues.ElementAt(columnIndizes[t]);
                        line.Add(new DifferencesTableEntryViewModel(false, comparisonItem.IsDifferentToReference,
                                                                    comparisonItem.Item, ViewModelBase.CommonData.Logic.EditStateValueProvider));
                    }
                }
                diffs.Add(line);
            }
            DataSets = headers;
            Differences = diffs;
        }

        public IEnumerable<DifferencesTableHeaderViewModel> DataSets { get; private set; }

        public IEnumerable<DifferencesTableLineViewModel> Differences { get; private set; }
    }
}
