/*
 * Presents the materials from an ILogicMaterial as a selectable list, with names supplied by an
 * ILogicCoat. The constructor builds the entries, matches the current material and subscribes to
 * the logic's change events. Picking an entry writes it back to the logic, and the change events
 * refresh the list and the selection. The first entry always has no material and stands for
 * creating a new other material.
 */
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
  public class MaterialEnumValue : CommonValue
  {
    public MaterialEnumValue(ILogicCoat coat, ILogicSelectableMaterial material)
      : base(coat.GetMaterialName(material), material)
    {
    }

    /// <summary>
    /// Reads back the object passed to the base constructor; it is null for the blank first entry.
    /// </summary>
    public ILogicSelectableMaterial Material { get { return (ILogicSelectableMaterial)ItemValue; } }
  }

  public class TransmitterValueMaterialEnumViewModel : TransmitterValueViewModelBase<ushort>
  {
    #region Fields

    private readonly ILogicMaterial m_Material;
    private readonly ILogicCoat m_Coat;
    private ObservableCollection<MaterialEnumValue> m_EnumValues;
    private MaterialEnumValue m_SelectedValue;
    #endregion

    #region Constructors

    public TransmitterValueMaterialEnumViewModel(ILogicMaterial material, ILogicCoat coat)
      : base(material.SelectedMaterialDescriptor)
    {
      m_Coat = coat;
      m_Material = material;

      Localization = new TransmitterLocalization();

      InitializeMaterials();
      SelectCurrentMaterial();
      Subscribe();
    }


    /// <summary>
    /// Instances made this way have no logic objects, no wrapped value and no event subscriptions.
    /// </summary>
    [System.Obsolete("For WPF XAML Binding only")]
    public TransmitterValueMaterialEnumViewModel()
      : base(null)
    {
    }
    #endregion Constructors

    #region Properties
    public TransmitterLocalization Localization { get; private set; }

    public MaterialEnumValue SelectedValue
    {
      get { return m_SelectedValue; }
      set
      {
        if (value == null)
          return;

        // The blank entry asks the logic for a new other material; only SelectCurrentMaterial
        // updates m_SelectedValue itself.
        if (value.Material != null)
          m_Material.SelectedMaterial = value.Material;
        else
          m_Material.CreateNewOtherMaterial();
      }
    }

    /// <summary>
    /// simple or complex binding
    /// </summary>
    public ObservableCollection<MaterialEnumValue> EnumValues
    {
      get { return m_EnumValues; }
      private set
      {
        if (value == m_EnumValues)
          return;
        m_EnumValues = value;
        OnPropertyChanged(() => EnumValues);
      }
    }

    #endregion

    #region Methods

    private void AvailableMaterialsChanged(object sender, System.EventArgs args)
    {
      InitializeMaterials();
      // A new material list must be rebuilt before the selection is matched, because the old
      // entries are discarded.
      SelectCurrentMaterial();
    }

    private void SelectedMaterialChanged(object sender, System.EventArgs args)
    {
      SelectCurrentMaterial();
    }

    internal override void UnsubscribeEvents()
    {
      Unsubscribe();
      base.UnsubscribeEvents();
    }

    private void Subscribe()
    {
      // Detaching first keeps a repeated call from attaching the handlers twice.
      Unsubscribe();
      m_Material.SelectedMaterialChanged += SelectedMaterialChanged;
      m_Material.AvailableMaterialsChanged += AvailableMaterialsChanged;
    }

    private void Unsubscribe()
    {
      m_Material.SelectedMaterialChanged -= SelectedMaterialChanged;
      m_Material.AvailableMaterialsChanged -= AvailableMaterialsChanged;
    }

    private void InitializeMaterials()
    {
      var materials = new ObservableCollection<MaterialEnumValue>();
      materials.Add(new MaterialEnumValue(m_Coat, null));
      foreach (var material in m_Material.AvailableMaterials)
      {
        materials.Add(new MaterialEnumValue(m_Coat, material));
      }

      EnumValues = materials;
    }

    private void SelectCurrentMaterial()
    {
      // Matches by reference against the logic's material; a null selected material matches the
      // blank first entry.
      m_SelectedValue = EnumValues.FirstOrDefault(oneElem => oneElem.Material == m_Material.SelectedMaterial);
      OnPropertyChanged(() => SelectedValue);
    }
    #endregion Methods

    #region Overrides of TransmitterValueEnumViewModel
    /// <summary>
    /// only to be used locally within the Item, or together with the method TransmitValue()
    /// </summary>
    public override ushort Value { get; set; }
    #endregion
  }

}
