/*
 * Builds the velocity calibration settings for a set of proxies. It holds two usage switches over
 * all proxies, and one shared velocity calibration facade fed with every proxy's velocity
 * calibration part. It also holds one weighting factor facade and one pipe calibration facade per
 * proxy, each named by its channel id. Rules make each weighting factor relevant only while
 * weighting factor usage is on, and each pipe calibration's factor and wall material only while
 * pipe calibration usage is on. AddChildProxies and RemoveChildProxies keep the proxy collection,
 * the shared facade and the per-channel facades in step when a proxy comes or goes.
 */
namespace LordeNo.Logic
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using LordeNo.Contracts.DataSource;
  using LordeNo.Contracts.Logic;
  using LordeNo.Logic.Contracts;

  public class VelocityCalibrationsFacade :
    TransmitterItemFacadeContainerBase<VelocityCalibrationsProxy>,
    ILogicVelocityCalibrations
  {
    private readonly VelocityCalibrationFacade m_VelocityCalibration;

    private readonly ObservableCollection<VelocityCalibrationsProxy> m_Proxies;

    private readonly TransmitterValueCollectionFacade<VelocityCalibrationsProxy, EUsage> m_WeightingFactorUsage;

    private readonly TransmitterValueCollectionFacade<VelocityCalibrationsProxy, EUsage> m_LwtPipeCalibrationUsage;

    private readonly List<ILogicWeightingFactor> m_WeightingFactors;
    private readonly List<ILogicPipeCalibration> m_PipeCalibrations;

    public VelocityCalibrationsFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, VelocityCalibrationsProxy[] proxies)
      : base(container, proxies, nameLocalizationInfo)
    {
      m_Proxies = new ObservableCollection<VelocityCalibrationsProxy>(proxies);
      // These projections are lazy: they read the proxies when the loops below and the velocity
      // calibration constructor enumerate them.
      var velocityCalibrationProxies = proxies.Select(p => p.VelocityCalibration);
      var weightingFactorProxies = proxies.Select(p => p.WeightingFactor);
      var lwtPipeCalibrationProxies = proxies.Select(p => p.LwtPipeCalibration);
      m_WeightingFactorUsage = new TransmitterValueCollectionFacade<VelocityCalibrationsProxy, EUsage>(this, m_Proxies, p => p.WeightingFactorUsage);
      m_LwtPipeCalibrationUsage = new TransmitterValueCollectionFacade<VelocityCalibrationsProxy, EUsage>(this, m_Proxies, p => p.LwtPipeCalibrationUsage);
      AddItem(m_WeightingFactorUsage);
      AddItem(m_LwtPipeCalibrationUsage);
      // Both lists must exist before AddWeightingFactor and AddPipeCalibration run, since both
      // methods append to them.
      m_WeightingFactors = new List<ILogicWeightingFactor>();
      m_PipeCalibrations = new List<ILogicPipeCalibration>();
      foreach (var weightingFactorProxy in weightingFactorProxies)
      {
        AddWeightingFactor(weightingFactorProxy);
      }
      foreach (var lwtPipeCalibrationProxy in lwtPipeCalibrationProxies)
      {
        AddPipeCalibration(lwtPipeCalibrationProxy);
      }
      var nameLocalization = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.VelocityCalibrationUsage);
      // A single facade covers the velocity calibration parts of all proxies, unlike the per-proxy
      // weighting factors and pipe calibrations.
      m_VelocityCalibration = new VelocityCalibrationFacade(this, nameLocalization, velocityCalibrationProxies);
      AddItem(m_VelocityCalibration);
    }

    public ILogicVelocityCalibration VelocityCalibration
    {
      get { return m_VelocityCalibration; }
    }

    public ITransmitterValue<EUsage> WeightingFactorUsage { get { return m_WeightingFactorUsage; } }

    public ITransmitterValue<EUsage> LwtPipeCalibrationUsage { get { return m_LwtPipeCalibrationUsage; } }

    public IEnumerable<ILogicWeightingFactor> WeightingFactors
    {
      get { return m_WeightingFactors; }
    }

    public IEnumerable<ILogicPipeCalibration> PipeCalibrations
    {
      get { return m_PipeCalibrations; }
    }

    public override void AddRules()
    {
      AddAllRules();
      base.AddRules();
    }

    public override void RemoveChildProxies(VelocityCalibrationsProxy proxy)
    {
      m_VelocityCalibration.RemoveProxy(proxy.VelocityCalibration);
      m_Proxies.Remove(proxy);
      RemoveWeightingFactor(proxy.WeightingFactor);
      RemovePipeCalibration(proxy.LwtPipeCalibration);
    }

    public override void AddChildProxies(VelocityCalibrationsProxy proxy)
    {
      m_Proxies.Add(proxy);
      m_VelocityCalibration.AddProxy(proxy.VelocityCalibration);
      var weightingFactor = AddWeightingFactor(proxy.WeightingFactor);
      // Unlike the constructor, which only creates the facades, this path synchronizes each new
      // facade and adds its rules at once.
      weightingFactor.Synchronized();
      weightingFactor.AddRules();
      var lwtPipeCalibration = AddPipeCalibration(proxy.LwtPipeCalibration);
      lwtPipeCalibration.Synchronized();
      lwtPipeCalibration.AddRules();
    }

    private WeightingFactorFacade AddWeightingFactor(WeightingFactorProxy proxy)
    {
      // The container name is localized with the channel id, so each channel's facade gets its own
      // name.
      var nameLocalization = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.WeightingFactorContainer, proxy.ChannelId);
      var wieghtingFecctorFacade = new WeightingFactorFacade(this, nameLocalization, proxy);
      // The facade is kept in the typed list used for lookup and rules, and is also registered as
      // a child item of this container.
      m_WeightingFactors.Add(wieghtingFecctorFacade);
      AddItem(wieghtingFecctorFacade);
      return wieghtingFecctorFacade;
    }

    private LwtPipeCalibrationFacade AddPipeCalibration(LwtPipeCalibrationProxy proxy)
    {
      var nameLocalization = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.LwtPipeCalibrationContainer, proxy.ChannelId);
      var pipeCalibrationFacade = new LwtPipeCalibrationFacade(this, nameLocalization, proxy);
      m_PipeCalibrations.Add(pipeCalibrationFacade);
      AddItem(pipeCalibrationFacade);
      return pipeCalibrationFacade;
    }

    private void RemoveWeightingFactor(WeightingFactorProxy proxy)
    {
      // The first facade whose channel id matches is removed; if none matches, nothing happens.
      var item = m_WeightingFactors.FirstOrDefault(t => t.ChannelId == proxy.ChannelId);
      if (item == null) return;
      // The cast holds because AddWeightingFactor is the only place that fills this list.
      var weightingFactor = (WeightingFactorFacade)item;
      // The facade's own items are destroyed before it is unregistered and dropped from the list.
      weightingFactor.DestroyItems();
      RemoveItem(weightingFactor);
      m_WeightingFactors.Remove(item);
    }

    private void RemovePipeCalibration(LwtPipeCalibrationProxy proxy)
    {
      // Uses the same channel id lookup and teardown order as for weighting factors.
      var item = m_PipeCalibrations.FirstOrDefault(t => t.ChannelId == proxy.ChannelId);
      if (item == null) return;
      var pipeCalibration = (LwtPipeCalibrationFacade)item;
      pipeCalibration.DestroyItems();
      RemoveItem(pipeCalibration);
      m_PipeCalibrations.Remove(item);
    }

    private void AddAllRules()
    {
      // One rule is added per channel, each keyed on the shared weighting factor usage.
      foreach (var weightingFactor in WeightingFactors)
      {
        Rule
            .IfRelevantAndEquals(WeightingFactorUsage, EUsage.On)
            .SetRelevant(weightingFactor.Factor);
      }

      foreach (var pipeCalibration in m_PipeCalibrations)
      {
        // Both the factor and the wall calibration material follow the pipe calibration usage.
        Rule
            .IfRelevantAndEquals(LwtPipeCalibrationUsage, EUsage.On)
            .SetRelevant(pipeCalibration.Factor, pipeCalibration.PipeWallCalibrationMaterial);
      }
    }
  }
}
