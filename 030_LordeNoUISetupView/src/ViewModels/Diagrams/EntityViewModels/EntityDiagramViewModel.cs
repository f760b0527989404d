/*
 * Each block of the setup overview drawing is a view model whose Name, LowerText and IsActive read
 * through virtual members, and whose settings list is built lazily from
 * CreateRelevantTransmitters. Every RelevantTransmitter is wrapped in a
 * TransmitterListItemViewModelImp that shares the block's value provider. The base class can
 * follow an optional boolean transmitter for IsActive. CalculationEntityViewModel and
 * DampingEntityViewModel instead subscribe to a calculation function or a damping time and raise
 * LowerText changes. Constructors attach ValueChanged handlers, and Unsubscribe detaches them and
 * releases the settings list if it was built; derived overrides call the base method first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// One block of the setup overview drawing: a name, a lower caption, an active state and the
    /// settings that belong to it (RelevantTransmitters). Derived blocks supply these through
    /// NameImp, LowerTextImp, IsActive and CreateRelevantTransmitters and call the Fire* handlers
    /// when their sources change.
    /// </summary>
    public class EntityDiagramViewModel : NotifyBase
    {
        private readonly string m_Name;
        /// <summary>
        /// Null means IsActive reads false unless a derived block overrides it.
        /// </summary>
        private readonly ITransmitterValue<bool> m_IsActive;
        /// <summary>
        /// Handed to every list item built in RelevantTransmitters.
        /// </summary>
        private readonly IEditStateValueProvider m_ValueProvider;
        /// <summary>
        /// Stays null until RelevantTransmitters is first read.
        /// </summary>
        private TransmitterViewModelList m_RelevantTransmitters;

        [Obsolete("For WPF Designer Use only")]
        public EntityDiagramViewModel()
        {
            // The designer constructor leaves the active source and the value provider null, so
            // IsActive is false and Unsubscribe has nothing to detach.
            m_Name = "Entity";
        }

        /// <summary>
        /// isActive may be null for blocks that decide IsActive themselves.
        /// </summary>
        public EntityDiagramViewModel(string name, ITransmitterValue<bool> isActive, IEditStateValueProvider valueProvider)
        {
            m_Name = name;
            m_IsActive = isActive;
            m_ValueProvider = valueProvider;
            // The subscription keeps this view model reachable from the transmitter's event until
            // Unsubscribe removes the handler.
            if (m_IsActive != null)
            {
                m_IsActive.ValueChanged += FireIsActiveChanged;
            }
        }

        public string Name
        {
            // Reads through NameImp so derived blocks can compute the name; FireNameChanged raises
            // the change for this property.
            get { return NameImp; }
        }

        public string LowerText
        {
            get { return LowerTextImp; }
        }

        public virtual bool IsActive
        {
            get { return m_IsActive != null && m_IsActive.Value; }
        }

        /// <summary>
        /// Built on first read from CreateRelevantTransmitters.
        /// </summary>
        public TransmitterViewModelList RelevantTransmitters
        {
            get
            {
                // The list is built once and cached, so later reads return the same instance even
                // if the sources behind CreateRelevantTransmitters change.
                if (m_RelevantTransmitters == null)
                {
                    // The cast makes the Select yield the base item type rather than the concrete
                    // Imp type.
                    m_RelevantTransmitters = new TransmitterViewModelList(
                        CreateRelevantTransmitters().Select(t => (TransmitterListItemViewModel)new TransmitterListItemViewModelImp(t, m_ValueProvider)));
                }
                return m_RelevantTransmitters;
            }
        }

        protected virtual string NameImp
        {
            get { return m_Name; }
        }

        protected virtual string LowerTextImp
        {
            get { return string.Empty; }
        }

        protected virtual IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // A plain block has no settings, so its list is empty.
            return Enumerable.Empty<RelevantTransmitter>();
        }

        /// <summary>
        /// Overrides must call this base method, so the active-state handler and the settings list
        /// are released as well.
        /// </summary>
        public virtual void Unsubscribe()
        {
            if (m_IsActive != null)
            {
                m_IsActive.ValueChanged -= FireIsActiveChanged;
            }
            // The list exists only if RelevantTransmitters was read; an unbuilt list has nothing
            // to release.
            if (m_RelevantTransmitters != null)
            {
                m_RelevantTransmitters.Unsubscribe();
            }
        }

        protected void FireNameChanged(object sender, EventArgs e)
        {
            // Each Fire method has the EventHandler signature, so it can be attached directly to a
            // ValueChanged event.
            OnPropertyChanged(() => Name);
        }

        protected void FireLowerTextChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(() => LowerText);
        }

        protected void FireIsActiveChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(() => IsActive);
        }
    }

    /// <summary>
    /// A block of a list whose length follows the setup (alarms, remote actions, triggers).
    /// </summary>
    public abstract class FlexibleEntityDiagramViewModel : EntityDiagramViewModel
    {
        protected FlexibleEntityDiagramViewModel(string name, ITransmitterValue<bool> isActive, IEditStateValueProvider valueProvider)
            : base(name, isActive, valueProvider)
        {
        }
    }

    /// <summary>
    /// The calculation block of a channel; inactive when the channel has no calculation channel.
    /// </summary>
    public class CalculationEntityViewModel : EntityDiagramViewModel
    {
        private readonly ILogicCalculationChannel m_CalculationChannel;

        [Obsolete("For WPF Designer Use only")]
        public CalculationEntityViewModel()
        {
        }

        public CalculationEntityViewModel(ILogicCalculationChannel calculationChannel, IEditStateValueProvider valueProvider)
            : base(calculationChannel != null ? calculationChannel.Calculation.LocalizedName : string.Empty, null, valueProvider)
        {
            m_CalculationChannel = calculationChannel;
            if (m_CalculationChannel != null)
            {
                // The caption shows the function text, so a change of the function must refresh
                // LowerText.
                m_CalculationChannel.Calculation.CalculationFunction.ValueChanged += FireLowerTextChanged;
            }
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            if (m_CalculationChannel != null)
            {
                m_CalculationChannel.Calculation.CalculationFunction.ValueChanged -= FireLowerTextChanged;
            }
        }

        public override bool IsActive
        {
            // In the designer the block always shows as active; otherwise it is active exactly
            // when a calculation channel exists.
            get { return Designer.Active || m_CalculationChannel != null; }
        }

        protected override string LowerTextImp
        {
            get { return m_CalculationChannel != null ? m_CalculationChannel.Calculation.CalculationFunction.Value : string.Empty; }
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // Without a channel the settings list stays empty.
            if (m_CalculationChannel == null)
            {
                yield break;
            }
            var calculation = m_CalculationChannel.Calculation;
            // Four settings are listed in this order: type, function, mean flag and
            // ignore-fail-input flag.
            yield return new RelevantTransmitter(calculation.CalculationType);
            yield return new RelevantTransmitter(calculation.CalculationFunction);
            yield return new RelevantTransmitter(calculation.IsMean);
            yield return new RelevantTransmitter(calculation.IgnoreFailInput);
        }
    }

    /// <summary>
    /// The damping block of a channel; the lower caption shows the damping time.
    /// </summary>
    public class DampingEntityViewModel : EntityDiagramViewModel
    {
        private readonly ILogicChannelMeasure m_Measure;
        private readonly IEditStateValueProvider m_ValueProvider;

        [Obsolete("For WPF Designer Use only")]
        public DampingEntityViewModel()
        {
        }

        public DampingEntityViewModel(ILogicChannelMeasure measure, IEditStateValueProvider valueProvider)
            : base(measure.DampingTime.LocalizedName, null, valueProvider)
        {
            m_Measure = measure;
            // The base class keeps its provider private, so this block holds its own reference for
            // formatting the caption.
            m_ValueProvider = valueProvider;
            m_Measure.DampingTime.ValueChanged += FireLowerTextChanged;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            m_Measure.DampingTime.ValueChanged -= FireLowerTextChanged;
        }

        public override bool IsActive
        {
            // A damping block is always shown as active.
            get { return true; }
        }

        protected override string LowerTextImp
        {
            // The designer shows a fixed placeholder; otherwise the provider formats the current
            // damping time as text.
            get { return Designer.Active ? "LowerText" : m_ValueProvider.GetValueText(m_Measure.DampingTime); }
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            // Two settings are listed: the damping time and then the process-error delay.
            yield return new RelevantTransmitter(m_Measure.DampingTime);
            yield return new RelevantTransmitter(m_Measure.DampingProcErrorDelay);
        }
    }
}
