using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Contracts
{
    /// <summary>
    /// A node of the setup editing tree. Its items report their state changes up through these
    /// calls, and it takes part in setup matching as a matchable container.
    /// </summary>
    public interface ITransmitterItemContainer : ITransmitterItem, IMatchableContainer<IMatchableTransmitterValue>
    {
        void TransmitterValueChanged(ITransmitterValueBase value);
        void ItemIsChangedChanged(IEditState item, bool isChanged);
        void ItemDiffersFromDefaultValueChanged(IEditState item, bool differsFromDefault);
        void ItemHasDifferencesChanged(IEditState item, bool hasDifferences);
        void ItemDifferencesChanged(IEditState item);
    }
}
