/*
 * Groups the pipe and transducer settings of the ultrasonic channels of a measurement point. A
 * single pipe facade spans the Pipe sub-proxies of all channels, while one Transducer object per
 * channel is kept in m_Transducers and also registered as a child item. A shared transducer layout
 * value is derived from the sound path numbers of all transducers. It is recomputed whenever a
 * channel is added or removed or any sound path number changes. Transducers are matched to proxies
 * by comparing their Name to the proxy's ChannelId.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.MediaLibraries;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;
using ILogicDeviceDescription = LordeNo.Contracts.Logic.ILogicDeviceDescription;
using ILogicPipeAndTransducers = LordeNo.Contracts.Logic.ILogicPipeAndTransducers;

namespace LordeNo.Logic
{
    public class PipeAndTransducersFacade :
        TransmitterItemFacadeContainerBase<UltraSonicChannelProxy>, ILogicPipeAndTransducers
    {
        #region Private Read-only Fields

        private readonly MeasurementPoint m_MeasurementPoint;

        #endregion Private Read-only Fields

        #region Private Fields

        private PipeFacade m_PipeFacade;
        /// <summary>
        /// One entry per channel; it is also the list the transducer layout is derived from.
        /// </summary>
        private List<ILogicTransducer> m_Transducers;
        /// <summary>
        /// Backing field for m_TransducerLayoutTv, read and written only through that value's
        /// getter and setter lambdas.
        /// </summary>
        private ETransducerLayout m_TransducerLayout;
        private TransmitterValue<ETransducerLayout> m_TransducerLayoutTv;

        #endregion Private Fields

        public PipeAndTransducersFacade(MeasurementPoint container, LocalizationInfo nameLocalizationInfo,
            ILogicDeviceDescription deviceDescription, IEnumerable<UltraSonicChannelProxy> proxies)
            : base(container, proxies, nameLocalizationInfo)
        {
            m_MeasurementPoint = container;

            // Runs after m_MeasurementPoint is set, because AddTransducer reads the transducer
            // model builder, definitions and fallback calculation from it.
            Initialize(deviceDescription);
        }

        #region Abstract Class Implementation

        public override void RemoveChildProxies(UltraSonicChannelProxy proxy)
        {
            m_PipeFacade.RemoveProxy(proxy.Pipe);
            // The layout is recomputed after the transducer is gone, so the removed channel's
            // sound path number no longer counts.
            RemoveTransducer(proxy.Transducer);
            UpdateTransducerLayout();
        }

        public override void AddChildProxies(UltraSonicChannelProxy proxy)
        {
            m_PipeFacade.AddProxy(proxy.Pipe);
            // A transducer added after construction is synchronized and given its rules here;
            // transducers created in Initialize only go through AddTransducer.
            var trans = AddTransducer(proxy.Transducer);
            trans.Synchronized();
            trans.AddRules();
            UpdateTransducerLayout();
        }

        #endregion Abstract Class Implementation

        #region ILogicPipeAndTransducers Members

        public ILogicPipe Pipe
        {
            get { return m_PipeFacade; }
        }

        public IEnumerable<ILogicTransducer> Transducers
        {
            get { return m_Transducers; }
        }

        public ITransmitterValue<ETransducerLayout> TransducerLayout
        {
            get { return m_TransducerLayoutTv; }
        }

        #endregion ILogicPipeAndTransducers Members

        #region Initialize

        private void Initialize(ILogicDeviceDescription deviceDescription)
        {
            var pipeProxies = ProxyCollection.Select(p => p.Pipe);
            var pipeLabel = new LocalizationInfo(() => Setup.ChannelPipe);
            m_PipeFacade = new PipeFacade(this, pipeLabel, m_MeasurementPoint, pipeProxies, deviceDescription);
            AddItem(m_PipeFacade);

            m_Transducers = new List<ILogicTransducer>();
            foreach (var proxy in ProxyCollection)
                AddTransducer(proxy.Transducer);

            // Transducer layout
            CreateTransducerLayout();
        }

        private void CreateTransducerLayout()
        {
            var label = new LocalizationInfo(() => UI.SetupViewTransducerLayout);
            m_TransducerLayoutTv = new TransmitterValue<ETransducerLayout>(this, label, () => m_TransducerLayout,
                    l => m_TransducerLayout = l);
            // Sets the initial layout; it has to follow the assignment above because
            // UpdateTransducerLayout writes through TransducerLayout, which returns
            // m_TransducerLayoutTv.
            UpdateTransducerLayout();
        }

        /// <summary>
        /// Maps the sound path numbers to a layout: all even gives Reflex, all odd gives Direct,
        /// and a mix gives Unknown. For example, paths 2 and 4 give Reflex, 1 and 3 give Direct,
        /// and 1 and 2 give Unknown. With no transducers both flags stay true, so the result is
        /// Reflex.
        /// </summary>
        private void UpdateTransducerLayout()
        {
            bool allReflex, allDiagonal;
            GetLayoutReflexOrDiagonal(m_Transducers, out allReflex, out allDiagonal);

            if (allReflex)
                TransducerLayout.Value = ETransducerLayout.Reflex;
            else if (allDiagonal)
                TransducerLayout.Value = ETransducerLayout.Direct;
            else
                TransducerLayout.Value = ETransducerLayout.Unknown;
        }

        /// <summary>
        /// Both flags start true and are cleared by the first transducer that breaks them, so each
        /// stays true only if every transducer has an even, or respectively odd, sound path number.
        /// </summary>
        private static void GetLayoutReflexOrDiagonal(IEnumerable<ILogicTransducer> transducers,
            out bool allReflex, out bool allDiagonal)
        {
            allReflex = true;
            allDiagonal = true;

            foreach (var transducer in transducers)
            {
                allReflex &= transducer.SoundPathNumber.Value % 2 == 0;
                allDiagonal &= transducer.SoundPathNumber.Value % 2 == 1;
            }
        }

        private Transducer AddTransducer(TransducerProxy proxy)
        {
            ITransducerModelBuilder transducerModelBuilder = m_MeasurementPoint.TransducerModelBuilder;
            TransducerDefinitions transducerDefinitions = m_MeasurementPoint.LogicDefinitions.TransducerDefinitions;
            var transLabel = new LocalizationInfo(() => Setup.TransducerContainer, proxy.ChannelId);
            var transducer = new Transducer(this, transLabel, transducerModelBuilder, proxy, transducerDefinitions, m_MeasurementPoint.FallbackValuesCalculation);
            m_Transducers.Add(transducer);
            AddItem(transducer);
            // The subscription keeps the layout current when the sound path number of a single
            // transducer is edited; RemoveTransducer removes it again.
            transducer.SoundPathNumber.ValueChanged += SoundPathNumberOnValueChanged;

            return transducer;
        }

        private void SoundPathNumberOnValueChanged(object sender, System.EventArgs eventArgs)
        {
            UpdateTransducerLayout();
        }

        private void RemoveTransducer(TransducerProxy proxy)
        {
            // Looks the transducer up by its Name against the proxy's ChannelId, the same id
            // AddTransducer uses for its label.
            ILogicTransducer logicTransducer = m_Transducers.FirstOrDefault(t => t.Name == proxy.ChannelId);

            // If no transducer matches, an exception is raised, so a proxy may be removed only
            // once and only after it was added.
            if (logicTransducer == null)
                throw new System.ArgumentNullException("proxy", "TransducerProxy references non existing transducer");

            var transducer = (Transducer)logicTransducer;
            // The transducer's own items are destroyed before it is detached from this container
            // and from the list.
            transducer.DestroyItems();

            RemoveItem(transducer);
            m_Transducers.Remove(logicTransducer);
            transducer.SoundPathNumber.ValueChanged -= SoundPathNumberOnValueChanged;
        }

        #endregion Initialize
    }
}
