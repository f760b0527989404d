/*
 * Selection state of one data set: settable active and marked flags, a read-only live state, and
 * an event for each. GetName builds a name at a chosen length, optionally with a line break.
 */
namespace LordeNo.Contracts.Logic
{
    using System;

    public interface ILogicDataSetSelection
    {
        string GetName(SelectionNameLength length, bool insertNewLine);

        bool IsActive { get; set; }

        bool IsMarked { get; set; }

        EDataSetLiveState LiveState { get; }

        event EventHandler<LogicDataSetActiveChangedEventArgs> IsActiveChanged;
        event EventHandler<LogicDataSetMarkedChangedEventArgs> IsMarkedChanged;
        event EventHandler<LogicDataSetLiveStateEventArgs> IsLiveChanged;
    }

}
