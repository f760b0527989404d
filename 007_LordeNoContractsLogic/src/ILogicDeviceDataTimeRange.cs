/*
 * Full and selected ranges of the device data, a settable live range and the list of live ranges,
 * with an event for each change.
 */
namespace LordeNo.Contracts.Logic
{
    using System;
    using System.Collections.Generic;

    public interface ILogicDeviceDataTimeRange
    {
        ILogicRange FullRange { get; }
        ILogicRange SelectedRange { get; }

        TimeSpan LiveRange { get; set; }
        IEnumerable<TimeSpan> LiveRanges { get; }

        event EventHandler LiveRangeChanged;
        event EventHandler LiveRangesChanged;
    }
}
