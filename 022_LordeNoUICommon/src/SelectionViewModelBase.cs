/*
 * Shortcuts for view models that read the current selection. They follow the shared active
 * connection to its device data, then to the active data set and compare sets. A missing link in
 * that chain gives null, an empty list or ELogicConnectionCompareMode.None instead of an
 * exception. Every getter reads the shared static state each time it is called and stores nothing.
 * GetActiveAndCompareSetsSorted merges the active set and the compare sets in the order of the
 * device data's SelectableAllSets.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    public abstract class SelectionViewModelBase : ViewModelBase
    {
        protected SelectionViewModelBase(string displayName = "")
            : base(displayName)
        {
        }

        #region Public members

        // device data
        public bool HasActiveDeviceData
        {
            // Short-circuit evaluation means DeviceData is only read when a connection exists.
            get { return HasActiveConnection && ActiveConnection.DeviceData != null; }
        }
        /// <summary>
        /// This can still be null when a connection exists but has no device data.
        /// </summary>
        public DeviceDataViewModel ActiveDeviceData
        {
            get
            {
                if (!HasActiveConnection)
                {
                    return null;
                }
                return ActiveConnection.DeviceData;
            }
        }

        // device control
        public DeviceControlViewModel ActiveDeviceControl
        {
            get
            {
                if (!HasActiveConnection)
                {
                    return null;
                }
                return ActiveConnection.DeviceControl;
            }
        }

        // data set
        public bool HasActiveDataSet
        {
            get { return HasActiveDeviceData && ActiveDeviceData.ActiveDataSet != null; }
        }

        /// <summary>
        /// Unlike HasActiveDataSet, this relies on the device data's IsDataSeriesActive flag and
        /// not on a null check of the active set.
        /// </summary>
        public bool HasActiveNonSetupDataSet
        {
            get { return HasActiveDeviceData && ActiveDeviceData.IsDataSeriesActive; }
        }

        public DataSetViewModel ActiveDataSet
        {
            get
            {
                if (!HasActiveDataSet)
                {
                    return null;
                }
                return ActiveDeviceData.ActiveDataSet;
            }
        }

        public bool HasCompareSets
        {
            get { return HasActiveDeviceData && ActiveDeviceData.CompareSets.Any(); }
        }

        /// <summary>
        /// Callers get a new empty list, never null, so they can enumerate it without checking.
        /// </summary>
        public IEnumerable<DataSetViewModel> CompareSets
        {
            get
            {
                if (!HasActiveDeviceData)
                {
                    return new List<DataSetViewModel>();
                }
                return ActiveDeviceData.CompareSets;
            }
        }

        public IEnumerable<DataSetViewModel> NonSetupCompareSets
        {
            get
            {
                if (!HasActiveDeviceData)
                {
                    return new List<DataSetViewModel>();
                }
                // Where is evaluated lazily, so IsSetup is read when the result is enumerated and
                // not when this getter returns.
                return ActiveDeviceData.CompareSets.Where(c => !c.IsSetup);
            }
        }

        // plot data - compare
        public ELogicConnectionCompareMode CompareMode
        {
            get
            {
                if (!HasActiveDeviceData)
                {
                    return ELogicConnectionCompareMode.None;
                }
                return ActiveDeviceData.CompareMode;
            }
        }

        public IEnumerable<DataSetViewModel> ActiveAndCompareSetsSorted
        {
            get { return GetActiveAndCompareSetsSorted(true);}
        }

        /// <summary>
        /// Passing false leaves out setup compare sets, but the active set is still included.
        /// </summary>
        public IEnumerable<DataSetViewModel> ActiveAndNonCompareSetsSorted
        {
            get { return GetActiveAndCompareSetsSorted(false);}
        }

        /// <summary>
        /// Example: SelectableAllSets is A, B, C, D; C is active; the compare sets are A (a setup)
        /// and D. With true the result is A, C, D. With false it is C, D.
        /// </summary>
        public IEnumerable<DataSetViewModel> GetActiveAndCompareSetsSorted(bool includeSetups)
        {
            var activeAndCompareSets = new List<DataSetViewModel>();

            if (!HasActiveDeviceData)
            {
                return activeAndCompareSets;
            }

            // this loop enforces a special order of sets.
            foreach (SelectableDataSetViewModel otherDataSet in ActiveDeviceData.SelectableAllSets)
            {
                var curDataSet = otherDataSet.DataSet;
                // The active set is added even when it is not a compare set. CompareSets and
                // NonSetupCompareSets are read again for every candidate, and each Contains call
                // scans them in full.
                if (curDataSet == ActiveDataSet || 
                    (includeSetups && CompareSets.Contains(curDataSet)) || (!includeSetups && NonSetupCompareSets.Contains(curDataSet)))
                {
                    activeAndCompareSets.Add(curDataSet);
                }
            }

            return activeAndCompareSets;
        }

        #endregion
    }
}
