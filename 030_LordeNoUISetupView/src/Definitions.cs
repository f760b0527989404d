/*
 * Builds a flat, read-only list of definition rows for display: one row per built-in or
 * user-defined material, built-in or user-defined fluid, and built-in transducer, each row with a
 * name, a type and measurement point names. DefinitionData is a single row. Its name comes either
 * from a live user medium or from a fixed string. DefinitionsViewModel fills the list through
 * TransmitterHelper factory calls. It rebuilds the list when the user fluid or user material lists
 * raise their change events, when UpdateDefinitions is called, or when Update finds the
 * definitions flagged as changed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.UI;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
	public class DefinitionData
	{
		private readonly string m_Name;
		private readonly ILogicUserMedium m_UserMedium;

		/// <summary>
		/// Row for a user-defined medium. m_Name stays null, so Name always goes through the
		/// medium.
		/// </summary>
		public DefinitionData(ILogicUserMedium userMedium, string type, IEnumerable<string> measurementPoints)
		{
			m_UserMedium = userMedium;
			Type = type;
			MeasurementPointNames = new ObservableCollection<string>(measurementPoints);
		}

		public DefinitionData(string name, string type, IEnumerable<string> measurementPoints)
		{
			m_Name = name;
			Type = type;
			MeasurementPointNames = new ObservableCollection<string>(measurementPoints);
		}

		/// <summary>
		/// The user medium takes precedence, and its name is read on every get. A rename of the
		/// medium therefore shows the next time Name is read, without rebuilding the row.
		/// </summary>
		public string Name
		{
			get
			{
				if (m_UserMedium != null)
				{
					return m_UserMedium.Name;
				}

				return m_Name;
			}

		}
		public string Type { get; private set; }

		public ObservableCollection<string> MeasurementPointNames { get; private set; }
	}

	public class DefinitionsViewModel : ViewModelBase
	{
		private readonly ObservableCollection<DefinitionData> m_DefinitionsData;
		private readonly ILogicDefinitions m_Definitions;

		private readonly ILogicMeasurementTasks m_Tasks;

		/// <summary>
		/// Both handlers are attached before the first fill. A change to user fluids or user
		/// materials after construction then rebuilds the list.
		/// </summary>
		public DefinitionsViewModel(ILogicDefinitions definitions, ILogicMeasurementTasks tasks)
			: base(string.Empty)
		{
			m_Definitions = definitions;
			m_Definitions.Fluids.UserFluidsChanged += OnSubstanceChanged;
			m_Definitions.Materials.UserMaterialsChanged += OnSubstanceChanged;

			m_Tasks = tasks;

			Localization = new TransmitterLocalization();

			m_DefinitionsData = new ObservableCollection<DefinitionData>();

			AddDefinitions();
		}

	    private void OnSubstanceChanged(object sender, System.EventArgs eventArgs)
	    {
	        UpdateDefinitions();
	    }

	    public TransmitterLocalization Localization { get; private set; }

		public ObservableCollection<DefinitionData> DefinitionsData
		{
			get
			{
				return m_DefinitionsData;
			}
		}

		/// <summary>
		/// Rebuilds only when the logic layer reports IsChanged. UpdateDefinitions below rebuilds
		/// without that check.
		/// </summary>
		public void Update()
		{
			if (!m_Definitions.IsChanged)
			{
				return;
			}

			AddDefinitions();
		}

	    public void UpdateDefinitions()
	    {
	        AddDefinitions();
	    }

		/// <summary>
		/// Clears and refills the whole list in a fixed order: other materials, user materials,
		/// other fluids, user fluids, then other transducers. Only the material and transducer rows
		/// receive m_Tasks; fluid rows are built without it. DefinitionsData is announced once,
		/// after the last add.
		/// </summary>
		private void AddDefinitions()
		{
			m_DefinitionsData.Clear();

			foreach (var otherMaterial in m_Definitions.Materials.OtherMaterials)
			{
				var data = TransmitterHelper.CreateOtherMaterialDefinitionData(otherMaterial, m_Tasks);
				m_DefinitionsData.Add(data);
			}

			foreach (var userMaterial in m_Definitions.Materials.UserMaterials.UserMaterials)
			{
				var data = TransmitterHelper.CreateUserMaterialDefinitionData(userMaterial, m_Tasks);
				m_DefinitionsData.Add(data);
			}

			foreach (var otherFluid in m_Definitions.Fluids.OtherFluids)
			{
				var data = TransmitterHelper.CreateOtherFluidDefinitionData(otherFluid);
				m_DefinitionsData.Add(data);
			}

			foreach (var userFluid in m_Definitions.Fluids.UserFluids.UserFluids)
			{
				var data = TransmitterHelper.CreateUserFluidDefinitionData(userFluid);
				m_DefinitionsData.Add(data);
			}

			foreach (var otherTransducer in m_Definitions.Transducers.OtherTransducers)
			{
				var data = TransmitterHelper.CreateTransducerDefinitionData(otherTransducer, m_Tasks);
				m_DefinitionsData.Add(data);
			}

			OnPropertyChanged(() => DefinitionsData);
		}
	}
}
