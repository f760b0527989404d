/*
 * Lets the user choose where a transducer's definition comes from: as found by the device, from
 * the device library, a new other transducer, or one of the other transducers already defined. The
 * choice list is rebuilt when the definitions' other transducers change. The selection is
 * refreshed when the transducer reports a different selected transducer. A choice from the UI goes
 * through SelectedValue and calls into the transducer. Refreshes from the model write the backing
 * field directly, so they are not sent back to the transducer.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class TransmitterValueTransducerEnumViewModel : TransmitterValueViewModelBase<ETransducerSensorToUse>
    {
        private readonly ILogicTransducer m_Transducer;
        private readonly ITransducerDefinitions m_Definitions;
        /// <summary>
        /// Replaced as a whole on each rebuild instead of being edited in place.
        /// </summary>
        private ObservableCollection<TransducerEnumValue> m_EnumValues;
        private TransducerEnumValue m_SelectedValue;

        public TransmitterValueTransducerEnumViewModel(ILogicTransducer transducer, ITransducerDefinitions definitions) : base(transducer.TransducerType)
        {
            m_Transducer = transducer;
            m_Definitions = definitions;
            Localization = new TransmitterLocalization();
            m_EnumValues = new ObservableCollection<TransducerEnumValue>();

            InitializeTransducerEnumValues();
            SelectCurrentTransducer();
            Subscribe();
        }

        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueTransducerEnumViewModel() : base(null)
        { }

        public TransmitterLocalization Localization { get; private set; } 

        public TransducerEnumValue SelectedValue
        {
            get { return m_SelectedValue; }
            set
            {
                // A null from the binding, for example while the list is being swapped, is ignored
                // and keeps the current selection.
                if (value == null)
                {
                    return;
                }

                m_SelectedValue = value;

                // An entry that carries a concrete other transducer only switches the transducer
                // to it; the Type switch below is not reached.
                if (value.OtherTransducer != null)
                {
                    m_Transducer.SelectedOtherTransducer = value.OtherTransducer;
                    m_SelectedValue = value;
                    return;
                }

                switch (value.Type)
                {
                    case ETransducerSensorToUse.AsFoundByDevice:
                        m_Transducer.SetTransducerAsFoundByDevice();
                        break;
                    case ETransducerSensorToUse.FromDeviceLibrary:
                        m_Transducer.SetTransducerFromDeviceLibrary();
                        break;
                    // Reached only by the generic entry whose OtherTransducer is null, so choosing
                    // it creates a new other transducer.
                    case ETransducerSensorToUse.OtherTransducer:
                        m_Transducer.CreateAndSetNewOtherTransducer();
                        break;
                }
            }
        }

        public ObservableCollection<TransducerEnumValue> EnumValues
        {
            get { return m_EnumValues; }
            private set
            {
                // A rebuild always creates a fresh collection, so the reference check passes and
                // the list is announced every time.
                if (value == m_EnumValues)
                {
                    return;
                }
                m_EnumValues = value;
                OnPropertyChanged(() => EnumValues);
            }
        }

        /// <summary>
        /// A plain stored value, separate from the transducer's TransducerType that selection
        /// reads.
        /// </summary>
        public override ETransducerSensorToUse Value { get; set; }

        internal override void UnsubscribeEvents()
        {
            Unsubscribe();
            base.UnsubscribeEvents();
        }

        private void OnDefinitionsOtherTransducersChanged(object sender, EventArgs args)
        {
            InitializeTransducerEnumValues();
            SelectCurrentTransducer();
        }

        private void OnSelectedTransducerChanged(object sender, EventArgs args)
        {
            SelectCurrentTransducer();
        }

        private void Subscribe()
        {
            // Removing the handlers first keeps a repeated Subscribe from attaching them twice.
            Unsubscribe();
            m_Transducer.SelectedTransducerChanged += OnSelectedTransducerChanged;
            m_Definitions.OtherTransducersChanged += OnDefinitionsOtherTransducersChanged;
        }

        private void Unsubscribe()
        {
            m_Transducer.SelectedTransducerChanged -= OnSelectedTransducerChanged;
            m_Definitions.OtherTransducersChanged -= OnDefinitionsOtherTransducersChanged;
        }

        private void InitializeTransducerEnumValues()
        {
            // The list has three generic entries in a fixed order, followed by one OtherTransducer
            // entry per defined other transducer. For example, two definitions give five entries.
            var enumValues = new ObservableCollection<TransducerEnumValue>();
            var transducerValue = new TransducerEnumValue(ETransducerSensorToUse.OtherTransducer, null);
            enumValues.Add(transducerValue);
            var deviceValue = new TransducerEnumValue(ETransducerSensorToUse.AsFoundByDevice, null);
            enumValues.Add(deviceValue);
            var libraryValue = new TransducerEnumValue(ETransducerSensorToUse.FromDeviceLibrary, null);
            enumValues.Add(libraryValue);

            TransducerEnumValue otherValue;

            foreach (var otherTransducer in m_Definitions.OtherTransducers)
            {
                otherValue = new TransducerEnumValue(ETransducerSensorToUse.OtherTransducer, otherTransducer);
                enumValues.Add(otherValue);
            }

            EnumValues = enumValues;
        }

        /// <summary>
        /// The backing field is set instead of SelectedValue, so restoring the selection does not
        /// call the transducer's set methods again. The property change is raised afterwards so the
        /// view still updates.
        /// </summary>
        private void SelectCurrentTransducer()
        {
            switch (m_Transducer.TransducerType.Value)
            {
                case ETransducerSensorToUse.AsFoundByDevice:
                    m_SelectedValue = EnumValues.FirstOrDefault(oneElem => oneElem.Type == ETransducerSensorToUse.AsFoundByDevice);
                    break;
                case ETransducerSensorToUse.FromDeviceLibrary:
                    m_SelectedValue = EnumValues.FirstOrDefault(oneElem => oneElem.Type == ETransducerSensorToUse.FromDeviceLibrary);
                    break;
                case ETransducerSensorToUse.OtherTransducer:
                    // Matched by reference to the transducer's selected other transducer. If that
                    // is null, the generic OtherTransducer entry matches. If no entry matches, the
                    // selection becomes null.
                    m_SelectedValue = EnumValues.FirstOrDefault(oneElem => oneElem.Type == ETransducerSensorToUse.OtherTransducer && oneElem.OtherTransducer == m_Transducer.SelectedOtherTransducer);
                    break;
            }

            OnPropertyChanged(() => SelectedValue);
        }
    }
}
