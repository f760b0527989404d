/*
 * Common base for user fluids and user materials: an editable item with a name.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicUserMedium : IEditState
    {
        string Name { get; }
    }
}
