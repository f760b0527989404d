/*
 * Keeps a coat's material choice in step between a list of selectable materials and the material
 * facade's transmitter values. The list is rebuilt from the measurement point's other-material
 * definitions, the task's known library materials, user materials, and an optional unknown entry
 * made from facade values. Selecting a material writes descriptor, hash, property bits, roughness,
 * damping and sound speed into the facade. Synchronization, or the descriptor becoming relevant
 * again, goes the other way: facade values are matched against the list or a new entry is created.
 * While an other material is selected, handlers on its four values copy edits into the facade, and
 * they are removed before the selection changes.
 */
namespace LordeNo.Logic
{
	using System.Collections.Generic;
	using System.Linq;
	using GardeVik.Tools.TraceLog;
	using LordeNo.Contracts.Common;
	using LordeNo.Contracts.Logic;
	using LordeNo.DataSource.Common;
	using LordeNo.MediaLibraries;

	internal class Material : TransmitterItemContainerBase, ILogicMaterial, IEditState
	{
		private static readonly Source s_Log = new Source("Logic.Material");

		private readonly CoatFacade m_Coat;
		private readonly MeasurementPoint m_MeasurementPoint;
		private readonly MaterialFacade m_MaterialFacade;
		private readonly ILogicDeviceMaterials m_DeviceMaterials;
		/// <summary>
		/// Cleared and refilled in place by UpdateAvailableMaterialsList, so the AvailableMaterials
		/// enumerable always shows the latest content. Each rebuild creates new wrapper objects,
		/// which is why the selection is re-resolved afterwards by other-material id or by
		/// descriptor and hash.
		/// </summary>
		private List<ILogicSelectableMaterial> m_AvailableMaterials;

		private ILogicSelectableMaterial m_SelectedMaterial;
		/// <summary>
		/// Set only when the facade's descriptor and hash match no list entry. Once set, it heads
		/// every rebuilt list, and SelectMaterial takes damping and sound speed from it when an
		/// Unknown-category entry is chosen.
		/// </summary>
		private UnknownSelectableMaterial m_UnknownMaterial;

		public Material(CoatFacade container, MeasurementPoint measurementPoint, MaterialFacade materialFacade, ILogicDeviceMaterials deviceMaterials)
			: base(container)
		{
			m_Coat = container;
			m_MeasurementPoint = measurementPoint;
			// Keeps the list in step with added or removed definitions; DestroyItems removes this
			// subscription again.
			m_MeasurementPoint.LogicDefinitions.MaterialDefinitions.OtherMaterialsChanged +=
				OtherMaterialsChanged;
			m_MaterialFacade = materialFacade;
			m_DeviceMaterials = deviceMaterials;
			// Must come after the fields are assigned, because building the list reads
			// m_MeasurementPoint and m_DeviceMaterials.
			Initialize();
		}

		#region ILogicMaterial Members

		public ITransmitterValue<ushort> SelectedMaterialDescriptor
		{
			get { return m_MaterialFacade.MaterialDescriptor; }
		}

		public ITransmitterValue<string> SelectedMaterialName
		{
			get { return m_MaterialFacade.MaterialName; }
		}

		public ITransmitterValue<double> SelectedMaterialSoundspeed
		{
			get { return m_MaterialFacade.SoundSpeed; }
		}

		public ILogicSelectableMaterial SelectedMaterial
		{
			get { return m_SelectedMaterial; }
			// Goes through SelectMaterial so the facade is written too; the value must be non-null
			// because its DescriptorAndHash is read there.
			set { SelectMaterial(value); }
		}

		public IEnumerable<ILogicSelectableMaterial> AvailableMaterials
		{
			get { return m_AvailableMaterials; }
		}

