/*
 * Wraps one source user fluid as a container of nine transmitter values: three activation flags,
 * three fluid values and three user values. Initialize works out the fluid type, builds the values
 * from the source's settings and marks them all irrelevant unless the type is HpiAll or HpiSingle.
 * It then adds them as children and sets the binding state by comparing serial numbers. AddRules
 * ties each user value's relevance to its flag. Reinitialize swaps in a source fluid and rebuilds
 * the values; the collection calls it after a binding change. Most other members read straight
 * through to the source fluid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.Common;
using LordeNo.Localization;
using LordeNo.Logic.Common;
using LordeNo.Logic.Models.Setup.Definitions;

namespace LordeNo.Logic
{
    public class UserFluid : TransmitterItemContainerBase, ILogicUserFluid
    {
        #region properties

        /// <summary>
        /// Set at the end of every Initialize; the collection reads it to decide whether a binding
        /// can be set.
        /// </summary>
        public LordeNo.Contracts.Logic.EBoundToDeviceState BoundToDeviceState { get; private set; }

        #endregion


        #region construction
        /// <summary>
        /// Attached constructor: the fluid becomes a named child of the collection and keeps a set
        /// of measurement points.
        /// </summary>
        public UserFluid(UserFluidsCollection container, LocalizationInfo nameLocalizationInfo, IUserFluid userFluid, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            m_UserFluidsCollection = container;
            SourceUserFluid = userFluid;
            m_UnitSelector = unitSelector;
            m_MeasurementPoints = new HashSet<ILogicMeasurementPoint>();
            Initialize();
        }

        /// <summary>
        /// Detached constructor used by the loaders. The fluid is parented under Root without a
        /// name or attachment, and no measurement point set is created.
        /// </summary>
        public UserFluid(UserFluidsCollection userFluidsCollection, LordeNo.Contracts.Common.IUserFluid userFluid, TransmitterUnitSelector unitSelector)
            : base(Root, null, false)
        {
            m_UnitSelector = unitSelector;
            SourceUserFluid = userFluid;
            m_UserFluidsCollection = userFluidsCollection;
            Initialize();
        }
        #endregion

        #region public interface

        /// <summary>
        /// Equality goes by descriptor and hash only, so wrappers around different source objects
        /// with the same descriptor compare equal. Import relies on this to find existing fluids.
        /// </summary>
        public bool IsEqual(ILogicUserFluid fluid2)
        {
            return IsEqual(fluid2.DescriptorAndHash);
        }

        public bool IsEqual(IDescriptorAndHash fluid2DescriptorAndHash)
        {
            return DescriptorAndHash.IsEqual(fluid2DescriptorAndHash);
        }

        /// <summary>
        /// This fluid's own rules are added before those of the base class.
        /// </summary>
        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        #endregion

        #region Implementation of ILogicFluidMaterial

        public IUserFluid SourceUserFluid { get; private set; }

        public UserFluidIdType IdType { get; private set; }
        public string Id { get; private set; }

        /// <summary>
        /// Picks the first alternative translation whose language id equals the current culture's
        /// LCID, for example 1031 for a de-DE culture. If none matches, the source name is used.
        /// </summary>
        public string Name
        {
            get
            {
                if (SourceUserFluid.AlternativeTranslations.Any())
                {
                    var culture = Localizator.CurrentCulture;
                    var alternativeTranslation = SourceUserFluid.AlternativeTranslations.FirstOrDefault((tr => (Int32)tr.LanguageId == culture.LCID));
                    if (alternativeTranslation != null)
                        return alternativeTranslation.Translation;
                }
                return SourceUserFluid.Name;
            }
        }

        /// <summary>
        /// Fixed by Initialize through GetUserFluidType; it changes only via Reinitialize.
        /// </summary>
        public LordeNo.Contracts.Logic.EUserFluidType UserFluidType { get; private set; }

        public ITransmitterValue AnalyticWorkingPoint
        {
            get { return m_AnalyticWorkingPoint; }
        }

        public ITransmitterValue DensityAtBc
        {
            get { return m_DensityAtBc; }
        }

        public ITransmitterValue FlowCalibrationFactor
        {
            get { return m_FlowCalibrationFactor; }
        }

        public ITransmitterValue UserAnalyticWorkingPoint
        {
            get { return m_UserAnalyticWorkingPoint; }
        }

        public ITransmitterValue UserDensityAtBc
        {
            get { return m_UserDensityAtBc; }
        }

        public ITransmitterValue UserFlowCalibrationFactor
        {
            get { return m_UserFlowCalibrationFactor; }
        }

        public ITransmitterValue<bool> ActivateUserAnalyticWorkingPoint
        {
            get { return m_ActivateUserAnalyticWorkingPoint; }
        }

        public ITransmitterValue<bool> ActivateUserDensityAtBc
        {
            get { return m_ActivateUserDensityAtBc; }
        }

        public ITransmitterValue<bool> ActivateUserFlowCalibrationFactor
        {
            get { return m_ActivateUserFlowCalibrationFactor; }
        }

        #endregion

        #region Implementation of ILogicUserMedium

        public IEnumerable<ILogicMeasurementPoint> MeasurementPoints
        {
            get { return m_MeasurementPoints; }
        }

        public EMediumType Type
        {
            get { return SourceUserFluid.Type; }
        }

        public EMediumCategory Category
        {
            get { return SourceUserFluid.Category; }
        }

        public IDescriptorAndHash DescriptorAndHash
        {
            get { return SourceUserFluid.DescriptorAndHash; }
        }

        #endregion

        #region Implementation of ILibraryFluid

        public bool IsGas
        {
            get { return SourceUserFluid.IsGas; }
        }

        public bool IsNaturalGas
        {
            get { return SourceUserFluid.IsNaturalGas; }
        }

        public bool IsHpi
        {
            get { return SourceUserFluid.IsHpi; }
        }

        public bool IsHpiAllFluids
        {
            get { return SourceUserFluid.IsHpiAllFluids; }
        }

        public bool HasThermalCoeffs
        {
            get { return SourceUserFluid.HasThermalCoeffs; }
        }

        public bool HasSteamCoeffs
        {
            get { return SourceUserFluid.HasSteamCoeffs; }
        }

        #endregion

        #region private implementation. Initialization

        /// <summary>
        /// HashSet.Add ignores a point that is already registered, and the Remove below ignores one
        /// that is not registered.
        /// </summary>
        internal void RegisterMeasurementPoint(MeasurementPoint measurementPoint)
        {
            m_MeasurementPoints.Add(measurementPoint);
        }

        internal void UnregisterMeasurementPoint(MeasurementPoint measurementPoint)
        {
            m_MeasurementPoints.Remove(measurementPoint);
        }

        #endregion

        #region private members

        private readonly HashSet<ILogicMeasurementPoint> m_MeasurementPoints;
        private readonly UserFluidsCollection m_UserFluidsCollection;
        private readonly TransmitterUnitSelector m_UnitSelector;

        /// <summary>
        /// For Gas, Liquid, Thermal and Analytic types, all nine values, flags included, are marked
        /// irrelevant. For HpiAll and HpiSingle nothing is changed here, and the rules in
        /// AddAllRules govern the user values.
        /// </summary>
        private void SetHpiUserValuesIrrelevantForNonHpiFluids()
        {
            if (EUserFluidType.HpiAll != UserFluidType && EUserFluidType.HpiSingle != UserFluidType)
            {
                m_ActivateUserAnalyticWorkingPoint.IsIrrelevant = true;
                m_ActivateUserDensityAtBc.IsIrrelevant = true;
                m_ActivateUserFlowCalibrationFactor.IsIrrelevant = true;
                m_UserAnalyticWorkingPoint.IsIrrelevant = true;
                m_UserDensityAtBc.IsIrrelevant = true;
                m_UserFlowCalibrationFactor.IsIrrelevant = true;
                m_AnalyticWorkingPoint.IsIrrelevant = true;
                m_DensityAtBc.IsIrrelevant = true;
                m_FlowCalibrationFactor.IsIrrelevant = true;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first hit wins: IsHpi, IsHpiAllFluids, available
        /// analytic results, thermal coefficients, then gas versus liquid. So a gas with thermal
        /// coefficients is Thermal, and a fluid with both IsHpi and analytic results is HpiSingle.
        /// A null or empty result list does not count as analytic.
        /// </summary>
        private static EUserFluidType GetUserFluidType(IUserFluid userFluid)
        {
            if (userFluid.IsHpi)
                return EUserFluidType.HpiSingle;

            if (userFluid.IsHpiAllFluids)
                return EUserFluidType.HpiAll;

            var analyticResults = userFluid.Analytics.AvailiableResults;
            if (analyticResults != null && analyticResults.Any())
                return EUserFluidType.Analytic;

            if (userFluid.HasThermalCoeffs)
                return EUserFluidType.Thermal;

            return (userFluid.IsGas) ? EUserFluidType.Gas : EUserFluidType.Liquid;
        }



        /// <summary>
        /// Each rule pairs an activation flag with its user value, so that value's relevance
        /// follows the state of its own flag.
        /// </summary>
        private void AddAllRules()
        {
            this.Rule.IfRelevantAndTrue(ActivateUserAnalyticWorkingPoint).SetRelevant(UserAnalyticWorkingPoint);
            this.Rule.IfRelevantAndTrue(ActivateUserDensityAtBc).SetRelevant(UserDensityAtBc);
            this.Rule.IfRelevantAndTrue(ActivateUserFlowCalibrationFactor).SetRelevant(UserFlowCalibrationFactor);
        }

        #endregion

        #region private implementation. Reinitialization

        /// <summary>
        /// The old nine values are taken off the children first, because Initialize creates and
        /// adds nine new objects; without this both sets would be children. Rules built on the old
        /// objects are not rebuilt here; SetDeviceBinding does that at the setup level right after
        /// this call.
        /// </summary>
        internal void Reinitialize(IUserFluid userFluid)
        {
            SourceUserFluid = userFluid;
            RemoveItem(m_ActivateUserAnalyticWorkingPoint);
            RemoveItem(m_ActivateUserDensityAtBc);
            RemoveItem(m_ActivateUserFlowCalibrationFactor);
            RemoveItem(m_AnalyticWorkingPoint);
            RemoveItem(m_DensityAtBc);
            RemoveItem(m_FlowCalibrationFactor);
            RemoveItem(m_UserAnalyticWorkingPoint);
            RemoveItem(m_UserDensityAtBc);
            RemoveItem(m_UserFlowCalibrationFactor);
            Initialize();
        }

        private TransmitterValue m_AnalyticWorkingPoint;
        private TransmitterValue m_DensityAtBc;
        private TransmitterValue m_FlowCalibrationFactor;
        private TransmitterValue m_UserAnalyticWorkingPoint;
        private TransmitterValue m_UserDensityAtBc;
        private TransmitterValue m_UserFlowCalibrationFactor;
        private TransmitterValue<bool> m_ActivateUserAnalyticWorkingPoint;
        private TransmitterValue<bool> m_ActivateUserDensityAtBc;
        private TransmitterValue<bool> m_ActivateUserFlowCalibrationFactor;
        /// <summary>
        /// Used by both constructors and by Reinitialize. Values are built and marked irrelevant
        /// before they are added as children. BoundToDeviceState is set last, and the early return
        /// leaves it NotBound for a fluid that is not bound.
        /// </summary>
        private void Initialize()
        {
            IdType = SourceUserFluid.UserFluidId.Type;
            Id = SourceUserFluid.UserFluidId.Id;
            UserFluidType = GetUserFluidType(SourceUserFluid);

            var hpiFluidSettings = SourceUserFluid.HpiFluidSettings;
            var hpiUserSettings = SourceUserFluid.HpiUserSettings;

            // Flags come from the user settings' active switches. Fluid values come from the fluid
            // settings and user values from the user settings, and all of them share the unit
            // selector.
            m_ActivateUserAnalyticWorkingPoint = new TransmitterValue<bool>(this, Localization.ActivateWorkingPointLocalization, hpiUserSettings.UserAnalyticWorkingPointActive);
            m_ActivateUserDensityAtBc = new TransmitterValue<bool>(this, Localization.ActivateDensityAtBcLocalization, hpiUserSettings.UserDensityAtBCActive);
            m_ActivateUserFlowCalibrationFactor = new TransmitterValue<bool>(this, Localization.ActivateFlowCalibrationLocalization, hpiUserSettings.UserFlowCalibrationFactorActive);
            
            m_AnalyticWorkingPoint = new TransmitterValue(this, Localization.WorkingPointLocalization, m_UnitSelector, hpiFluidSettings.AnalyticWorkingPoint);
            m_DensityAtBc = new TransmitterValue(this, Localization.DensityAtBcLocalization, m_UnitSelector, hpiFluidSettings.DensityAtBC);
            m_FlowCalibrationFactor = new TransmitterValue(this, Localization.FlowCalibrationLocalization, m_UnitSelector, hpiFluidSettings.FlowCalibrationFactor);
            
            m_UserAnalyticWorkingPoint = new TransmitterValue(this, Localization.UserWorkingPointLocalization, m_UnitSelector, hpiUserSettings.AnalyticWorkingPoint);
            m_UserDensityAtBc = new TransmitterValue(this, Localization.UserDensityAtBcLocalization, m_UnitSelector, hpiUserSettings.DensityAtBC);
            m_UserFlowCalibrationFactor = new TransmitterValue(this, Localization.UserFlowCalibrationLocalization, m_UnitSelector, hpiUserSettings.FlowCalibrationFactor);
            
            SetHpiUserValuesIrrelevantForNonHpiFluids();

            AddItem(m_ActivateUserAnalyticWorkingPoint);
            AddItem(m_ActivateUserDensityAtBc);
            AddItem(m_ActivateUserFlowCalibrationFactor);
            AddItem(m_AnalyticWorkingPoint);
            AddItem(m_DensityAtBc);
            AddItem(m_FlowCalibrationFactor);
            AddItem(m_UserAnalyticWorkingPoint);
            AddItem(m_UserDensityAtBc);
            AddItem(m_UserFlowCalibrationFactor);

            if (!SourceUserFluid.IsBoundToFluxus)
            {
                BoundToDeviceState = LordeNo.Contracts.Logic.EBoundToDeviceState.NotBound;
                return;
            }

            var userSubstanceSerialNumber = SourceUserFluid.BoundFluxusSerialNumber;
            // Reads the serial number through the collection, so even a detached wrapper needs a
            // collection here.
            var deviceSerialNumber = m_UserFluidsCollection.SourceSetup.Device.SerialNumber.Value;
            // Comparison ignores case under the invariant culture, so "ab12" and "AB12" give
            // BoundToSameDevice.
            var result = (String.Equals(deviceSerialNumber, userSubstanceSerialNumber, StringComparison.InvariantCultureIgnoreCase));

            BoundToDeviceState = result ? LordeNo.Contracts.Logic.EBoundToDeviceState.BoundToSameDevice : LordeNo.Contracts.Logic.EBoundToDeviceState.BoundToOtherDevice;
        }

        #endregion
    }
}
