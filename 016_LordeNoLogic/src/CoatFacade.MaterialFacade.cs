/*
 * Presents a set of material proxies as one group of value facades for descriptor, hash, name,
 * property bits, typical roughness, damping and sound speed, each built over the shared proxy
 * collection. When the descriptor or hash facade reports a change, the name is looked up from both
 * values and the user material list, then written to the name facade, so the name follows the
 * pair. The constructor runs Initialize, which creates the facades, registers them as items and
 * only then subscribes. DestroyItems drops the subscriptions before the base teardown.
 */
namespace LordeNo.Logic
{
  using System.Collections.Generic;
  using System.Linq;
  using LordeNo.Contracts;
  using LordeNo.Contracts.Common;
  using LordeNo.Contracts.Logic;

  internal class MaterialFacade : TransmitterItemFacadeContainerBase<MaterialProxy>, IDescriptorAndHash
  {
    /// <summary>
    /// User-defined materials, passed to the name lookup together with the descriptor and hash.
    /// </summary>
    private readonly IEnumerable<ILogicUserMaterial> m_UserMaterials;

    public MaterialFacade(CoatFacade container, LocalizationInfo nameLocalizationInfo, IEnumerable<MaterialProxy> proxies, IEnumerable<ILogicUserMaterial> userMaterials)
      : base(container, proxies, nameLocalizationInfo)
    {
      m_UserMaterials = userMaterials;
      Initialize();
    }

    internal TransmitterValueCollectionFacade<MaterialProxy, string> MaterialName { get; private set; }

    internal TransmitterValueCollectionFacade<MaterialProxy, ushort> MaterialDescriptor { get; private set; }

    internal TransmitterValueCollectionFacade<MaterialProxy, ushort> MaterialHash { get; private set; }

    internal TransmitterValueCollectionFacade<MaterialProxy, uint> PropertyBits { get; private set; }

    internal TransmitterValueCollectionFacade<MaterialProxy, double> TypicalRoughness { get; private set; }

    internal TransmitterValueCollectionFacade<MaterialProxy, double> Damping { get; private set; }

    internal TransmitterValueCollectionFacade<MaterialProxy, double> SoundSpeed { get; private set; }

    public override void DestroyItems()
    {
      // The handlers are removed before the base destroys the items they are attached to.
      Unsubscribe();
      base.DestroyItems();
    }

    public ushort Descriptor
    {
      get { return MaterialDescriptor.Value; }
      set { }
    }

    public ushort Hash
    {
      get { return MaterialHash.Value; }
      set { }
    }

    private void OnMaterialChanged(object sender, System.EventArgs e)
    {
      // Only the first proxy's descriptor and hash feed the lookup; with no proxies the name is
      // left unchanged.
      var proxy = ProxyCollection.FirstOrDefault();
      if (proxy == null) return;

      var materialDescriptor = proxy.MaterialDescriptor.Value;
      var materialHash = proxy.MaterialHash.Value;
      var materialName = Helpers.GetMaterialName(materialDescriptor, materialHash, m_UserMaterials);
      // Writing the name does not re-enter this handler, since only descriptor and hash changes
      // are subscribed.
      MaterialName.Value = materialName;
    }

    private void Initialize()
    {
      MaterialDescriptor = new TransmitterValueCollectionFacade<MaterialProxy, ushort>(this, ProxyCollection, t => t.MaterialDescriptor);
      MaterialHash = new TransmitterValueCollectionFacade<MaterialProxy, ushort>(this, ProxyCollection, t => t.MaterialHash);
      MaterialName = new TransmitterValueCollectionFacade<MaterialProxy, string>(this, ProxyCollection, t => t.MaterialName);
      PropertyBits = new TransmitterValueCollectionFacade<MaterialProxy, uint>(this, ProxyCollection, t => t.PropertyBits);
      TypicalRoughness = new TransmitterValueCollectionFacade<MaterialProxy, double>(this, ProxyCollection, t => t.TypicalRoughness);
      Damping = new TransmitterValueCollectionFacade<MaterialProxy, double>(this, ProxyCollection, t => t.Damping);
      SoundSpeed = new TransmitterValueCollectionFacade<MaterialProxy, double>(this, ProxyCollection, t => t.SoundSpeed);

      AddItem(MaterialDescriptor);
      AddItem(MaterialName);
      AddItem(MaterialHash);
      AddItem(PropertyBits);
      AddItem(TypicalRoughness);
      AddItem(Damping);
      AddItem(SoundSpeed);

      Subscribe();
    }

    private void Subscribe()
    {
      // Removing first keeps each handler attached once, even if Subscribe runs again.
      Unsubscribe();
      MaterialDescriptor.ValueChanged += OnMaterialChanged;
      MaterialHash.ValueChanged += OnMaterialChanged;
    }

    private void Unsubscribe()
    {
      MaterialDescriptor.ValueChanged -= OnMaterialChanged;
      MaterialHash.ValueChanged -= OnMaterialChanged;
    }
  }
}
