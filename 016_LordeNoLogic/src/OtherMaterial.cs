/*
 * Holds the editable fallback properties of a user-defined material: a plastic flag, typical
 * roughness, sound speed and damping. The constructor copies the initial values into private
 * container properties. Initialize then wraps each in a TransmitterValue whose getter and setter
 * delegates work on those properties and whose unit delegate queries the shared unit selector.
 * AddRules adds range checks for sound speed, damping and roughness ahead of the base rules, and
 * Descriptor and Hash report fixed values while ignoring writes.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.Logic
{
	/// <summary>
	/// Reports medium type Material with category Other, and acts as its own descriptor-and-hash
	/// object.
	/// </summary>
	public class OtherMaterial : TransmitterItemContainerBase, ILogicOtherMaterial, IDescriptorAndHash
	{
		#region Constructors

		public OtherMaterial(Contracts.ITransmitterItemContainer container,
		                     LocalizationInfo nameLocalizationInfo,
		                     TransmitterUnitSelector unitSelector,
		                     int id,
		                     bool initialIsPlastic,
		                     double initialRoughness,
		                     double initialSoundSpeed,
		                     double initialDamping)
			: base(container, nameLocalizationInfo, true)
		{
			m_UnitSelector = unitSelector;
			Id = id;

			// Set before Initialize so the getter lambdas created there read these initial values.
			IsPlasticContainer = initialIsPlastic;
			RoughnessContainer = initialRoughness;
			SoundSpeedContainer = initialSoundSpeed;
			DampingContainer = initialDamping;

			// Runs last, once the selector and container properties are in place.
			Initialize();
		}
		#endregion

		#region Properties

		public int Id { get; private set; }

		public ITransmitterValue<bool> IsPlastic { get { return m_IsPlastic; } }
		public ITransmitterValue TypicalRoughness { get { return m_Roughness; } }
		public ITransmitterValue SoundSpeed { get { return m_SoundSpeed; } }
		public ITransmitterValue Damping { get { return m_Damping; } }

		#endregion
		
		#region Methods

		/// <summary>
		/// This class's rules are registered before the base class's.
		/// </summary>
		public override void AddRules()
		{
			AddAllRules();

			base.AddRules();
		}

		#endregion

		#region IMedium Members
		public EMediumType Type { get { return EMediumType.Material; } }

		public EMediumCategory Category { get { return EMediumCategory.Other; } }

		#endregion

		#region IDescriptorAndHash Members

		public IDescriptorAndHash DescriptorAndHash { get { return this; } }

		public ushort Descriptor
		{
			get
			{
				// Computed from Type on each read. Because writes are discarded, it always reads
				// as the default Other descriptor for Material.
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
				// Always zero; assignments are ignored.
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
		/// Flags all four values changed. A new value added in Initialize needs a line here too.
		/// </summary>
		internal void SetIsChanged()
		{
			// Set the value manually, since they are semi-container classes
			// (ViewX classes are the containers).
			m_IsPlastic.IsChanged = true;
			m_Roughness.IsChanged = true;
			m_SoundSpeed.IsChanged = true;
			m_Damping.IsChanged = true;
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
			// The plastic flag is a TransmitterValue<bool> and passes null where the numeric
			// values pass a unit delegate.
			m_IsPlastic = new TransmitterValue <bool> ( this,
			                                          Localization.MaterialFallbackIsPlastic,
			                                          () => IsPlasticContainer,
			                                          SetIsPlastic,
			                                          null);

			// Roughness takes its unit from GPP.Length, damping from GPP.Damping and sound speed
			// from GPP.SoundSpeed, each resolved when its delegate is called.
			m_Roughness = new TransmitterValue ( this,
			                                    Localization.MaterialFallbackRoughness,
			                                    () => RoughnessContainer,
			                                    SetRoughness,
			                                    () => m_UnitSelector.GetUnit(GPP.Length));

			m_Damping = new TransmitterValue (this,
			                                 Localization.MaterialFallbackDamping,
			                                () => DampingContainer,
			                                 SetDamping,
			                                () => m_UnitSelector.GetUnit(GPP.Damping));

			m_SoundSpeed = new TransmitterValue(this,
				                               Localization.MaterialFallbackSoundspeed,
				                               () => SoundSpeedContainer,
				                               SetSoundSpeed,
				                               () => m_UnitSelector.GetUnit(GPP.SoundSpeed));

			#region Adding items to container

			// Items are added in the order plastic, roughness, damping, sound speed, which differs
			// from the order of the properties above.
			AddItem(m_IsPlastic);
			AddItem(m_Roughness);
			AddItem(m_Damping);
			AddItem(m_SoundSpeed);

			#endregion
		}

		#region Set-methods, required by Lib

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetIsPlastic(bool value)
		{			
			// Stores the value as given; limits are checked by the rules, not here.
			IsPlasticContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetRoughness(double value)
		{		
			RoughnessContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetDamping(double value)
		{		
			DampingContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetSoundSpeed(double value)
		{		
			SoundSpeedContainer = value;
		}

		#endregion

		#region Rules

		private void AddAllRules ()
		{
			#region Cyclic

			#endregion

			#region Acyclic

			// Sound speed must lie within 600 and 10000 and roughness within 0 and 0.005, while
			// damping is checked between double.MinValue and double.MaxValue. Each error message
			// is built by a lambda when invoked, using the value's localized name.
			Rule.IfRelevantAndFalse(SoundSpeed, (speed => speed.IsInsideLimits(600, 10000)))
			    .SetError(() => string.Format(LordeNo.Localization.UI.UI.SetupViewToolTipErrorPhysicalLimitsRule, SoundSpeed.LocalizedName), SoundSpeed);

			Rule.IfRelevantAndFalse(Damping, (damping => damping.IsInsideLimits(double.MinValue, double.MaxValue)))
			    .SetError(() => string.Format(LordeNo.Localization.UI.UI.SetupViewToolTipErrorPhysicalLimitsRule, Damping.LocalizedName), Damping);

			Rule.IfRelevantAndFalse(TypicalRoughness, (roughness => roughness.IsInsideLimits(0, 0.005)))
			    .SetError(() => string.Format(LordeNo.Localization.UI.UI.SetupViewToolTipErrorPhysicalLimitsRule, TypicalRoughness.LocalizedName), TypicalRoughness);
			#endregion
		}
		#endregion

		#region Members

		/// <summary>
		/// Read by the unit delegates each time a unit is needed.
		/// </summary>
		private readonly TransmitterUnitSelector m_UnitSelector;

		private TransmitterValue <bool> m_IsPlastic;
		private TransmitterValue m_Roughness;
		private TransmitterValue m_SoundSpeed;
		private TransmitterValue m_Damping;
		#endregion

		#region Uplink items

		/// <summary>
		/// Backing store reached after construction only through the getter lambdas and Set methods
		/// given to the TransmitterValue objects.
		/// </summary>
		private bool IsPlasticContainer { get; set; }
		private double RoughnessContainer { get; set; }
		private double SoundSpeedContainer { get; set; }
		private double DampingContainer { get; set; }

		#endregion
		#endregion
	}
}
