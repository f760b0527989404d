using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Contracts
{
    /// <summary>
    /// An element of the setup editing tree: a transmitter value or a container of them. The
    /// container passes each of these calls down to its items.
    /// </summary>
    public interface ITransmitterItem : IEditState
    {
        void Apply();
        void Undo();
        void SetIsReadOnly(bool isReadOnly);
        bool Contains(ITransmitterValueBase value);

        void AddRules();
        void RemoveRules();
        void DestroyItems();
        void Synchronized();
        void UpdateUnits();
    }
}
