/*
 * Reports whether program protection is on and its code text, with a change event.
 */
using System;

namespace LordeNo.Contracts.DataProvider
{
    public interface IProgramProtection
    {
        bool ProgramProtectionEnabled { get; }
        string ProgramProtectionCodeString { get; }

        event EventHandler Changed;
    }
}
