/*
 * Device-wide measure mode plus per-channel details, with an event raised when they change.
 */
using System;
using System.Collections.Generic;

namespace LordeNo.Contracts.DataProvider
{
    public interface IMeasureInfos
    {
        MeasureMode MeasureMode { get; }
        IEnumerable<IMeasureChannelInfo> ChannelInfo { get; }

        event EventHandler Changed;
    }
}