		public void CreateNewOtherMaterial()
		{
			OtherMaterial newOtherMaterial;
			MaterialDefinitions otherMaterialDefinitions = m_MeasurementPoint.LogicDefinitions.MaterialDefinitions;
			// An already selected other material is duplicated as is; any other selection seeds a
			// new definition from its plastic flag and roughness plus fallback sound speed and
			// damping. If the fallback lookup fails, a default definition is added instead.
			// m_SelectedMaterial must be non-null here.
			if (m_SelectedMaterial.Category == EMediumCategory.Other)
			{
				newOtherMaterial = otherMaterialDefinitions.Add(m_SelectedMaterial.OtherMaterial);
			}
			else
			{
				IMaterialFallbackValues fallbackValues = GetFallbackValues();
				newOtherMaterial = fallbackValues == null
					? otherMaterialDefinitions.Add()
					: otherMaterialDefinitions.Add(m_SelectedMaterial.IsPlastic, m_SelectedMaterial.TypicalRoughness, fallbackValues.SoundSpeed, fallbackValues.Damping);
			}
			newOtherMaterial.SetIsChanged();
			// First relies on the list already holding a wrapper for the new id, as the
			// OtherMaterialsChanged rebuild provides; if no entry matches, it throws
			// InvalidOperationException.
			ILogicSelectableMaterial newSelectableMaterial =
				AvailableMaterials.First(oneElem =>
					(oneElem.Category == EMediumCategory.Other) &&
					(oneElem.OtherMaterial.Id == newOtherMaterial.Id));
			SelectMaterial(newSelectableMaterial);
		}

		public event System.EventHandler SelectedMaterialChanged;
		public event System.EventHandler AvailableMaterialsChanged;

		#endregion

		/// <summary>
		/// Re-derives the selection from the facade before the base notification runs, so listeners
		/// of both see the same state; this is skipped while the coat is disabled.
		/// </summary>
		public override void Synchronized()
		{
			InitializeSelectedMaterial(false);
			base.Synchronized();
		}

		/// <summary>
		/// Detaches from the definitions and from the selected other material so that no further
		/// events reach this object.
		/// </summary>
		public override void DestroyItems()
		{
			m_MeasurementPoint.LogicDefinitions.MaterialDefinitions.OtherMaterialsChanged -=
				OtherMaterialsChanged;
			UnregisterSelectedOtherMaterialChanges();
			base.DestroyItems();
		}

		internal void UpdateMaterialsList()
		{
			UpdateAvailableMaterialsList();
		}

		private void OtherMaterialsChanged(object sender, System.EventArgs args)
		{
			UpdateAvailableMaterialsList();
		}

		/// <summary>
		/// When the descriptor turns irrelevant, the selection is kept and only listeners are
		/// notified. When it becomes relevant again, the selection is re-derived from the facade
		/// and passes true so the disabled-coat check does not stop it.
		/// </summary>
		private void SelectedMaterialDescriptor_IrrelevantChanged(object sender, System.EventArgs e)
		{
			if (SelectedMaterialDescriptor.IsIrrelevant)
			{
				if (m_SelectedMaterial != null)
					SignalSelectedMaterialChanged();
			}
			else
				InitializeSelectedMaterial(true);
		}

		#region Reaction to OtherMaterial Change

		/// <summary>
		/// Runs for edits to any of the four subscribed values and copies property bits, roughness,
		/// damping and sound speed from the selected other material into the facade.
		/// </summary>
		private void SelectedOtherMaterialValueChanged(object sender, System.EventArgs e)
		{
			if ((m_SelectedMaterial == null) || (m_SelectedMaterial.Category != EMediumCategory.Other))
				return;
		
			ILogicOtherMaterial otherMaterial = m_SelectedMaterial.OtherMaterial;
			m_MaterialFacade.PropertyBits.Value = Constants.Material.CreatePropertyBits(m_SelectedMaterial);
			m_MaterialFacade.TypicalRoughness.Value = m_SelectedMaterial.TypicalRoughness;
			m_MaterialFacade.Damping.Value = otherMaterial.Damping.ValueInDefaultUnit;
			m_MaterialFacade.SoundSpeed.Value = otherMaterial.SoundSpeed.ValueInDefaultUnit;
		}

		#endregion

		private void Initialize()
		{
			m_AvailableMaterials = new List<ILogicSelectableMaterial>();
			UpdateAvailableMaterialsList();
			// Subscribed after the first list build. m_SelectedMaterial stays null until
			// InitializeSelectedMaterial or SelectMaterial runs.
			SelectedMaterialDescriptor.IrrelevantChanged += SelectedMaterialDescriptor_IrrelevantChanged;
		}

