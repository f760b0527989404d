/*
 * Presents the fluid settings of one physical channel as a container of transmitter values: fluid
 * type, library fluid identity (descriptor, hash, property bits, name), fallback medium
 * properties, and the selected analytic result with its units. The constructor builds each value
 * from a getter and a setter delegate that read and write the physical channel, its fluid's
 * fallback values or its override usages; several values are display-only and discard writes. The
 * library fluid's descriptor and hash are matched against the parent's user fluids to find the
 * fluid name and the list of available analytic results. That list limits which analytic result
 * may be selected and feeds the internal helpers that give names and units for a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.Common;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;
using LordeNo.MediaLibraries;

namespace LordeNo.Logic
{
    #region class FluidProxy

    /*
     * Class FluidProxy controls the settings of a fluid (medium) of a physical channel.
     */
    public class FluidProxy : TransmitterItemContainerBase
    {
        #region fields
        
        /// <summary>
        /// Resolves the unit currently chosen for a quantity when building global unit texts for
        /// analytic results.
        /// </summary>
        private readonly TransmitterUnitSelector m_UnitSelector;

        /// <summary>
        /// User fluid list from the parent channel proxy; it is searched by descriptor and hash for
        /// names and analytics, and for the entry flagged as covering all HPI fluids.
        /// </summary>
        private readonly IEnumerable<ILogicUserFluid> m_UserFluids;

        /// <summary>
        /// Physical channel whose fluid, override usages, selected analytics and unit ids every
        /// getter and setter here reads or writes.
        /// </summary>
        private readonly IPhysicalChannel m_PhysicalChannel;

        #endregion fields

        #region construction

        public FluidProxy(
            PhysicalChannelProxy container,
            LocalizationInfo nameLocalizationInfo,
            IPhysicalChannel physicalChannel,
            Func<EFluidType> getFluidTypeFunc,
            TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            // The user fluid list is read from the parent container, so all lookups in this proxy
            // see that container's list.
            m_UserFluids = container.UserFluids;
            m_PhysicalChannel = physicalChannel;
            m_UnitSelector = unitSelector;

            // The fallback-values object is fetched once here and captured by all six fallback
            // value lambdas below, so they all read and write this same object.
            var fallBacks = m_PhysicalChannel.Fluid.FallbackValues;

            // The fluid type is read through the supplied function, but writing it goes through
            // SetFluidType, which turns the type into gas and HPI override usages on the channel.
            FluidType = new TransmitterValue<EFluidType>(
                this,
                Localization.FluidType,
                getFluidTypeFunc,
                SetFluidType);


            // Application is display-only: its text is derived by GetApplication and the empty
            // setter discards writes.
            Application = new TransmitterValue<string>(
                this,
                Localization.FluidHpiApplication,
                GetApplication,
                s => { });


            FluidSelectionMode = new TransmitterValue<EFluidSelectionMode>(
                this,
                Localization.FluidSelectionMode,
                m_PhysicalChannel.Hpi.FluidSelectionMode);


            // Descriptor and hash together identify the library fluid; GetAnalyticResults reads
            // both of these values to find the matching user fluid, so they also decide which
            // analytic results are available.
            FluidDescriptor = new TransmitterValue<ushort>(
                this,
                Localization.MediumLogicDescriptor,
                GetFluidDescriptor, SetFluidDescriptor, false);

            FluidHash = new TransmitterValue<ushort>(
                this,
                Localization.CommonHash,
                GetFluidHash,
                SetFluidHash);

            // The name is derived from descriptor and hash and cannot be written; the empty setter
            // drops writes.
            FluidName = new TransmitterValue<string>(
                this,
                Localization.MediumName,
                GetFluidName,
                s => { });

            // Property bits are built from the library fluid on read and forwarded to the fluid
            // object on write.
            PropertyBits = new TransmitterValue<uint>(
                this,
                Localization.MediumLogicPropertyBits,
                this.GetPropertyBits,
                this.SetPropertyBits);

            // Each fallback value below is a plain read and write of one field on the captured
            // fallback-values object.
            Damping = new DoubleTransmitterValue(this, Localization.MediumFallbackDamping,
                () => fallBacks.Damping,
                b => { fallBacks.Damping = b; });

            Density = new DoubleTransmitterValue(this, Localization.MediumFallbackDensity,
                () => fallBacks.Density,
                b => { fallBacks.Density = b; });

            GasCompressionFactor = new DoubleTransmitterValue(this, Localization.MediumFallbackGasCompressionFactor,
                () => fallBacks.GasCompressionFactor,
                b => { fallBacks.GasCompressionFactor = b; });

            KinematicViscosity = new DoubleTransmitterValue(this, Localization.MediumFallbackViscosity,
                () => fallBacks.KinematicViscosity,
                b => { fallBacks.KinematicViscosity = b; });

            SoundSpeedMax = new DoubleTransmitterValue(this, Localization.MediumFallbackSoundspeedMax,
                () => fallBacks.SoundSpeedMax,
                b => { fallBacks.SoundSpeedMax = b; });

            SoundSpeedMin = new DoubleTransmitterValue(this, Localization.MediumFallbackSoundspeedMin,
                () => fallBacks.SoundSpeedMin,
                b => { fallBacks.SoundSpeedMin = b; });

            // Virtual, read-only sound speed computed as the mean of the fallback maximum and
            // minimum, with the default sound speed unit; writes are discarded.
            SoundSpeed = new TransmitterValue(this, Localization.MaterialFallbackSoundspeed,
                GetAverageSoundspeed,
                v => { },
                () => Definitions.Units.GetDefaultGPPUnit(GPP.SoundSpeed),
                false) { IsVirtual = true, IsReadOnly = true };

            // Reading gives the channel's selected analytic result; writing only succeeds for
            // results the current fluid offers (see SetAnalyticResult).
            AnalyticMeasureResult = new TransmitterValue<EAnalyticResult>(
                this,
                Localization.AnalyticMeasure,
                GetAnalyticResult,
                SetAnalyticResult);

            // Each of the four analytic unit values reads the channel's current unit id for its
            // quantity, writes through SetUnitId with the matching quantity, and turns an id into
            // a localized unit through the third delegate.
            AnalyticsConcentrationUnit = new TransmitterValue<uint>(
                this,
                Localization.AnalyticUnitConcentration,
                () => m_PhysicalChannel.PrimaryResultUnitsConcentration.Value,
                SetConcentrationUnit,
                id => Helpers.GetLocalizedUnit(GPP.Concentration, id));

            AnalyticsFractionMassUnit = new TransmitterValue<uint>(
                this,
                Localization.AnalyticUnitFracMass,
                () => m_PhysicalChannel.PrimaryResultUnitsFracMass.Value,
                SetFracMassUnit,
                id => Helpers.GetLocalizedUnit(GPP.FractionMass, id));

            AnalyticsFractionMolUnit = new TransmitterValue<uint>(
                this,
                Localization.AnalyticUnitFracMol,
                () => m_PhysicalChannel.PrimaryResultUnitsFracMol.Value,
                SetFracMolUnit,
                id => Helpers.GetLocalizedUnit(GPP.FractionMol, id));

            AnalyticsFractionVolumeUnit = new TransmitterValue<uint>(
                this,
                Localization.AnalyticUnitFracVolume,
                () => m_PhysicalChannel.PrimaryResultUnitsFracVolume.Value,
                SetFracVolumeUnit,
                id => Helpers.GetLocalizedUnit(GPP.FractionVolume, id));

            // User and global unit texts are derived from the selected analytic result and cannot
            // be written.
            AnalyticsUserUnit = new TransmitterValue<string>(
                this,
                Localization.AnalyticUnitUser,
                GetUserUnit,
                u => { });


            AnalyticsGlobalUnit = new TransmitterValue<string>(
                this,
                Localization.AnalyticUnitGlobal,
                GetGlobalUnit,
                u => { });


            // Children are registered in this order, which places FluidName before FluidHash even
            // though the properties are declared the other way round.
            AddItem(FluidType);
            AddItem(Application);
            AddItem(FluidSelectionMode);
            AddItem(FluidDescriptor);
            AddItem(FluidName);
            AddItem(FluidHash);
            AddItem(PropertyBits);
            AddItem(Damping);
            AddItem(Density);
            AddItem(GasCompressionFactor);
            AddItem(KinematicViscosity);
            AddItem(SoundSpeedMax);
            AddItem(SoundSpeedMin);
            AddItem(SoundSpeed);
            AddItem(AnalyticMeasureResult);
            AddItem(AnalyticsConcentrationUnit);
            AddItem(AnalyticsFractionMassUnit);
            AddItem(AnalyticsFractionMolUnit);
            AddItem(AnalyticsFractionVolumeUnit);
            AddItem(AnalyticsUserUnit);
            AddItem(AnalyticsGlobalUnit);
        }


        /// <summary>
        /// Mean of the two fallback limits; for example, a maximum of 1600 and a minimum of 1400
        /// give 1500.
        /// </summary>
        private double GetAverageSoundspeed()
        {
            return (SoundSpeedMax.Value + SoundSpeedMin.Value) / 2.0;
        }

        #endregion construction

        #region properties

        #region analytics
        
        internal TransmitterValue<EAnalyticResult> AnalyticMeasureResult { get; private set; }

        internal TransmitterValue<uint> AnalyticsConcentrationUnit { get; private set; }

        internal TransmitterValue<uint> AnalyticsFractionMassUnit { get; private set; }

        internal TransmitterValue<uint> AnalyticsFractionMolUnit { get; private set; }

        internal TransmitterValue<uint> AnalyticsFractionVolumeUnit { get; private set; }

        internal TransmitterValue<string> AnalyticsUserUnit { get; private set; }

        internal TransmitterValue<string> AnalyticsGlobalUnit { get; private set; }

        #endregion analytics

        #region fluid logic

        internal TransmitterValue<EFluidType> FluidType { get; private set; }

        internal TransmitterValue<string> Application { get; private set; }

        internal TransmitterValue<EFluidSelectionMode> FluidSelectionMode { get; private set; }
        
        internal TransmitterValue<ushort> FluidDescriptor { get; private set; }

        internal TransmitterValue<ushort> FluidHash { get; private set; }

        internal TransmitterValue<uint> PropertyBits { get; private set; }

        internal TransmitterValue<string> FluidName { get; private set; }

        #endregion fluid logic

        #region fallback values

        internal TransmitterValue<double> Damping { get; private set; }

        internal TransmitterValue<double> Density { get; private set; }

        internal TransmitterValue<double> GasCompressionFactor { get; private set; }

        internal TransmitterValue<double> KinematicViscosity { get; private set; }

        internal TransmitterValue<double> SoundSpeedMax { get; private set; }

        internal TransmitterValue<double> SoundSpeedMin { get; private set; }

        internal TransmitterValue SoundSpeed { get; private set; }

        #endregion fallback values

        /// <summary>
        /// True only when the current descriptor and hash match a user fluid that offers at least
        /// one analytic result.
        /// </summary>
        internal bool HasAvailableAnalyticResults { get { return GetAnalyticResults().Any();} }
        #endregion properties

        #region private logic

        /// <summary>
        /// Returns 0 when the fluid has no library fluid.
        /// </summary>
        private ushort GetFluidDescriptor()
        {
            ILibraryFluid fluid = m_PhysicalChannel.Fluid.LibraryFluid;
            return fluid == null ? default(ushort) : fluid.DescriptorAndHash.Descriptor;
        }

        /// <summary>
        /// Writes the descriptor in place on the current library fluid's descriptor-and-hash
        /// object.
        /// </summary>
        private void SetFluidDescriptor(ushort descriptor)
        {
            m_PhysicalChannel.Fluid.LibraryFluid.DescriptorAndHash.Descriptor = descriptor;
        }

        /// <summary>
        /// Returns 0 when the fluid has no library fluid.
        /// </summary>
        private ushort GetFluidHash()
        {
            ILibraryFluid fluid = m_PhysicalChannel.Fluid.LibraryFluid;
            return fluid == null ? default(ushort) : fluid.DescriptorAndHash.Hash;
        }

        /// <summary>
        /// Writes the hash in place on the current library fluid's descriptor-and-hash object.
        /// </summary>
        private void SetFluidHash(ushort hash)
        {
            m_PhysicalChannel.Fluid.LibraryFluid.DescriptorAndHash.Hash = hash;
        }


        /// <summary>
        /// Gives a name only for results whose quantity maps to GPP.Undef, that is, results without
        /// a standard quantity; there it returns the unlocalized quantity name of the result's
        /// default unit. A mapped result, a result the current fluid does not offer, or one without
        /// a default unit gives an empty string.
        /// </summary>
        internal string GetAnalyticsUserName()
        {
            EAnalyticResult userResult = AnalyticMeasureResult.Value;
            if (GPP.Undef != Helpers.GetAnalyticsGpp(userResult))
            {
                return string.Empty;
            }

            IAnalyticResult result = GetAnalyticResults().FirstOrDefault(r => r.Result == userResult);
            if (result == null)
            {
                return string.Empty;
            }

            if (result.DefaultUnit == null)
            {
                return string.Empty;
            }

            return result.DefaultUnit.UnlocalizedGPPName;
        }

        /// <summary>
        /// Follows the same checks as GetAnalyticsUserName, but falls back to a new GPPUnit with an
        /// empty name and the arguments 1, 0, 0, so every path returns a unit object and never
        /// null.
        /// </summary>
        internal IUnit GetAnalyticsUserUnit()
        {
            EAnalyticResult userResult = AnalyticMeasureResult.Value;
            if (GPP.Undef != Helpers.GetAnalyticsGpp(userResult))
            {
                return new GPPUnit(string.Empty, 1, 0, 0);
            }

            IAnalyticResult result = GetAnalyticResults().FirstOrDefault(r => r.Result == userResult);
            if (result == null)
            {
                return new GPPUnit(string.Empty, 1, 0, 0);
            }

            if (result.DefaultUnit == null)
            {
                return new GPPUnit(string.Empty, 1, 0, 0);
            }

            return result.DefaultUnit;
        }

        /// <summary>
        /// Sound speed and density map to fixed setup texts. Undef, concentration, the three
        /// fraction quantities and user values give an empty string. Any other quantity is looked
        /// up as localized text in the analytic category, keyed by the enum member name of the
        /// result.
        /// </summary>
        internal string GetAnalyticsGlobalName()
        {
            EAnalyticResult result = AnalyticMeasureResult.Value;
            switch (Helpers.GetAnalyticsGpp(result))
            {
                case GPP.Undef:
                    return string.Empty;
                case GPP.Density:
                    return Setup.Density;
                case GPP.Concentration:
                case GPP.FractionMass:
                case GPP.FractionMol:
                case GPP.FractionVolume:
                case GPP.UserValue:
                    return string.Empty;
                case GPP.SoundSpeed:
                    return Setup.CommonSoundspeed;
                default :
                    {
                        string key = Enum.GetName(typeof(EAnalyticResult), result);
                        return Localizator.GetText(ECategory.Analytic, key);
                    }
            }
        }


        /// <summary>
        /// Returns null when the current fluid does not offer the result; otherwise it returns the
        /// unit the shared unit selector holds for the result's quantity.
        /// </summary>
        internal IUnit GetAnalyticsGlobalUnit(EAnalyticResult result)
        {
            IAnalyticResult analytics =
                GetAnalyticResults().FirstOrDefault(r => r.Result == result);

            if (analytics == null)
            {
                return null;
            }

            GPP gpp = Definitions.Units.GetAnalyticsGPP(result);
            IUnit unit = m_UnitSelector.GetUnit(gpp);
            return unit;
        }

        /// <summary>
        /// Returns an empty string when GetAnalyticsGlobalUnit gives null, and otherwise the
        /// localized unit text.
        /// </summary>
        internal string GetAnalyticsGlobalUnitName(EAnalyticResult result)
        {
            IUnit unit = GetAnalyticsGlobalUnit(result);

            if (unit == null)
            {
                return string.Empty;
            }

            return Localizator.GetGPPUnit(unit);
        }

        /// <summary>
        /// Without a library fluid the fixed unknown-fluid text is shown; otherwise the name is
        /// resolved from descriptor and hash against the user fluids.
        /// </summary>
        private string GetFluidName()
        {
            ILibraryFluid fluid = m_PhysicalChannel.Fluid.LibraryFluid;
            if (fluid == null)
            {
                return Setup.ChannelFluidUnknown;
            }

            ushort descriptor = fluid.DescriptorAndHash.Descriptor;
            ushort hash = fluid.DescriptorAndHash.Hash;
            string name = Helpers.GetFluidName(descriptor, hash, m_UserFluids);
            return name;
        }


        /// <summary>
        /// Reads descriptor and hash through the FluidDescriptor and FluidHash values, which give 0
        /// when no library fluid exists. With no matching user fluid it returns an empty sequence
        /// rather than null, so callers can run Any and FirstOrDefault directly.
        /// </summary>
        private IEnumerable<IAnalyticResult> GetAnalyticResults()
        {
            ushort descriptor = FluidDescriptor.Value;
            ushort hash = FluidHash.Value;

            ILogicUserFluid userFluid =
                m_UserFluids.FirstOrDefault(
                    uf => uf.DescriptorAndHash.IsEqual(descriptor, hash));

            return userFluid != null
                ? userFluid.SourceUserFluid.Analytics.AvailiableResults
                : Enumerable.Empty<IAnalyticResult>();
        }

        /// <summary>
        /// Both usages start Off and at most one is switched on: Gas turns on gas measurement, Hpi
        /// turns on HPI measurement, and any other type leaves both Off. Both usages are written on
        /// every call, so the override set for the previous type is cleared.
        /// </summary>
        private void SetFluidType(EFluidType type)
        {
            EUsage gasUsage = EUsage.Off;
            EUsage hpiUsage = EUsage.Off;

            switch (type)
            {
                case EFluidType.Gas:
                        gasUsage = EUsage.On;
                        break;
                case EFluidType.Hpi:
                    hpiUsage = EUsage.On;
                    break;
                default:
                    break;
            }

            m_PhysicalChannel.OverrideUsage.GasMeasureUsage.Value = gasUsage;
            m_PhysicalChannel.OverrideUsage.HPIMeasureUsage.Value = hpiUsage;
        }

        /// <summary>
        /// Returns an empty string unless the fluid type is HPI; then it returns the name of the
        /// first user fluid flagged as covering all HPI fluids, or an empty string if there is
        /// none.
        /// </summary>
        private string GetApplication()
        {
            if (EFluidType.Hpi != FluidType.Value)
            {
                return string.Empty;
            }

            ILogicUserFluid fluid = m_UserFluids.FirstOrDefault(uf => uf.IsHpiAllFluids);
            
            if (fluid == null)
            {
                return string.Empty;
            }

            return fluid.Name;
        }

        /// <summary>
        /// Returns 0 when the fluid has no library fluid; otherwise the bits are built from the
        /// library fluid.
        /// </summary>
        private uint GetPropertyBits()
        {
            ILibraryFluid fluid = m_PhysicalChannel.Fluid.LibraryFluid;
            return fluid == null ? 0u : Constants.Fluid.CreatePropertyBits(fluid);
        }

        /// <summary>
        /// The write goes to the fluid object, not to the library fluid the getter reads.
        /// </summary>
        private void SetPropertyBits(uint value)
        {
            m_PhysicalChannel.Fluid.SetPropertyBits(value);
        }


        /// <summary>
        /// Gives EAnalyticResult.None when no analytic result is selected.
        /// </summary>
        private EAnalyticResult GetAnalyticResult()
        {
            IAnalyticResult result = m_PhysicalChannel.SelectedAnalytics;
            return result != null
                ? result.Result
                : EAnalyticResult.None;
        }

        /// <summary>
        /// Only results offered by the current fluid can be selected; any other value is ignored
        /// and the previous selection stays.
        /// </summary>
        private void SetAnalyticResult(EAnalyticResult result)
        {
            IAnalyticResult newAnalytics =
                GetAnalyticResults().FirstOrDefault(r => r.Result == result);

            if (newAnalytics == null)
            {
                return;
            }

            m_PhysicalChannel.SelectedAnalytics = newAnalytics;
        }

        /// <summary>
        /// Returns an empty string when nothing is selected, when the quantity is Undef,
        /// concentration, one of the three fractions or a user value, or when the unit selector has
        /// no unit for the quantity. Otherwise it returns the localized text of the selector's
        /// unit.
        /// </summary>
        private string GetGlobalUnit()
        {
            IAnalyticResult result = m_PhysicalChannel.SelectedAnalytics;
            if (result == null)
            {
                return string.Empty;
            }

            GPP gpp = Definitions.Units.GetAnalyticsGPP(result.Result);
            switch (gpp)
            {
                case GPP.Undef:
                case GPP.Concentration:
                case GPP.FractionMass:
                case GPP.FractionMol:
                case GPP.FractionVolume:
                case GPP.UserValue:
                    return string.Empty;
                default:
                    {
                        IUnit unit = m_UnitSelector.GetUnit(gpp);
                        if (unit == null)
                        {
                            return string.Empty;
                        }
                        return Localizator.GetGPPUnit(unit);
                    }
            }
        }


        /// <summary>
        /// Returns the default unit's unlocalized name only for a selected result whose quantity
        /// maps to GPP.Undef; every other case gives an empty string, so this text and
        /// GetGlobalUnit never both show a unit.
        /// </summary>
        private string GetUserUnit()
        {
            IAnalyticResult result = m_PhysicalChannel.SelectedAnalytics;
            if (result == null)
            {
                return string.Empty;
            }

            GPP gpp = Definitions.Units.GetAnalyticsGPP(result.Result);
            if (GPP.Undef == gpp)
            {
                IUnit unit = result.DefaultUnit;

                return unit == null ? string.Empty : unit.UnlocalizedName;
            }

            return string.Empty;
        }

        #endregion private logic




        #region set unit


        /// <summary>
        /// Each of these setters stores the unit id for its own quantity on the physical channel.
        /// </summary>
        private void SetConcentrationUnit(uint unit)
        {
            m_PhysicalChannel.SetUnitId(GPP.Concentration, unit);
        }

        private void SetFracMassUnit(uint unit)
        {
            m_PhysicalChannel.SetUnitId(GPP.FractionMass, unit);
        }

        private void SetFracMolUnit(uint unit)
        {
            m_PhysicalChannel.SetUnitId(GPP.FractionMol, unit);
        }

        private void SetFracVolumeUnit(uint unit)
        {
            m_PhysicalChannel.SetUnitId(GPP.FractionVolume, unit);
        }

        #endregion
    }
#endregion class FluidProxy
}
