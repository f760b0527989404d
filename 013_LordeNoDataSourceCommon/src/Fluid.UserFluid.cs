/*
 * Wraps a generated fluid record and its optional analytics block as an editable user fluid,
 * building every sub-model once in the constructor. The analytics model is created before both HPI
 * settings objects because each receives it and looks up its working-point analytic among its
 * available results. `GeneratedFluid` is assigned first so that `IsHpiAllFluids`, which reads its
 * property bits, already works when the HPI settings are built. The flag properties decode
 * `PropertyBits` again on every read, so they follow the current generated record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.ArmFluxus;
using JetBrains.Annotations;
using LordeNo.DataSource.Common.Annotations;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models.Setup.UserSubstances;
using LordeNo.MediaLibraries;
using Source = GardeVik.Tools.TraceLog.Source;

namespace LordeNo.DataSource.Common
{
    internal class UserFluid : Medium, IUserFluid
    {
        internal readonly Generated.Fluid GeneratedFluid;
        internal readonly Analytics GeneratedAnalytics;
        
        public UserFluid(Generated.Fluid fluid, [CanBeNull] Analytics analytics, DataChangedHandler dataChangedHandler)
            : base(fluid, dataChangedHandler)
        {
            // Must stay ahead of the HPI settings below, because `IsHpiAllFluids` reads
            // `GeneratedFluid`.
            GeneratedFluid = fluid;
            AlternativeTranslations = new UserSubstanceTranslationsList(fluid);

            GeneratedAnalytics = analytics;
            Properties = new FluidProperties(fluid, dataChangedHandler);
            Analytics = new UserAnalytics(analytics, dataChangedHandler);
            HpiUserSettings = new HpiUserSettings(fluid.HpiUserSettings, Analytics, IsHpiAllFluids, dataChangedHandler);
            HpiFluidSettings = new HpiFluidSettings(fluid.HpiSettings, Analytics, IsHpiAllFluids, dataChangedHandler);

            // Only user-category media get an id; for any other category `UserFluidId` stays null.
            // Descriptors below 19000 become a FlxId holding the descriptor minus 14000 in
            // decimal, so 14025 gives "25". All others become a DataId holding the hash as
            // upper-case hex padded to at least four digits, so 255 gives "00FF".
            if (Category == EMediumCategory.User)
            {
                UserFluidId = DescriptorAndHash.Descriptor < 19000
                    ? new UserFluidId(UserFluidIdType.FlxId, (DescriptorAndHash.Descriptor - 14000).ToString())
                    : new UserFluidId(UserFluidIdType.DataId, DescriptorAndHash.Hash.ToString("X4"));
            }
        }
        

        /// <summary>
        /// Yields an empty string rather than null when no serial number is stored, matching the
        /// test in `IsBoundToFluxus`.
        /// </summary>
        public string BoundFluxusSerialNumber { get { return GeneratedFluid.BoundToSerialNumber ?? String.Empty; } }


        /// <summary>
        /// `ExpandableObjectConverter` lets a property grid open this nested object in place.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IFluidProperties Properties { get; private set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IUserAnalytics Analytics { get; private set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IHpiUserSettings HpiUserSettings { get; private set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IHpiFluidSettings HpiFluidSettings { get; private set; }

        public IUserFluidId UserFluidId { get; private set; }

        public string Name { get { return GeneratedFluid.Name; } }



        public IEnumerable<IUserSubstanceTranslation> AlternativeTranslations { get; private set; }
                
        public bool IsBoundToFluxus { get { return ! String.IsNullOrEmpty(GeneratedFluid.BoundToSerialNumber); } }

        public bool IsGas { get { return Constants.Fluid.IsGas(GeneratedFluid.PropertyBits); } }
        public bool IsNaturalGas { get { return Constants.Fluid.IsNaturalGas(GeneratedFluid.PropertyBits); } }
        public bool IsHpi { get { return Constants.Fluid.IsHpi(GeneratedFluid.PropertyBits); } }
        public bool IsHpiAllFluids { get { return Constants.Fluid.IsHpiAllFluids(GeneratedFluid.PropertyBits); } }
        public bool HasThermalCoeffs { get { return Constants.Fluid.HasThermalCoeffs(GeneratedFluid.PropertyBits); } }
        public bool HasSteamCoeffs { get { return Constants.Fluid.HasSteamCoeffs(GeneratedFluid.PropertyBits); } }


        #region Debugging

        public override string ToString()
        {
            return String.Format("UserFluid: {0}", Name);
        }

        #endregion
    }

    /// <summary>
    /// Immutable pair of id kind and id text, filled once by `UserFluid`.
    /// </summary>
    internal class UserFluidId : IUserFluidId
    {
        public UserFluidId(UserFluidIdType type, string id)
        {
            Type = type;
            Id = id;
        }

        public UserFluidIdType Type { get; private set; }
        public string Id { get; private set; }
    }
}
