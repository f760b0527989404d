/*
 * One coat: a fixed ECoatType, material, enabled flag and thickness, plus a name lookup for
 * selectable materials.
 */
namespace LordeNo.Contracts.Logic
{
    using DataSource;

    public interface ILogicCoat : IEditState
    {
        ECoatType Type { get; }
        ILogicMaterial Material { get; }
        ITransmitterValue<bool> IsEnabled { get; }
        ITransmitterValue Thickness { get; }

        string GetMaterialName(ILogicSelectableMaterial material);
    }
}
