/*
 * Holds the editable fallback properties of a user-defined fluid medium: damping, density, gas
 * compression factor, minimum and maximum sound speed, and viscosity. The constructor stores the
 * initial numbers in private container properties. Initialize then wraps each one in a
 * TransmitterValue whose getter and setter delegates read and write those properties, and whose
 * unit delegate asks the shared unit selector. Measurement points are registered and unregistered
 * through internal methods, and each change recomputes whether any of them has a gas fluid
 * selected, which switches the density unit. AddRules attaches range checks to the six values
 * before the base rules are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Calculation;
using LordeNo.Localization;

namespace LordeNo.Logic
{
	/// <summary>
	/// Reports itself as medium type Fluid with category Other, and serves as its own
	/// descriptor-and-hash object with fixed values that ignore writes.
	/// </summary>
	public class OtherFluid : TransmitterItemContainerBase, ILogicOtherFluid, IDescriptorAndHash
	{
		#region Constructors

		public OtherFluid(Contracts.ITransmitterItemContainer container,
		                  LocalizationInfo nameLocalizationInfo,
		                  TransmitterUnitSelector unitSelector,
		                  int id,
		                  double initialDamping,
		                  double initialDensity,
		                  double initialGasCompFactor,
		                  double initialSoundspeedMax,
		                  double initialSoundspeedMin,
		                  double initialViscosity)
			: base(container, nameLocalizationInfo, true)
		{
			// The unit delegates built in Initialize call this selector each time a unit is
			// requested, not once here.
			m_UnitSelector = unitSelector;
			Id = id;

			// The set must exist before any registration. While it is empty the gas flag stays
			// false and density uses the plain density unit.
			m_MeasurementPoints = new HashSet<ILogicMeasurementPoint>();
			// Initial values go into the container properties before Initialize, so the getter
			// delegates created there read these numbers.
			DampingContainer = initialDamping;
			DensityContainer = initialDensity;
			GasCompressionFactorContainer = initialGasCompFactor;
			SoundSpeedMinContainer = initialSoundspeedMin;
			SoundSpeedMaxContainer = initialSoundspeedMax;
			ViscosityContainer = initialViscosity;
			m_IsGasMeasureActive = false;

			// Must run last in the constructor because it needs the unit selector and container
			// properties already set. It also creates m_FallbackDensity, which
			// UpdateIsGasMeasureActive dereferences.
			Initialize();
		}

		#endregion

		#region Properties

		public int Id { get; private set; }
		/// <summary>
		/// Exposes the live set as IEnumerable, so enumerating it reflects later registrations;
		/// changes go through the internal register and unregister methods.
		/// </summary>
		public IEnumerable<ILogicMeasurementPoint> MeasurementPoints { get { return m_MeasurementPoints; } }

		/// <summary>
		/// The six value properties hand out the TransmitterValue objects built in Initialize,
		/// while the numbers themselves live in the private container properties at the end of the
		/// class.
		/// </summary>
		public ITransmitterValue Damping { get { return m_FallbackDamping; } }

		public ITransmitterValue Density { get { return m_FallbackDensity; } }

		public ITransmitterValue GasCompressionFactor { get { return m_FallbackGasCompressionFactor; }
		}
		public ITransmitterValue SoundSpeedMax { get { return m_FallbackSoundSpeedMax; } }
		public ITransmitterValue SoundSpeedMin { get { return m_FallbackSoundSpeedMin; } }
		public ITransmitterValue Viscocity { get { return m_FallbackViscosity; } }

		#endregion

		#region Methods

		/// <summary>
		/// This class's range rules are registered first, then the base class adds its own.
		/// </summary>
		public override void AddRules()
		{
			AddAllRules();

			base.AddRules();
		}

		#endregion

		#region IMedium Members

		public EMediumType Type { get { return EMediumType.Fluid; } }
		public EMediumCategory Category { get { return EMediumCategory.Other; } }

		#endregion

		#region IDescriptorAndHash Members

		/// <summary>
		/// Returns this object, so code working through the interface reads the same Descriptor and
		/// Hash below.
		/// </summary>
		public IDescriptorAndHash DescriptorAndHash { get { return this; } }

		public ushort Descriptor
		{
			get
			{
				// Recomputed from Type on every read. Because the setter discards writes, this
				// always yields the default Other descriptor for Fluid.
				return (ushort) MediaLibraries.Constants.Descriptor.CreateDefaultOtherDescriptor(Type);
			}
			set
			{
				// Do nothing since this shall not be written!
			}
		}

		public ushort Hash
		{
			get
			{
				// Fixed at zero; the setter discards writes, so any assigned value reads back as
				// zero.
				return 0;
			}
			set
			{
				// Do nothing since this shall not be written!
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Marks all six values changed by hand. Any value added in Initialize must also be added
		/// here, or it will not be flagged with the rest.
		/// </summary>
		internal void SetIsChanged ()
		{
			// Set the value manually, since they are semi-container classes
			// (ViewX classes are the containers).
			m_FallbackDamping.IsChanged = true;
			m_FallbackDensity.IsChanged = true;
			m_FallbackGasCompressionFactor.IsChanged = true;
			m_FallbackSoundSpeedMax.IsChanged = true;
			m_FallbackSoundSpeedMin.IsChanged = true;
			m_FallbackViscosity.IsChanged = true;
		}

		/// <summary>
		/// Provides the possibility to register the given measurement
		/// point. This is required to correctly handle gas measurement
		/// active or not.
		/// </summary>
		/// <remarks>Due to technical limitations this is implemented
		/// instead of relying on events. NOT CHANGE THIS</remarks>
		/// <param name="measurementPoint">Measurement point to
		/// register.</param>
		internal void RegisterMeasurementPoint(MeasurementPoint measurementPoint)
		{
			// Adding a point already in the set leaves the set unchanged, but the gas flag and
			// density unit are still recomputed.
			m_MeasurementPoints.Add(measurementPoint);
			UpdateIsGasMeasureActive();
		}

	    /// <summary>
	    /// Provides the possibility to unregister (i.e. remove)
	    /// the given measurement point. This is required to
	    /// correctly handle gas measurement active or not.
	    /// </summary>
	    /// <remarks>Due to technical limitations this is implemented
	    /// instead of relying on events. NOT CHANGE THIS</remarks>
	    /// <param name="measurementPoint">Measurement point to
	    /// unregister.</param>
	    internal void UnregisterMeasurementPoint ( MeasurementPoint measurementPoint )
		{
			// Removing a point that is not in the set leaves the set unchanged. The gas flag is
			// recomputed either way, so when the last gas point leaves, density switches back to
			// its plain unit.
			m_MeasurementPoints.Remove ( measurementPoint );
			UpdateIsGasMeasureActive();
		}

	    /// <summary>
	    /// The gas flag is recomputed only on register, unregister or this call. When a registered
	    /// point's selected fluid type changes, this must be called to keep the density unit in
	    /// step.
	    /// </summary>
	    internal void UpdateIsGasMeasureActiveFlag()
	    {
	        UpdateIsGasMeasureActive();
	    }

		#endregion

		#region Private Methods

		/// <summary>
		/// Default implementation that creates all items. Created as a
		/// separate method to avoid long constructor and still allowing
		/// invisible controls.
		/// </summary>
		private void Initialize ()
		{
			// Each TransmitterValue gets a localized name, a getter lambda that reads the
			// container property at call time, the matching private setter, and a delegate that
			// yields the unit on demand.
			m_FallbackDamping = new TransmitterValue(this,
				                                    Localization.MediumFallbackDamping,
				                                    () => DampingContainer,
				                                    SetDamping,
				                                    () => m_UnitSelector.GetUnit(GPP.Damping));

			// Density alone uses GetDensityUnit, so its unit can change with the gas flag after
			// construction.
			m_FallbackDensity = new TransmitterValue(this,
				                                    Localization.MediumFallbackDensity,
				                                    () => DensityContainer,
				                                    SetDensity,
				                                    GetDensityUnit);

			m_FallbackGasCompressionFactor = new TransmitterValue(this,
				                                                 Localization.MediumFallbackGasCompressionFactor,
				                                                 () => GasCompressionFactorContainer,
				                                                 SetGasCompFactor,
			                                                 () => m_UnitSelector.GetUnit(GPP.GasCompFactor));

			m_FallbackSoundSpeedMax = new TransmitterValue(this,
				                                              Localization.MediumFallbackSoundspeedMax,
				                                              () => SoundSpeedMaxContainer,
				                                              SetSoundSpeedMax,
				                                              () => m_UnitSelector.GetUnit(GPP.SoundSpeed));

			m_FallbackSoundSpeedMin = new TransmitterValue(this,
				                                              Localization.MediumFallbackSoundspeedMin,
				                                              () => SoundSpeedMinContainer,
				                                              SetSoundSpeedMin,
				                                              () => m_UnitSelector.GetUnit(GPP.SoundSpeed));

			m_FallbackViscosity = new TransmitterValue(this,
				                                          Localization.MediumFallbackViscosity,
				                                          () => ViscosityContainer,
				                                          SetViscocity,
				                                          () => m_UnitSelector.GetUnit(GPP.ViscosityKIN));

			#region Adding items to container

			// Items are handed to the container only after all six have been created above, so no
			// null field is added.
			AddItem(m_FallbackDamping);
			AddItem(m_FallbackDensity);
			AddItem(m_FallbackGasCompressionFactor);
			AddItem(m_FallbackSoundSpeedMax);
			AddItem(m_FallbackSoundSpeedMin);
			AddItem(m_FallbackViscosity);

			#endregion
		}

		/// <summary>
		/// Picks the density unit from the gas flag. With at least one registered point whose
		/// selected fluid is Gas, the selector's DensityForGasMeasure mode is used; otherwise the
		/// GPP.Density unit is used.
		/// </summary>
		private IUnit GetDensityUnit()
		{
			if (m_IsGasMeasureActive)
			{
				return m_UnitSelector.GetUnit(EUnitSelectionMode.DensityForGasMeasure);
			}
			else
			{
				return m_UnitSelector.GetUnit(GPP.Density);
			}
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetDamping(double value)
		{
			// Passed to TransmitterValue as the write delegate. It stores the value without a
			// check, since range checks are left to the rules below.
			DampingContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetDensity(double value)
		{
			DensityContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetGasCompFactor(double value)
		{
			GasCompressionFactorContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetSoundSpeedMax(double value)
		{
			SoundSpeedMaxContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetSoundSpeedMin(double value)
		{
			SoundSpeedMinContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetViscocity(double value)
		{
			ViscosityContainer = value;
		}

		/// <summary>
		/// Any on an empty set yields false. Example: one registered point with a non-gas fluid and
		/// one with Gas gives true, and unregistering the gas point gives false. Each point must
		/// have MeasurementAndFluid and SelectedFluid set, because the chain is followed without
		/// null checks.
		/// </summary>
		private void UpdateIsGasMeasureActive()
		{
			// fluid is gas
			m_IsGasMeasureActive = m_MeasurementPoints.Any(mp => mp.MeasurementAndFluid.SelectedFluid.FluidType.Value == EFluidType.Gas);

			// Setting the flag alone does not change the unit already held. This tells the density
			// value to refresh its units so it can pick up what GetDensityUnit now returns.
			m_FallbackDensity.UpdateUnits();
		}

		#region Rules

		private void AddAllRules ()
		{
			#region Cyclic

			#endregion

			#region Acyclic

			// Each rule checks one value against its limits and attaches an error to that value
			// when the check fails. The message is a lambda, so the format string and localized
			// name are read when it is invoked, not when the rule is added. Damping is checked
			// between double.MinValue and double.MaxValue.
			Rule.IfRelevantAndFalse(Damping, damping => damping.IsInsideLimits(double.MinValue, double.MaxValue))
			    .SetError(() => string.Format(LordeNo.Localization.UI.UI.SetupViewToolTipErrorPhysicalLimitsRule, Damping.LocalizedName), Damping);

			// Viscosity must lie within 0.01 and 30000, both sound speeds within 25 and 3500,
			// density within 0.001 and 20000, and the gas compression factor within 0.001 and 2,
			// with the bounds judged by IsInsideLimits.
			Rule.IfRelevantAndFalse(Viscocity, visc => visc.IsInsideLimits(0.01, 30000))
			    .SetError(() => string.Format(LordeNo.Localization.UI.UI.SetupViewToolTipErrorPhysicalLimitsRule, Viscocity.LocalizedName), Viscocity);

			Rule.IfRelevantAndFalse(SoundSpeedMin, speed => speed.IsInsideLimits(25, 3500))
			    .SetError(() => string.Format(LordeNo.Localization.UI.UI.SetupViewToolTipErrorPhysicalLimitsRule, SoundSpeedMin.LocalizedName), SoundSpeedMin);

			Rule.IfRelevantAndFalse(SoundSpeedMax, speed => speed.IsInsideLimits(25, 3500))
			    .SetError(() => string.Format(LordeNo.Localization.UI.UI.SetupViewToolTipErrorPhysicalLimitsRule, SoundSpeedMax.LocalizedName), SoundSpeedMax);

			Rule.IfRelevantAndFalse(Density, density => density.IsInsideLimits(0.001, 20000))
			    .SetError(() => string.Format(LordeNo.Localization.UI.UI.SetupViewToolTipErrorPhysicalLimitsRule, Density.LocalizedName), Density);

			Rule.IfRelevantAndFalse(GasCompressionFactor, factor => factor.IsInsideLimits(0.001, 2))
			    .SetError(() => string.Format(LordeNo.Localization.UI.UI.SetupViewToolTipErrorPhysicalLimitsRule, GasCompressionFactor.LocalizedName), GasCompressionFactor);

			#endregion
		}
		#endregion

		#region Members

		/// <summary>
		/// Shared unit source for the unit delegates; being readonly, the lambdas built in
		/// Initialize always reach the same selector.
		/// </summary>
		private readonly TransmitterUnitSelector m_UnitSelector;

		private readonly HashSet<ILogicMeasurementPoint> m_MeasurementPoints;
		/// <summary>
		/// True when any registered point's selected fluid is Gas. It starts false and after
		/// construction is set only by UpdateIsGasMeasureActive.
		/// </summary>
		private bool m_IsGasMeasureActive;

		#endregion

		#region Fallback

		// Fallback values
		private TransmitterValue m_FallbackDamping;
		private TransmitterValue m_FallbackDensity;
		private TransmitterValue m_FallbackGasCompressionFactor;
		private TransmitterValue m_FallbackSoundSpeedMax;
		private TransmitterValue m_FallbackSoundSpeedMin;
		private TransmitterValue m_FallbackViscosity;

		#endregion

		#region Uplink items

		/// <summary>
		/// Backing store for the six values. After construction, only the getter lambdas and setter
		/// methods passed to each TransmitterValue touch them.
		/// </summary>
		private double DampingContainer { get; set; }
		private double DensityContainer { get; set; }
		private double GasCompressionFactorContainer { get; set; }
		private double SoundSpeedMaxContainer { get; set; }
		private double SoundSpeedMinContainer { get; set; }
		private double ViscosityContainer { get; set; }

		#endregion
		#endregion
	}
}
