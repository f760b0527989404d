/*
 * Pairs one compare-set item with a flag that tells whether it differs from the reference.
 * DifferencesTable creates these and uses a placeholder item with the flag false for empty slots.
 */
namespace LordeNo.Logic
{
    using LordeNo.Contracts.Logic;

    public class ComparisonValue : IComparisonValue
    {
        #region C'tor

        public ComparisonValue(bool isDifferentToReference, IEditState item)
        {
            this.IsDifferentToReference = isDifferentToReference;
            this.Item = item;
        }

        #endregion

        public bool IsDifferentToReference { get; private set; }

        public IEditState Item { get; private set; }
    }
}
