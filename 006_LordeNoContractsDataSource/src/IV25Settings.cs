/*
 * Five optional read-only bool settings; any of them may be absent, so check presence before
 * reading.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IV25Settings
    {
        Optional<IReadOnlyFluxusProperty<bool>> HpiAlwaysDetectFluid { get; }

        Optional<IReadOnlyFluxusProperty<bool>> SteamInInlet { get; }

        Optional<IReadOnlyFluxusProperty<bool>> DynamicDamping { get; }

        Optional<IReadOnlyFluxusProperty<bool>> VeryLowFlow { get; }

        Optional<IReadOnlyFluxusProperty<bool>> TransitTimeStatistics { get; }
    }
}
