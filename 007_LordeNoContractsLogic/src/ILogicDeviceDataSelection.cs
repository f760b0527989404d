/*
 * Tracks the selected data set, the sets compared with it and the compare mode, the time range and
 * snaps. SelectionChanged reports changes. ClearSelection keeps the active state only when
 * keepActive is true.
 */
namespace LordeNo.Contracts.Logic
{
    using System;
    using System.Collections.Generic;

    public interface ILogicDeviceDataSelection
    {
        void StartMatching();
        void ClearSelection(bool keepActive = false);

        ILogicDataSet DataSet { get; }
        ILogicDeviceDataTimeRange TimeRange { get; }
        IEnumerable<ILogicDataSet> CompareSets { get; }
        IEnumerable<ILogicDataSet> AllSets { get; }
        ELogicConnectionCompareMode CompareMode { get; set; }

        IEnumerable<ILogicSignalSnap> SignalSnaps { get; }

        event EventHandler SelectionChanged;
    }
}