		private void InitializeSelectedMaterial(bool coatLayerWasJustEnabled)
		{
			// Only the irrelevant-to-relevant path passes true; Synchronized leaves the selection
			// alone while the coat is disabled.
			if (!coatLayerWasJustEnabled && !m_Coat.IsEnabled.Value)
				return;
			MaterialDefinitions otherMaterials = m_MeasurementPoint.LogicDefinitions.MaterialDefinitions;
			EMediumCategory category = Constants.Descriptor.GetMediumCategory(m_MaterialFacade);
			ILogicSelectableMaterial newSelectedMaterial = null;
			ushort descriptor = m_MaterialFacade.MaterialDescriptor.Value;
			ushort hash = m_MaterialFacade.MaterialHash.Value;
			bool isPlastic = Constants.Material.IsPlastic(m_MaterialFacade.PropertyBits.Value);
			double typicalRoughness = m_MaterialFacade.TypicalRoughness.Value;
			double damping = m_MaterialFacade.Damping.Value;
			double soundSpeed = m_MaterialFacade.SoundSpeed.Value;
			if (category == EMediumCategory.Other)
			{
				//This is a little bit lazy: we try to find an existing other material
				var materialKnowWellEnough =
					from oneElem in m_AvailableMaterials
					where (oneElem.Category == EMediumCategory.Other)
					select oneElem;
				// Requires an exact match of the plastic flag and all three doubles; CompareTo
				// returns 0 only for equal values. For example, facade roughness 0.1 against a
				// definition holding 0.1000001 does not match, so a new definition is added below.
				foreach (ILogicSelectableMaterial availableMaterial in materialKnowWellEnough)
				{
					if (availableMaterial.OtherMaterial.IsPlastic.Value != isPlastic)
						continue;
					double formerTypicalRoughness = availableMaterial.OtherMaterial.TypicalRoughness.ValueInDefaultUnit;
					if (formerTypicalRoughness.CompareTo(typicalRoughness) != 0)
						continue;
					double formerDamping = availableMaterial.OtherMaterial.Damping.ValueInDefaultUnit;
					if (formerDamping.CompareTo(damping) != 0)
						continue;
					double formerSoundSpeed = availableMaterial.OtherMaterial.SoundSpeed.ValueInDefaultUnit;
					if (formerSoundSpeed.CompareTo(soundSpeed) != 0)
						continue;
					newSelectedMaterial = availableMaterial;
					break;
				}
				//None was found; lets create one
				if (newSelectedMaterial == null)
				{
					// Same lookup pattern as CreateNewOtherMaterial: the new id must already
					// appear in the rebuilt list, or First throws.
					OtherMaterial newOtherMaterial = otherMaterials.Add(isPlastic, typicalRoughness, soundSpeed, damping);
					newSelectedMaterial =
						AvailableMaterials.First(oneElem =>
							(oneElem.Category == EMediumCategory.Other) &&
							(oneElem.OtherMaterial.Id == newOtherMaterial.Id));
				}
			}
			else
			{
				// Library, user and unknown entries are identified by the descriptor and hash
				// pair, not by their values.
				newSelectedMaterial =
					m_AvailableMaterials.FirstOrDefault(
						oneElem => oneElem.DescriptorAndHash.IsEqual(descriptor, hash));
				if (newSelectedMaterial == null)
				{
					// Keeps the facade's values so this entry can be reselected later with its own
					// damping and sound speed. The rebuild that follows puts it at the head of the
					// list.
					m_UnknownMaterial = new UnknownSelectableMaterial(
						descriptor, hash, m_MaterialFacade.PropertyBits.Value,
						typicalRoughness, damping, soundSpeed);
					UpdateAvailableMaterialsList();
					newSelectedMaterial = m_UnknownMaterial;
				}
			}
			// The old selection must be detached first, or edits to its other material would keep
			// overwriting the facade.
			UnregisterSelectedOtherMaterialChanges();
			m_SelectedMaterial = newSelectedMaterial;
			if (m_SelectedMaterial.Category == EMediumCategory.Other)
				RegisterSelectedOtherMaterialChanges();
			SignalSelectedMaterialChanged();
		}

