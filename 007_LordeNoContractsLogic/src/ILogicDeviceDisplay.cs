/*
 * Groups display/edit options and global unit choices under one edit state.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicDeviceDisplay : IEditState
    {
        ILogicDisplayAndEdits DisplayAndEdits { get; }
        ILogicGlobalUnits GlobalUnits { get; }
    }
}
