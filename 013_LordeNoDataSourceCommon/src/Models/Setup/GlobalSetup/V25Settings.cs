/*
 * Exposes five V25-related boolean flags from the generated global setup data as read-only
 * properties. The constructor reads each flag from the GlobalSetupsV25Settings once and wraps it
 * in a ReadOnlyFluxusProperty with its ArmFluxusDefaults usage default. It then wraps that in an
 * Optional whose second argument is the isV25Imported flag, so all five share one availability
 * state. Nothing is written back after construction.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.Contracts.Common;

namespace LordeNo.DataSource.Common.Models.Setup.GlobalSetup
{
    internal class V25Settings : ModelBase, LordeNo.Contracts.DataSource.IV25Settings
    {
        #region private fields
        private readonly GlobalSetupsV25Settings m_v25Settings;
        private readonly bool m_IsV25Imported;
        #endregion
        #region ctor
        public V25Settings(GlobalSetupsV25Settings settings, bool isV25Imported, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            // A null settings argument is replaced by a fresh generated instance, so the property
            // reads below never dereference null and yield whatever that new object holds.
            m_v25Settings = settings ?? new GlobalSetupsV25Settings();
            // Kept in a field and passed to every Optional below; the properties are built even
            // when it is false, and only the availability flag differs.
            m_IsV25Imported = isV25Imported;
            HpiAlwaysDetectFluid =
                new Optional<IReadOnlyFluxusProperty<bool>>(
                    new ReadOnlyFluxusProperty<bool>("HpiAlwaysDetectFluid",
                    m_v25Settings.HpiAlwaysDetectFluid,
                    ArmFluxusDefaults.Usages.HpIalwaysDetectFluid.AsBool), m_IsV25Imported);

            SteamInInlet =
                new Optional<IReadOnlyFluxusProperty<bool>>(
                    new ReadOnlyFluxusProperty<bool>("SteamInInlet",
                    m_v25Settings.SteamInInlet,
                    ArmFluxusDefaults.Usages.SteamInInlet.AsBool), m_IsV25Imported);

            DynamicDamping =
                new Optional<IReadOnlyFluxusProperty<bool>>(
                    new ReadOnlyFluxusProperty<bool>("DynamicDamping",
                    m_v25Settings.DynamicDamping,
                    ArmFluxusDefaults.Usages.DynamicDamping.AsBool), m_IsV25Imported);

            VeryLowFlow =
                new Optional<IReadOnlyFluxusProperty<bool>>(
                    new ReadOnlyFluxusProperty<bool>("VeryLowFlow",
                    m_v25Settings.VeryLowFlow,
                    ArmFluxusDefaults.Usages.VeryLowFlow.AsBool), m_IsV25Imported);

            // Unlike the other four, the usage default here is TransTimeStats rather than a name
            // matching the property.
            TransitTimeStatistics =
                new Optional<IReadOnlyFluxusProperty<bool>>(
                    new ReadOnlyFluxusProperty<bool>("TransitTimeStatistics",
                    m_v25Settings.TransitTimeStatistics,
                    ArmFluxusDefaults.Usages.TransTimeStats.AsBool), m_IsV25Imported);
        }
        #endregion
        #region public properties
        public Optional<IReadOnlyFluxusProperty<bool>> HpiAlwaysDetectFluid { get; private set; }

        public Optional<IReadOnlyFluxusProperty<bool>> SteamInInlet { get; private set; }

        public Optional<IReadOnlyFluxusProperty<bool>> DynamicDamping { get; private set; }

        public Optional<IReadOnlyFluxusProperty<bool>> VeryLowFlow { get; private set; }

        public Optional<IReadOnlyFluxusProperty<bool>> TransitTimeStatistics { get; private set; }
        #endregion
    }
}