		private IMaterialFallbackValues GetFallbackValues()
		{
			try
			{
				// For a wrapper around a user material, fallback values are computed from that
				// user material's source material rather than from the wrapper. Any exception is
				// logged and turned into null, and callers then use defaults or zero.
				ILibraryMaterial libraryMaterial = m_SelectedMaterial;
				LogicSelectableMaterial logicSelectableMaterial = m_SelectedMaterial as LogicSelectableMaterial;
				if (logicSelectableMaterial != null)
				{
					UserMaterial userMaterial = logicSelectableMaterial.UserMaterial;
					if (userMaterial != null)
					{
						libraryMaterial = userMaterial.SourceUserMaterial;
					}
				}
				IMaterialFallbackValues fallbackValues = m_MeasurementPoint.FallbackValuesCalculation.GetFallbackValuesForMaterial(libraryMaterial, m_MeasurementPoint.MeasurementAndFluid.WorkingPoint.Temperature.ValueInDefaultUnit);
				return fallbackValues;
			}
			catch (System.Exception ex)
			{
				s_Log.LogError(string.Format("GetFallbackValues - GetFallbackValuesForMaterial failed with exception {0}", ex));
				return null;
			}
		}

		private void UpdateAvailableMaterialsList()
		{
			MaterialDefinitions otherMaterials = m_MeasurementPoint.LogicDefinitions.MaterialDefinitions;
			// The rebuild order is unknown entry, then other-material definitions, then library
			// and user materials.
			m_AvailableMaterials.Clear();
			if (m_UnknownMaterial != null)
				m_AvailableMaterials.Add(m_UnknownMaterial);
			foreach (ILogicOtherMaterial oneOtherMaterial in otherMaterials.OtherMaterials)
			{
				ILogicSelectableMaterial newMaterial = new LogicSelectableMaterial(oneOtherMaterial);
				m_AvailableMaterials.Add(newMaterial);
			}
			// Each library material is cast to IMedium to read its descriptor, and the cast throws
			// InvalidCastException for any entry that does not implement it.
			List<ILibraryMaterial> listLibMats = m_MeasurementPoint.GetMeasurementTask.MediaDefinitions.Materials.Where(m => Constants.Descriptor.GetMediumCategory(((IMedium)m).DescriptorAndHash.Descriptor) == EMediumCategory.Known).ToList();
			listLibMats.AddRange(m_MeasurementPoint.UserMaterials);
			foreach (ILibraryMaterial libraryMaterial in listLibMats)
			{
				// Known-category materials are dropped unless the device lists their descriptor;
				// other categories pass through unchanged.
				if (libraryMaterial.Category == EMediumCategory.Known &&
					m_DeviceMaterials.DeviceMaterials.All(oneElem => oneElem.Descriptor != libraryMaterial.DescriptorAndHash.Descriptor))
					continue;

				ILogicSelectableMaterial newMaterial = new LogicSelectableMaterial(libraryMaterial);
				m_AvailableMaterials.Add(newMaterial);
			}
			// Raised before the selection is re-resolved, so handlers may still see the previous
			// wrapper in SelectedMaterial.
			SignalAvailableMaterialsChanged();
			if (m_SelectedMaterial == null)
				return;
			// The selection is rebound to the new wrapper with the same other-material id. If that
			// definition is gone, the selection is cleared and the method returns at once.
			if (m_SelectedMaterial.Category == EMediumCategory.Other)
			{
				ILogicSelectableMaterial existingMaterial = m_AvailableMaterials.FirstOrDefault(oneElem => 
					(oneElem.Category == EMediumCategory.Other) && (oneElem.OtherMaterial.Id == m_SelectedMaterial.OtherMaterial.Id));
				if (existingMaterial != null)
					m_SelectedMaterial = existingMaterial;
				else
				{
					m_SelectedMaterial = null;
					return;
				}
			}
			else
			{
				// The selection is rebound by descriptor and hash, or cleared if no entry matches;
				// listeners are notified in both cases.
				ILogicSelectableMaterial existingMaterial = m_AvailableMaterials.FirstOrDefault(oneElem => oneElem.DescriptorAndHash.IsEqual(m_SelectedMaterial.DescriptorAndHash));
				if (existingMaterial != null)
					m_SelectedMaterial = existingMaterial;
				else
				{
					m_SelectedMaterial = null;
				}
			}
			SignalSelectedMaterialChanged();
		}

