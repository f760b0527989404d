/*
 * Turns the generated fluid's parallel `Items` and `ItemsElementName` arrays into named
 * coefficient containers. Every slot first gets an invalid placeholder, so a curve the record
 * lacks reads as an invalid container instead of null. The loop then replaces the slots whose
 * element name it recognises. Fluids flagged as stored in binary are only logged, and the
 * constructor returns before any slot is set, so all properties stay null for them.
 */
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models.Setup.Common;

namespace LordeNo.DataSource.Common
{
    internal class FluidProperties : ModelBase, IFluidProperties
    {
        readonly Generated.Fluid m_Fluid;
        static readonly Source s_Log = new Source("DataSource.Common.FluidProperties");

        public FluidProperties(Generated.Fluid fluid, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_Fluid = fluid;

            // The flag counts only when its companion `Specified` flag says it was present.
            // Returning here skips the placeholders too, so callers see null properties for binary
            // fluids.
            if(m_Fluid.isDataAsBinarySpecified && m_Fluid.isDataAsBinary)
            {
                s_Log.LogError("Ctor - Binary stored Fluids are currently not supported!");
                return;
            }

            // Placeholders keep every property non-null when the item list has no matching entry.
            SoundSpeed = new InvalidCoefficientsContainer();
            Density = new InvalidCoefficientsContainer();
            Viscosity = new InvalidCoefficientsContainer();
            DampLong = new InvalidCoefficientsContainer();
            GasCompFactor = new InvalidCoefficientsContainer();
            Enthalpy = new InvalidCoefficientsContainer();
            EquilibriumPressure = new InvalidCoefficientsContainer();
            SteamCoeffs = new InvalidSteamCoefficient();

            // Entry i of `ItemsElementName` names the kind of entry i of `Items`. The cast in each
            // case depends on that pairing. If a name repeats, the later item wins, and names not
            // listed in the switch are ignored.
            for (int i = 0; i < fluid.Items.Length; i++)
            {
                var item = fluid.Items[i];
                var itemType = fluid.ItemsElementName[i];

                switch(itemType)
                {
                    case ItemsChoiceType.SoundSpeed:
                        SoundSpeed = new CoefficientsContainer((CharacteristicCurves)item, dataChangedHandler);
                        break;
                    case ItemsChoiceType.Density:
                        Density = new CoefficientsContainer((CharacteristicCurves)item, dataChangedHandler);
                        break;
                    case ItemsChoiceType.KinematicViscosity:
                        Viscosity = new CoefficientsContainer((CharacteristicCurves)item, dataChangedHandler);
                        break;
                    case ItemsChoiceType.DampLong:
                        DampLong = new CoefficientsContainer((CharacteristicCurves)item, dataChangedHandler);
                        break;
                    case ItemsChoiceType.GasComponentFactor:
                        GasCompFactor = new CoefficientsContainer((CharacteristicCurves)item, dataChangedHandler);
                        break;
                    case ItemsChoiceType.Enthalpy:
                        Enthalpy = new CoefficientsContainer((CharacteristicCurves)item, dataChangedHandler);
                        break;
                    case ItemsChoiceType.EquilibriumPressure:
                        EquilibriumPressure = new CoefficientsContainer((CharacteristicCurves)item, dataChangedHandler);
                        break;
                    // Steam coefficients are a different record type from the characteristic
                    // curves above, so they get their own cast and wrapper.
                    case ItemsChoiceType.SteamCoefficients:
                        SteamCoeffs = new SteamCoefficient((FluidSteamCoeffs)item, dataChangedHandler);
                        break;
                }
            }
        }

        public ICoefficientsContainer SoundSpeed { get; private set; }
        public ICoefficientsContainer Density { get; private set; }
        public ICoefficientsContainer Viscosity { get; private set; }
        public ICoefficientsContainer DampLong { get; private set; }
        public ICoefficientsContainer GasCompFactor { get; private set; }
        public ICoefficientsContainer Enthalpy { get; private set; }
        public ICoefficientsContainer EquilibriumPressure { get; private set; }
        public ISteamCoefficient SteamCoeffs { get; private set; }
    }
}
