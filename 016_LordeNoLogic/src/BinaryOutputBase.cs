/*
 * Builds the configuration model of one binary process output pin on top of PinBase. It wraps the
 * physical output's values and adds them as child items in a fixed order. The output kind and
 * pulse capability are read from the physical output once, in the constructor. The active flag is
 * created first because the source and scaling items are built with it.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class BinaryOutputBase : PinBase, ILogicBinaryOutput
    {
        readonly IProcessOutput m_ProcessOutput;
        TransmitterValue<bool> m_IsActive;
        TransmitterValue<bool> m_IsNormallyOpen;
        ProcessOutputSource m_Source;
        ProcessOutputImpulseScaling m_ImpulseScaling;
        ProcessOutputScaling m_Scaling;

        protected BinaryOutputBase(
            ITransmitterItemContainer container,
            IProcessOutput physicalProcessOutput,
            TransmitterUnitSelector unitSelector,
            ITransmitterValue<bool> isHpiMeasure,
            MeasurementTasksCollection measurementTasks,
            bool canOnlyHandleStatus
            )
            : base(container, physicalProcessOutput.DevicePin.Name)
        {
            m_ProcessOutput = physicalProcessOutput;
            // These two values are copied at construction time, so a later change on the physical
            // output does not show up here.
            ProcessOutputKind = physicalProcessOutput.OutputType;
            CanHandleImpulse = m_ProcessOutput.CanHandlePulses;
            Initialize(isHpiMeasure, unitSelector, measurementTasks, canOnlyHandleStatus);
        }

        public EProcessOutputType ProcessOutputKind { get; private set; }

        public bool CanHandleImpulse { get; private set; }

        public ITransmitterValue<bool> IsActive { get { return m_IsActive; } }

        public ITransmitterValue<bool> IdleStateIsNormallyOpen { get { return m_IsNormallyOpen; } }

        public IProcessOutputSource Source { get { return m_Source; } }

        public IProcessOutputScaling Scaling { get { return m_Scaling; } }

        public IProcessOutputImpulseScaling ImpulseScaling { get { return m_ImpulseScaling; } }

        public string Terminals { get { return Helpers.ReadTerminals(m_ProcessOutput.DevicePin); } }

        internal ProcessOutputSource GetSource()
        {
            return m_Source;
        }

        void Initialize(ITransmitterValue<bool> isHpiMeasure, TransmitterUnitSelector unitSelector, MeasurementTasksCollection measurementTasks, bool canOnlyHandleStatus)
        {
            // This value is created before the source and the scaling, because both receive it in
            // their constructors.
            m_IsActive = new TransmitterValue<bool>(this, Localization.IsActiveOutput, m_ProcessOutput.IsActive);

            // This value presents the stored normally-closed flag inverted. If the physical output
            // holds IsNormallyClosed false, this reads true, and setting it to true stores false.
            m_IsNormallyOpen = new TransmitterValue<bool>(this, Localization.ProcessOutputIdleState, () => !m_ProcessOutput.IsNormallyClosed.Value,
                f => m_ProcessOutput.IsNormallyClosed.Value = !f);

            var localization = new LocalizationInfo(() => Setup.CommonSource);
            m_Source = new ProcessOutputSource(this, localization, m_ProcessOutput, isHpiMeasure, m_IsActive, canOnlyHandleStatus, measurementTasks);

            var localization1 = new LocalizationInfo(() => Setup.InOutPinsScaling);
            m_Scaling = new ProcessOutputScaling(this, localization1, unitSelector, m_IsActive, m_ProcessOutput);

            var localization3 = new LocalizationInfo(() => Setup.InOutPinsImpulseScaling);
            m_ImpulseScaling = new ProcessOutputImpulseScaling(this, localization3, m_ProcessOutput, unitSelector);

            // The children are registered in this order: active flag, idle state, source, scaling,
            // impulse scaling.
            AddItem(m_IsActive);
            AddItem(m_IsNormallyOpen);
            AddItem(m_Source);
            AddItem(m_Scaling);
            AddItem(m_ImpulseScaling);
        }
    }
}
