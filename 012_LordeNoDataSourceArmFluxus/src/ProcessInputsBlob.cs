/*
 * Converts the process-input setup section of a device configuration buffer between its raw
 * marshalled structure and the ProcessInput objects used elsewhere. FromBuffer checks bounds,
 * reads the tBI_InputsSetup structure that follows the header and then a fixed reserved block.
 * ToBuffer writes header, structure and reserved block back in that same order. Update overwrites
 * the held structure in place from a ProcessInput array. GetData builds ProcessInputs from it,
 * using an optional Device description to recover measure kinds that the raw form folds into a
 * generic property.
 */
using System;
using System.Linq;
using LordeNo.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class ProcessInputsBlob : Blob
    {
        /// <summary>
        /// Size of the opaque block after the setup structure; it is read and written back
        /// unchanged so a write reproduces the bytes that were read.
        /// </summary>
        private const int InputsReservedSize = 232;
        /// <summary>
        /// Bit within each input's InfoOptBits that records the PT1000 sensor flag; written by
        /// UpdateInput and read back by GetData.
        /// </summary>
        private const uint InfoBitSensorIsPt1000 = 1u;
        /// <summary>
        /// Bit within each input's InfoOptBits that carries UseAsActiveCurrentInput.
        /// </summary>
        private const uint InfoBitUsing = 2u;

        /// <summary>
        /// Not readonly because Update changes its counters and Setups entries in place through
        /// ref.
        /// </summary>
        private tBI_InputsSetup m_InputsSetup;
        private readonly byte[] m_Reserved;

        private ProcessInputsBlob(BlobHeader header, tBI_InputsSetup inputsSetup, byte[] reserved)
            : base(header)
        {
            m_InputsSetup = inputsSetup;
            m_Reserved = reserved;
        }

        /// <summary>
        /// Returns null when the buffer cannot hold the header plus UsedSize bytes; with offset
        /// 100, DataOffset 8 and UsedSize 500, any buffer shorter than 608 bytes gives null.
        /// </summary>
        public static ProcessInputsBlob FromBuffer(BlobHeader header, Byte[] buffer, int offset)
        {
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                return null;
            }

            // Skips the header; ReadStructure and ReadBytes each advance offset past what they
            // consume, so the reserved block is taken directly after the structure.
            offset += BlobHeader.DataOffset;

            tBI_InputsSetup inputsSetup = new tBI_InputsSetup();
            Marshalling.ReadStructure<tBI_InputsSetup>(buffer, ref offset, ref inputsSetup);

            byte[] reserved = ReadBytes(buffer, ref offset, InputsReservedSize);
            return new ProcessInputsBlob(header, inputsSetup, reserved);
        }

        /// <summary>
        /// Writes in the same order FromBuffer reads and returns the header's BlobSize, not a count
        /// of the bytes written here.
        /// </summary>
        public override int ToBuffer(Byte[] buffer, int offset)
        {
            Header.ToBuffer(buffer, ref offset);
            Marshalling.WriteStructure(m_InputsSetup, buffer, ref offset);
            WriteBytes(m_Reserved, buffer, ref offset);

            return Header.BlobSize;
        }

        /// <summary>
        /// Clamps the stored count to the array length so an oversized SetupsNumber cannot index
        /// past Setups; for example, SetupsNumber 40 with a 32-element array gives 32.
        /// </summary>
        public int Count
        {
            get { return (int)Math.Min(m_InputsSetup.SetupsNumber, (uint)m_InputsSetup.Setups.Length); }
        }

        /// <summary>
        /// Entries are written in place, so raw fields that UpdateInput does not set keep their
        /// buffer values. Inputs beyond capacity are dropped; 20 inputs with room for 16 store the
        /// first 16 and set SetupsNumber to 16.
        /// </summary>
        public void Update(ProcessInput[] processInputs)
        {
            // InfoOptBits initialisieren
            m_InputsSetup.InfoOptBits = 0;

            // Aktuelle Anzahl ermitteln
            int currentCount = processInputs.Length;

            // Maximalanzahl ermitteln
            int maxCount = GetFieldElementCount(typeof(tBI_InputsSetup), "Setups");

            // Auf Maximalanzahl reduzieren
            currentCount = Math.Min(currentCount, maxCount);

            m_InputsSetup.SetupsNumber = (uint)currentCount;
            // i is declared outside the loop so the second loop continues from the first unused
            // slot.
            int i;
            for (i = 0; i < currentCount; i++)
            {
                UpdateInput(ref m_InputsSetup.Setups[i], processInputs[i]);
            }

            // überzählige entwerten
            for (; i < maxCount; i++)
            {
                // Slots past the new count are only marked inactive; their other fields stay as
                // they were, and SetupsNumber excludes them from GetData.
                m_InputsSetup.Setups[i].Activated = BoolToBool8(false);
            }
        }

        /// <summary>
        /// deviceDescription may be null; every input then gets type Unknown, so a Generic property
        /// maps to GPP.Undef rather than a user-value GPP.
        /// </summary>
        public ProcessInput[] GetData(Device deviceDescription)
        {
            int count = (int)Math.Min(m_InputsSetup.SetupsNumber, (uint)m_InputsSetup.Setups.Length);
            ProcessInput[] data = new ProcessInput[count];

            for (int i = 0; i < count; i++)
            {
                EProcessInputType inputType =
                    GetTypeFromDeviceDescription(ArrayToString(m_InputsSetup.Setups[i].Name), deviceDescription);
                data[i] = GetData(ref m_InputsSetup.Setups[i], inputType);
            }

            return data;
        }

        /// <summary>
        /// Finds the first described process input whose Name equals the raw name under ordinal,
        /// case-sensitive comparison. A null description or no match yields Unknown; otherwise the
        /// description's kind is cast directly to EProcessInputType.
        /// </summary>
        private static EProcessInputType GetTypeFromDeviceDescription(string name, Device deviceDescription)
        {
            if (deviceDescription == null)
                return EProcessInputType.Unknown;

            DeviceProcessInput foundInput = deviceDescription.ProcessInputs.FirstOrDefault(oneElem => string.Equals(oneElem.Name, name));
            if (foundInput == null)
            {
                return EProcessInputType.Unknown;
            }

            return (EProcessInputType)foundInput.ProcInpKind_ENUM;
        }

        /// <summary>
        /// Fills one raw entry from a ProcessInput. InfoOptBits is copied first, and then the using
        /// bit and the PT1000 bit are overridden, so those two bits follow their dedicated
        /// properties while all other bits pass through.
        /// </summary>
        private static void UpdateInput(ref tBI_InputSetup raw, ProcessInput processInput)
        {
            raw.InfoOptBits = processInput.InfoOptBits; // 2.44 Initially move all option bits from flux as they are.
            SetBit(ref raw.InfoOptBits, InfoBitUsing, processInput.UseAsActiveCurrentInput);

            raw.Activated = BoolToBool8(processInput.isActivated);
            StringToAnsiArray(processInput.Name, ref raw.Name);

            // Undef, the three user values and any unlisted GPP all become the generic property
            // here, so GetData needs the device description to tell them apart again.
            raw.PhyProp.AsEnum = GetInputPhyPropFromGPP((GPP)processInput.Measure_AsGPP_ENUM);

            // User name and unit go into fixed-width Unicode arrays sized 16 and 6 characters.
            raw.UserName = StringToUnicodeArray(processInput.UserMeasureName, 16);
            raw.UserUnit = StringToUnicodeArray(processInput.UserMeasureUnit, 6);
            raw.DecimalPlaces = processInput.UserMeasureDigits;

            // Scaling doubles are narrowed to float, so any precision beyond single precision is
            // lost on a round trip.
            raw.Phy0_per = (float)processInput.Scaling.InputFrom_per;
            raw.Phy100_per = (float)processInput.Scaling.InputTo_per;
            raw.Val0 = (float)processInput.Scaling.PropertyFrom;
            raw.Val100 = (float)processInput.Scaling.PropertyTo;

            // With error detection on, a mode already set in the raw entry is kept, and only an
            // unset mode (0) becomes ErrOnHigher. With it off, the mode is forced to Disabled. A
            // fresh entry therefore gets ErrOnHigher, while a stored non-zero mode survives being
            // re-enabled.
            raw.Error.Mode.AsEnum = processInput.Scaling.isErrorDetection
                ? ((byte)raw.Error.Mode.AsEnum == 0 ? InputErrMode_t.InputErrMode_ErrOnHigher : raw.Error.Mode.AsEnum)
                : InputErrMode_t.InputErrMode_Disabled;
            raw.Error.PhyErr_per = (float)processInput.Scaling.ErrorValue_per;

            ProcessInputTrigger trigger = processInput.Trigger;

            raw.AnalogAsBinary.Enabled = BoolToBool8(trigger.isEnabled);
            raw.AnalogAsBinary.Trigger = (float)trigger.Value;
            raw.AnalogAsBinary.Hysteresis = (float)trigger.Hysteresis;
            raw.AnalogAsBinary.Glitch = (float)trigger.GlitchInterval;
            // The trigger condition is stored as a single byte.
            raw.AnalogAsBinary.InputTrgFun.AsIntXX = (byte)trigger.Condition;

            raw.TempOffset.Enabled = BoolToBool8(processInput.TempOffset.isEnabled);
            raw.TempOffset.Offset = (float)processInput.TempOffset.Value;

            // TempSensorPT1000 is a byte flag; it sets or clears the PT1000 bit after the bulk
            // copy at the top of the method.
            bool pt1000 = Bool8ToBool(processInput.TempSensorPT1000);
            raw.InfoOptBits = BoolToBool32(raw.InfoOptBits, pt1000, InfoBitSensorIsPt1000);

            // Any non-zero NegateBinaryInput counts as true.
            raw.BinaryInput.NegateBinary = BoolToBool8(processInput.NegateBinaryInput != 0);
        }

        /// <summary>
        /// Maps a GPP measure to the raw physical property. Each named measure has its own
        /// property, while Undef, the three user values and any other GPP become Generic.
        /// </summary>
        private static InputPhyProp_t GetInputPhyPropFromGPP(GPP gpp)
        {
            GPP Gpp = gpp;
            switch (Gpp)
            {
                case GPP.Undef:
                    return InputPhyProp_t.InputPhyProp_Generic;
                case GPP.UserValue:
                    return InputPhyProp_t.InputPhyProp_UserValue;
                case GPP.Temperature:
                    return InputPhyProp_t.InputPhyProp_Temperature;
                case GPP.Pressure:
                    return InputPhyProp_t.InputPhyProp_Pressure;
                case GPP.Density:
                    return InputPhyProp_t.InputPhyProp_Density;
                case GPP.ViscosityKIN:
                    return InputPhyProp_t.InputPhyProp_KinViscosity;
                case GPP.ViscosityDYN:
                    return InputPhyProp_t.InputPhyProp_DynViscosity;
                case GPP.GasCompFactor:
                    return InputPhyProp_t.InputPhyProp_GasCompFactor;
                case GPP.Conductance:
                    return InputPhyProp_t.InputPhyProp_Conductance;
                case GPP.pHValue:
                    return InputPhyProp_t.InputPhyProp_pHValue;
                case GPP.SoundSpeed:
                    return InputPhyProp_t.InputPhyProp_SoundSpeed;
                case GPP.VolumeFlow:
                    return InputPhyProp_t.InputPhyProp_VolumeFlow;
                case GPP.FluidIndex:
                    return InputPhyProp_t.InputPhyProp_FluidSelector;

                case GPP.GPP_USERVALUE1:
                    return InputPhyProp_t.InputPhyProp_Generic;
                case GPP.GPP_USERVALUE2:
                    return InputPhyProp_t.InputPhyProp_Generic;
                case GPP.GPP_USERVALUE3:
                    return InputPhyProp_t.InputPhyProp_Generic;

                default:
                    return InputPhyProp_t.InputPhyProp_Generic;
            }
        }

        /// <summary>
        /// Builds a ProcessInput from one raw entry; type matters only when the property is
        /// Generic. The PT1000 and negate flags come out as exactly 0 or 1.
        /// </summary>
        private static ProcessInput GetData(ref tBI_InputSetup raw, EProcessInputType type)
        {
            return new ProcessInput
            {
                InfoOptBits = raw.InfoOptBits,
                isActivated = Bool8ToBool(raw.Activated),
                UseAsActiveCurrentInput = Bool32ToBool(raw.InfoOptBits, InfoBitUsing),
                Name = ArrayToString(raw.Name),
                UserMeasureName = ArrayToString(raw.UserName),
                UserMeasureUnit = ArrayToString(raw.UserUnit),
                UserMeasureDigits = raw.DecimalPlaces,
                Measure_AsGPP_ENUM = (uint)GetGPPFromInputPhyProp(raw.PhyProp.AsEnum, type),
                Scaling = GetScaling(ref raw),
                Trigger = GetTrigger(ref raw),
                TempOffset = GetTempOffset(ref raw),
                TempSensorPT1000 = (Bool32ToBool(raw.InfoOptBits, InfoBitSensorIsPt1000)) ? (byte)1 : (byte)0,
                NegateBinaryInput = Bool8ToBool(raw.BinaryInput.NegateBinary) ? (byte)1 : (byte)0
            };
        }

        /// <summary>
        /// Reverses GetInputPhyPropFromGPP. For Generic, the input type chooses the GPP:
        /// Temperature gives Temperature, CombinedError, Binary and AnalogOutput give user values 1
        /// to 3, and anything else gives Undef. For example, a Generic input described as Binary
        /// comes back as GPP_USERVALUE2.
        /// </summary>
        internal static GPP GetGPPFromInputPhyProp(InputPhyProp_t prop, EProcessInputType type)
        {
            switch (prop)
            {
                case InputPhyProp_t.InputPhyProp_Generic:
                    switch (type)
                    {
                        case EProcessInputType.Temperature:
                            return GPP.Temperature;

                            case EProcessInputType.CombinedError:
                            return GPP.GPP_USERVALUE1;

                        case EProcessInputType.Binary:
                            return GPP.GPP_USERVALUE2;

                        case EProcessInputType.AnalogOutput:
                            return GPP.GPP_USERVALUE3;

                        default:
                            return GPP.Undef;
                    }

                case InputPhyProp_t.InputPhyProp_UserValue:
                    return GPP.UserValue;

                case InputPhyProp_t.InputPhyProp_Temperature:
                    return GPP.Temperature;

                case InputPhyProp_t.InputPhyProp_Pressure:
                    return GPP.Pressure;

                case InputPhyProp_t.InputPhyProp_Density:
                    return GPP.Density;

                case InputPhyProp_t.InputPhyProp_KinViscosity:
                    return GPP.ViscosityKIN;

                case InputPhyProp_t.InputPhyProp_DynViscosity:
                    return GPP.ViscosityDYN;

                case InputPhyProp_t.InputPhyProp_GasCompFactor:
                    return GPP.GasCompFactor;

                case InputPhyProp_t.InputPhyProp_Conductance:
                    return GPP.Conductance;

                case InputPhyProp_t.InputPhyProp_pHValue:
                    return GPP.pHValue;

                case InputPhyProp_t.InputPhyProp_SoundSpeed:
                    return GPP.SoundSpeed;

                case InputPhyProp_t.InputPhyProp_VolumeFlow:
                    return GPP.VolumeFlow;

                case InputPhyProp_t.InputPhyProp_FluidSelector:
                    return GPP.FluidIndex;

                default:
                    return GPP.Undef;
            }
        }

        /// <summary>
        /// isErrorDetection is true for every mode except Disabled, which matches how UpdateInput
        /// writes the mode.
        /// </summary>
        private static ProcessInputScaling GetScaling(ref tBI_InputSetup raw)
        {
            return new ProcessInputScaling()
            {
                InputFrom_per = raw.Phy0_per,
                InputTo_per = raw.Phy100_per,
                PropertyFrom = raw.Val0,
                PropertyTo = raw.Val100,
                isErrorDetection = (raw.Error.Mode.AsEnum != InputErrMode_t.InputErrMode_Disabled),
                ErrorValue_per = raw.Error.PhyErr_per
            };
        }

        private static ProcessInputTempOffset GetTempOffset(ref tBI_InputSetup raw)
        {
            var data = new ProcessInputTempOffset()
            {
                isEnabled = Bool8ToBool(raw.TempOffset.Enabled),
                Value = raw.TempOffset.Offset
            };

            return data;
        }

        /// <summary>
        /// ConditionSpecified is set so the condition is treated as present even when its value is
        /// 0.
        /// </summary>
        private static ProcessInputTrigger GetTrigger(ref tBI_InputSetup raw)
        {
            var data = new ProcessInputTrigger()
            {
                isEnabled = Bool8ToBool(raw.AnalogAsBinary.Enabled),
                Value = raw.AnalogAsBinary.Trigger,
                Hysteresis = raw.AnalogAsBinary.Hysteresis,
                GlitchInterval = raw.AnalogAsBinary.Glitch,
                Condition = raw.AnalogAsBinary.InputTrgFun.AsIntXX,
                ConditionSpecified = true
            };

            return data;
        }
    }
}
