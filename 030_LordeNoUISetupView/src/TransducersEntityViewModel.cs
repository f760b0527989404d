/*
 * Shows the pipe's transducers as one diagram entity that is always active, named by joining all
 * transducer names. The name is re-announced whenever any transducer's selection changes. For each
 * transducer it lists the serial number, cable length, sound path number, distance and the wave
 * injector setting, each tagged with that transducer's name. Unsubscribe walks
 * m_Transducers.Transducers again, so it expects the same items that were there at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using LordeNo.Definitions;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class TransducersEntityViewModel : EntityDiagramViewModel
    {
        private readonly ILogicPipeAndTransducers m_Transducers;

        /// <summary>
        /// Shared injector type, read by every transducer's distance entry to decide whether that
        /// entry is irrelevant.
        /// </summary>
        private readonly ITransmitterValue<EExtendedWaveInjectorType> m_WaveInjector;

        #region CTors

        [Obsolete("For WPF Designer Use only")]
        public TransducersEntityViewModel()
        {
        }

        public TransducersEntityViewModel(ILogicPipeAndTransducers transducers,
                                          IEditStateValueProvider valueProvider,
                                          ITransmitterValue<EExtendedWaveInjectorType> waveInjector)
            : base(string.Empty, null, valueProvider)
        {
            m_Transducers = transducers;
            m_WaveInjector = waveInjector;
            foreach (var transducer in m_Transducers.Transducers)
            {
                transducer.SelectedTransducerChanged += FireNameChanged;
            }
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            foreach (var transducer in m_Transducers.Transducers)
            {
                transducer.SelectedTransducerChanged -= FireNameChanged;
            }
        } 

        #endregion

        #region EntityDiagramViewModel

        /// <summary>
        /// Active regardless of any setting.
        /// </summary>
        public override bool IsActive
        {
            get { return true; }
        }

        protected override string NameImp
        {
            // For example, transducers named A and B give "A B", and no transducers give an empty
            // string.
            get { return string.Join(" ", m_Transducers.Transducers.Select(t => t.Name)); }
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            foreach (var transducer in m_Transducers.Transducers)
            {
                // foreach declares a fresh variable on each iteration, so each lambda names its
                // own transducer.
                RelevantTransmitter transmitter = new RelevantTransmitter(transducer.SerialNumber, () => transducer.Name);
                yield return transmitter;

                transmitter = new RelevantTransmitter(transducer.CableLength, () => transducer.Name);
                yield return transmitter;

                transmitter = new RelevantTransmitter(transducer.SoundPathNumber, () => transducer.Name);
                yield return transmitter;

                transmitter = new RelevantTransmitter(transducer.TransducerDistance, () => transducer.Name);
                // Hidden whenever the injector is a pulse injector.
                transmitter.AlsoIrrelevantIf = () => m_WaveInjector.Value == EExtendedWaveInjectorType.PulseInjector;
                yield return transmitter;

                // The injector setting is yielded once per transducer, and each copy carries that
                // transducer's name.
                RelevantTransmitter irrelevantTransducerDistance = new RelevantTransmitter(m_WaveInjector, () => transducer.Name);
                yield return irrelevantTransducerDistance;
            }
        }

        #endregion
    }
}
