/*
 * Models an analog current or voltage input pin. Initialize builds the active, measure,
 * user-value, scaling and trigger items over one physical process input and subscribes to their
 * changes. Scaling and trigger refresh their units after any change of the measure, and after a
 * change of the user value's unit or precision while the measure is Pressure; Undo does the same
 * after restoring values. A relevance rule ties ConnectedLinkages and Measure to the pin being
 * active.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class CurrentVoltageInput : PinBase, ILogicCurrentVoltageInput
    {
        private readonly IProcessInput m_PhysicalProcessInput;
        private readonly TransmitterUnitSelector m_UnitSelector;

        private TransmitterValue<bool> m_IsActive;
        private TransmitterValue<GPP> m_Measure;
        private readonly TransmitterValueString m_ConnectedLinkages;
        private MeasureUserValue m_UserValue;
        private ProcessInputScaling m_Scaling;
        private ProcessInputTrigger m_Trigger;

        public CurrentVoltageInput(ITransmitterItemContainer container, IProcessInput physicalProcessInput, TransmitterUnitSelector unitSelector)
            : base(container, physicalProcessInput.DevicePin.Name)
        {
            m_UnitSelector = unitSelector;
            m_PhysicalProcessInput = physicalProcessInput;
            ProcessInputKind = physicalProcessInput.InputType;

            // Read-only item whose getter always returns an empty string and whose setter drops
            // writes.
            m_ConnectedLinkages = new TransmitterValueString(this, Localization.ProcessInputLinkageMeasuredBy, () => string.Empty, v => { })
            {
                IsReadOnly = true
            };

            Initialize();
        }

        public EProcessInputType ProcessInputKind { get; private set; }

        public ITransmitterValueString ConnectedLinkages
        {
            get
            {
                return m_ConnectedLinkages;
            }
        }

        public ITransmitterValue<bool> IsActive
        {
            get
            {
                return m_IsActive;
            }
        }

        public ITransmitterValue<GPP> Measure
        {
            get
            {
                return m_Measure;
            }
        }

        public IMeasureUserValue MeasureUserValue
        {
            get
            {
                return m_UserValue;
            }
        }

        public IProcessInputScaling Scaling
        {
            get
            {
                return m_Scaling;
            }
        }

        public IProcessInputTrigger Trigger
        {
            get
            {
                return m_Trigger;
            }
        }

        public string Terminals
        {
            get
            {
                return Helpers.ReadTerminals(m_PhysicalProcessInput.DevicePin);
            }
        }

        /// <summary>
        /// After UndoChanges restores the values, scaling and trigger units are recomputed to match
        /// the restored measure, and only then is IsChanged cleared.
        /// </summary>
        public override void Undo()
        {
            UndoChanges();
            UpdateUnitsDependsOnMeasure();
            IsChanged = false;
        }

        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        private void Initialize()
        {
            // IsActive and Measure are created before the children that take them: Scaling
            // receives Measure and Trigger receives IsActive.
            m_IsActive = new TransmitterValue<bool>(this, Localization.IsActiveInput, m_PhysicalProcessInput.IsActive);
            m_Measure = new TransmitterValue<GPP>(this, Localization.PrimaryMeasure, m_PhysicalProcessInput.MeasureAsGPP);

            LocalizationInfo measureUserValueLocInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.InputUserValue);
            m_UserValue = new MeasureUserValue(this, measureUserValueLocInfo, m_PhysicalProcessInput);

            LocalizationInfo scalingLocInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.InOutPinsScaling);
            LocalizationInfo triggerLocInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.InputTrigger);
            m_Scaling = new ProcessInputScaling(this, scalingLocInfo, m_PhysicalProcessInput, m_UnitSelector, Measure);
            m_Trigger = new ProcessInputTrigger(this, triggerLocInfo, m_PhysicalProcessInput, m_UnitSelector, IsActive);

            AddItem(m_IsActive);
            AddItem(m_Measure);
            AddItem(m_UserValue);
            AddItem(m_Scaling);
            AddItem(m_Trigger);

            SubscribeEvents();
        }

        /// <summary>
        /// Unit or precision changes of the user value only matter for a Pressure measure; for any
        /// other measure the handler returns without touching scaling or trigger.
        /// </summary>
        private void UpdateUserMeasureUnit()
        {
            if (GPP.Pressure != m_Measure.Value)
            {
                return;
            }

            UpdateUnitsDependsOnMeasure();
        }

        /// <summary>
        /// Scaling and trigger are refreshed together so both stay consistent with the current
        /// measure.
        /// </summary>
        private void UpdateUnitsDependsOnMeasure()
        {
            m_Scaling.UpdateUnitsDependsOnMeasure();
            m_Trigger.UpdateUnitsDependsOnMeasure();
            return;
        }
   
        private void AddAllRules()
        {
            // ConnectedLinkages and Measure are made relevant together, only while IsActive is
            // relevant and true.
            Rule.IfRelevantAndTrue(IsActive).SetRelevant(ConnectedLinkages, Measure);
            return;
        }

        private void SubscribeEvents()
        {
            // Detaching first means a repeated call leaves each handler attached once, not twice.
            UnsubscribeEvents();
            m_Measure.ValueChanged += OnMeasureChanged;
            m_UserValue.Unit.ValueChanged += OnUserValueChanged;
            m_UserValue.Precision.ValueChanged += OnUserValueChanged;
            return;
        }

        private void UnsubscribeEvents()
        {
            m_Measure.ValueChanged -= OnMeasureChanged;
            m_UserValue.Unit.ValueChanged -= OnUserValueChanged;
            m_UserValue.Precision.ValueChanged -= OnUserValueChanged;
            return;
        }

        private void OnMeasureChanged(object sender, EventArgs e)
        {
            // Every measure change refreshes units, unlike user-value changes, which
            // UpdateUserMeasureUnit filters by measure.
            UpdateUnitsDependsOnMeasure();
            return;
        }

        private void OnUserValueChanged(object sender, EventArgs e)
        {
            UpdateUserMeasureUnit();
            return;
        }
    }
}
