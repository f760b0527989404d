/*
 * Severity of a record; Format prints each value as a fixed eight-character label.
 */
namespace GardeVik.Tools.TraceLog
{
    public enum Severity
    {
        Critical = 0,
        Error = 1,
        Warning = 2,
        Information = 3,
        Verbose = 4,
        Start = 5,
        Stop = 6,
        Suspend = 7,
        Resume = 8,
        Transfer = 9,
    }
}
