/*
 * Adapts a pair of generated records, one for process-output settings and one for the physical
 * output's capabilities, into a model of observable properties. The constructor builds every
 * property once. Each property writes to a field of those records through SetValue and reads that
 * field back, so the records themselves hold the state. Device capabilities supply the value
 * bounds, the current-output type and the list of supported combination modes. Read-only members
 * pass through to the device record.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class ProcessOutput : ModelBase, IProcessOutput, IDeviceProcessOutput
    {
        private readonly IDevicePin m_DevicePin;
        private readonly Generated.ProcessOutput m_Output;
        private readonly Generated.DeviceProcessOutput m_DeviceOutput;

        /// <summary>
        /// Both records must be non-null, because the constructor dereferences them straight away
        /// and the getters of the properties read them later.
        /// </summary>
        public ProcessOutput(Generated.ProcessOutput output, Generated.DeviceProcessOutput deviceOutput, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_Output = output;
            m_DeviceOutput = deviceOutput;

            // The pin wraps the same device record and change handler, so pin edits and property
            // edits are reported through one handler.
            m_DevicePin = new DevicePinOut(deviceOutput, dataChangedHandler);

            IsActive = new FluxusProperty<bool>("IsActive", v => SetValue(ref m_Output.isActivated, v), () => m_Output.isActivated, null);
            IsSrcTakeStatus = new FluxusProperty<bool>("IsSrcTakeStatus", v => SetValue(ref m_Output.isSrcTakeStatus, v), () => m_Output.isSrcTakeStatus, ArmFluxusDefaults.Values.User.BoolFalse);
            IsNormallyClosed = new FluxusProperty<bool>("IsNormallyClosed", v => SetValue(ref m_Output.isNormallyClosed, v), () => m_Output.isNormallyClosed, ArmFluxusDefaults.Values.User.BoolFalse);
            SourceChannel = new FluxusPropertyWithString("SourceChannel", v => SetValue(ref m_Output.SourceChannel, v), () => m_Output.SourceChannel, 1u, null);
            // The enum is stored as its name string. Writing Impulse-type values stores their
            // names, and reading goes back through GetSourceRid, so a stored name that matches no
            // member reads as Unknown.
            SourceItemRID = new FluxusProperty<EProcessOutputSourceRid>("SourceItemRID", v => SetValue(ref m_Output.SourceItemRID, Enum.GetName(typeof(EProcessOutputSourceRid), v)), () => GetSourceRid(m_Output.SourceItemRID), null);
            IsAbsOfSource = new FluxusProperty<bool>("IsAbsOfSource", v => SetValue(ref m_Output.Scaling.isAbsOfSource, v), () => m_Output.Scaling.isAbsOfSource, ArmFluxusDefaults.Values.User.BoolFalse);
            ScalingSourceFrom = new FluxusProperty<double>("ScalingSourceFrom", v => SetValue(ref m_Output.Scaling.SourceFrom, v), () => m_Output.Scaling.SourceFrom, ArmFluxusDefaults.Values.User.DoubleZero);
            ScalingSourceTo = new FluxusProperty<double>("ScalingSourceTo", v => SetValue(ref m_Output.Scaling.SourceTo, v), () => m_Output.Scaling.SourceTo, ArmFluxusDefaults.Values.User.DoubleTen);

            // One container is shared by the three percentage properties, so all of them are
            // bounded by the device's MinVal and MaxVal.
            var scalingMinMaxPer = new CustomMinMaxContainer<double>(deviceOutput.MinVal, deviceOutput.MaxVal, false);

            ScalingPhysicalFromPer = new BoundedFluxusProperty<double>("ScalingPhysicalFromPer", v => SetValue(ref m_Output.Scaling.PhysicalFrom_per, v), () => m_Output.Scaling.PhysicalFrom_per, scalingMinMaxPer, ArmFluxusDefaults.Values.User.DoubleZero);
            ScalingPhysicalToPer = new BoundedFluxusProperty<double>("ScalingPhysicalToPer", v => SetValue(ref m_Output.Scaling.PhysicalTo_per, v), () => m_Output.Scaling.PhysicalTo_per, scalingMinMaxPer, ArmFluxusDefaults.Values.User.DoubleOneHundred);
            ScalingPhysicalErrorPer = new BoundedFluxusProperty<double>("ScalingPhysicalErrorPer", v => SetValue(ref m_Output.Scaling.PhysicalError_per, v), () => m_Output.Scaling.PhysicalError_per, scalingMinMaxPer, ArmFluxusDefaults.Values.User.DoubleZero);
            // The mode is stored as a uint and read back through int; unset records fall back to
            // HoldOutput as the default.
            ErrorMode = new FluxusProperty<EErrorModeType>("ErrorMode", v => SetValue(ref m_Output.Scaling.ErrorMode_ENUM, (uint)v), () => (EErrorModeType)(int)m_Output.Scaling.ErrorMode_ENUM, new CustomDefaultContainer<EErrorModeType>(EErrorModeType.HoldOutput));

            ScalingPulseValue = new BoundedFluxusProperty<double>("ScalingPulseValue", v => SetValue(ref m_Output.Scaling.PulseValue, v), () => m_Output.Scaling.PulseValue, ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble, null);
            // The maximum is converted from milliseconds to seconds: a default of 500 ms gives an
            // upper bound of 0.5.
            var pulseWidthMinMax = new CustomMinMaxContainer<double>(0D, ArmFluxusDefaults.Values.MaxImpulseWidthMs.AsUInt.Default * 0.001, false);
            // The property works in seconds while the record holds microseconds: setting 0.002
            // stores 2000, and reading 2000 returns 0.002.
            ScalingPulseWidth = new BoundedFluxusProperty<double>("ScalingPulseWidth", v => SetValue(ref m_Output.Scaling.PulseWidth_us, v * 1000000.0), () => m_Output.Scaling.PulseWidth_us / 1000000.0, pulseWidthMinMax, null);
            // OutputType reads m_DeviceOutput, so this line must stay after that field is
            // assigned.
            var isKombiValueRelevant = OutputType == EProcessOutputType.BinaryCombi;
            // Specs is narrowed to a byte for the lookup. The Optional's flag is true only for
            // BinaryCombi outputs.
            CurrentOutputType = new Optional<ECurrentOutputType>(ArmFlxConstants.CurrentOutputSpecs.GetCurrentOutputType((byte)m_DeviceOutput.Specs), isKombiValueRelevant);

            // GetSupportedKombiModes is an iterator, so its checks run each time the list is
            // enumerated, not here.
            KombiMode = new FluxusPropertySupportedValues<KombiMode>("KombiMode", v => SetValue(ref m_Output.Scaling.KombiMode_ENUM, (uint)v), () => (KombiMode)(int)m_Output.Scaling.KombiMode_ENUM, GetSupportedKombiModes(), null);
        }

        /// <summary>
        /// A pulse-capable frequency output offers Impulse, Frequency and ImpulseAsFrequency; an
        /// output that is neither offers no modes, giving an empty list.
        /// </summary>
        private IEnumerable<KombiMode> GetSupportedKombiModes()
        {
            // The two checks are independent. A pulse-capable output that is not a frequency
            // output gets only Impulse, and a frequency output without pulse support gets
            // Frequency and ImpulseAsFrequency.
            if (CanHandlePulses)
                yield return LordeNo.Contracts.DataSource.KombiMode.Impulse;
            if (OutputType == EProcessOutputType.Frequency)
            {
                yield return LordeNo.Contracts.DataSource.KombiMode.Frequency;
                yield return LordeNo.Contracts.DataSource.KombiMode.ImpulseAsFrequency;
            }
        }

        /// <summary>
        /// Read-only here, since no property in this class writes isLinked.
        /// </summary>
        public bool IsLinked
        {
            get { return m_Output.isLinked; }
        }

        public bool IsHARTOutput
        {
            get { return m_DeviceOutput.IsHartOutput; }
        }

        public bool CanHandlePulses
        {
            get { return m_DeviceOutput.CanHandlePulse; }
        }

        public IDevicePin DevicePin
        {
            get { return m_DevicePin; }
        }

        public EProcessOutputType OutputType
        {
            // The device enum value is cast through int without validation, so a value outside the
            // enum comes through as an undefined member.
            get { return (EProcessOutputType)(int)m_DeviceOutput.ProcOutKind_ENUM; }
        }

        public uint OutKindPhysical
        {
            get { return m_DeviceOutput.ProcOutKindPhys; }
        }

        /// <summary>
        /// Unlike the other properties, this one has a public setter, so callers can replace the
        /// value computed in the constructor.
        /// </summary>
        public Optional<ECurrentOutputType> CurrentOutputType { get; set; }

        private static EProcessOutputSourceRid GetSourceRid(string sourceRidName)
        {
            EProcessOutputSourceRid sourceRid;
            // Parsing ignores case, so "impulse" and "IMPULSE" both match. A null, empty or
            // unknown name makes TryParse fail and yields Unknown.
            return !Enum.TryParse(sourceRidName, true, out sourceRid) ? EProcessOutputSourceRid.Unknown : sourceRid;
        }

        /// <summary>
        /// These are assigned only in the constructor, so each one keeps the same instance for the
        /// object's lifetime.
        /// </summary>
        public IFluxusProperty<bool> IsActive { get; private set; }
        public IFluxusProperty<bool> IsSrcTakeStatus { get; private set; }
        public IFluxusProperty<bool> IsNormallyClosed { get; private set; }
        public IFluxusPropertyWithString SourceChannel { get; private set; }
        public IFluxusProperty<EProcessOutputSourceRid> SourceItemRID { get; private set; }
        public IFluxusProperty<bool> IsAbsOfSource { get; private set; }
        public IFluxusProperty<double> ScalingSourceFrom { get; private set; }
        public IFluxusProperty<double> ScalingSourceTo { get; private set; }
        public IBoundedFluxusProperty<double> ScalingPhysicalFromPer { get; private set; }
        public IBoundedFluxusProperty<double> ScalingPhysicalToPer { get; private set; }
        public IBoundedFluxusProperty<double> ScalingPhysicalErrorPer { get; private set; }
        public IFluxusProperty<EErrorModeType> ErrorMode { get; private set; }
        public IBoundedFluxusProperty<double> ScalingPulseValue { get; private set; }
        public IBoundedFluxusProperty<double> ScalingPulseWidth { get; private set; }
        public IFluxusPropertyWithSupportedValues<KombiMode> KombiMode { get; private set; }
    }
}