		private void SelectMaterial(ILogicSelectableMaterial newSelectedMaterial)
		{
			UnregisterSelectedOtherMaterialChanges();
			m_SelectedMaterial = newSelectedMaterial;
			// Listeners are notified before the facade writes below, so during the event the
			// facade still holds the previous material's values.
			SignalSelectedMaterialChanged();
			m_MaterialFacade.MaterialDescriptor.Value = m_SelectedMaterial.DescriptorAndHash.Descriptor;
			m_MaterialFacade.MaterialHash.Value = m_SelectedMaterial.DescriptorAndHash.Hash;
			m_MaterialFacade.PropertyBits.Value = Constants.Material.CreatePropertyBits(m_SelectedMaterial);
			m_MaterialFacade.TypicalRoughness.Value = m_SelectedMaterial.TypicalRoughness;

			if (m_SelectedMaterial.Category == EMediumCategory.Unknown)
			{
				// Without a stored unknown entry, damping and sound speed keep their previous
				// facade values.
				if (m_UnknownMaterial == null)
					return;
				m_MaterialFacade.Damping.Value = m_UnknownMaterial.Damping;
				m_MaterialFacade.SoundSpeed.Value = m_UnknownMaterial.SoundSpeed;
			}
			else if (m_SelectedMaterial.Category == EMediumCategory.Other)
			{
				ILogicOtherMaterial otherMaterial = m_SelectedMaterial.OtherMaterial;
				m_MaterialFacade.Damping.Value = otherMaterial.Damping.ValueInDefaultUnit;
				m_MaterialFacade.SoundSpeed.Value = otherMaterial.SoundSpeed.ValueInDefaultUnit;
				RegisterSelectedOtherMaterialChanges();
			}
			else
			{
				// Known and user materials take damping and sound speed from the fallback
				// calculation, and both become 0 when it fails.
				IMaterialFallbackValues fallbackValues = GetFallbackValues();
				m_MaterialFacade.Damping.Value = fallbackValues != null ? fallbackValues.Damping : 0;
				m_MaterialFacade.SoundSpeed.Value = fallbackValues != null ? fallbackValues.SoundSpeed : 0;
			}
		}

		private void RegisterSelectedOtherMaterialChanges()
		{
			// The guard lets either method be called with any selection. They must run against the
			// same selected material so that each subscription is removed.
			if (m_SelectedMaterial == null || m_SelectedMaterial.Category != EMediumCategory.Other)
				return;
			ILogicOtherMaterial otherMaterial = m_SelectedMaterial.OtherMaterial;
			otherMaterial.IsPlastic.ValueChanged += SelectedOtherMaterialValueChanged;
			otherMaterial.TypicalRoughness.ValueChanged += SelectedOtherMaterialValueChanged;
			otherMaterial.SoundSpeed.ValueChanged += SelectedOtherMaterialValueChanged;
			otherMaterial.Damping.ValueChanged += SelectedOtherMaterialValueChanged;
		}

		private void UnregisterSelectedOtherMaterialChanges()
		{
			if (m_SelectedMaterial == null || m_SelectedMaterial.Category != EMediumCategory.Other)
				return;
			ILogicOtherMaterial otherMaterial = m_SelectedMaterial.OtherMaterial;
			otherMaterial.IsPlastic.ValueChanged -= SelectedOtherMaterialValueChanged;
			otherMaterial.TypicalRoughness.ValueChanged -= SelectedOtherMaterialValueChanged;
			otherMaterial.SoundSpeed.ValueChanged -= SelectedOtherMaterialValueChanged;
			otherMaterial.Damping.ValueChanged -= SelectedOtherMaterialValueChanged;
		}

		private void SignalSelectedMaterialChanged()
		{
			// The delegate is copied to a local first, so a handler removed between the null check
			// and the call cannot cause a NullReferenceException.
			var eventHandler = SelectedMaterialChanged;
			if (eventHandler == null)
				return;
			eventHandler(this, System.EventArgs.Empty);
		}

		private void SignalAvailableMaterialsChanged()
		{
			var eventHandler = AvailableMaterialsChanged;
			if (eventHandler == null)
				return;
			eventHandler(this, System.EventArgs.Empty);
		}
	}
}
