/*
 * Converts the process-output setup section of a configuration buffer between its raw
 * tBI_OutputsSetup structure and ProcessOutput objects. FromBuffer checks bounds, then reads the
 * structure after the header and a fixed reserved block; ToBuffer writes them back in the same
 * order. Update copies ProcessOutput values into the held structure in place, and GetData reads
 * them back out. Raw fields that Update does not touch keep their buffer values.
 */
using System.Linq;
using LordeNo.Common;
using System;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class ProcessOutputsBlob : Blob
    {
        /// <summary>
        /// Size of the opaque trailing block that is read and written back unchanged.
        /// </summary>
        private const int OutputsReservedSize = 184;

        private tBI_OutputsSetup m_OutputsSetup;
        private readonly byte[] m_Reserved;

        private ProcessOutputsBlob(BlobHeader header, ref tBI_OutputsSetup outputsSetup, byte[] reserved)
            : base(header)
        {
            m_OutputsSetup = outputsSetup;
            m_Reserved = reserved;
        }

        /// <summary>
        /// Returns null when the buffer cannot hold the header plus UsedSize bytes from offset.
        /// </summary>
        public static ProcessOutputsBlob FromBuffer(BlobHeader header, Byte[] buffer, int offset)
        {
            if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
            {
                return null;
            }

            offset += BlobHeader.DataOffset;

            tBI_OutputsSetup outputsSetup = new tBI_OutputsSetup();
            Marshalling.ReadStructure<tBI_OutputsSetup>(buffer, ref offset, ref outputsSetup);

            byte[] reserved = ReadBytes(buffer, ref offset, OutputsReservedSize);

            return new ProcessOutputsBlob(header, ref outputsSetup, reserved);
        }

        public override int ToBuffer(byte[] buffer, int offset)
        {
            Header.ToBuffer(buffer, ref offset);
            Marshalling.WriteStructure<tBI_OutputsSetup>(m_OutputsSetup, buffer, ref offset);
            WriteBytes(m_Reserved, buffer, ref offset);

            return Header.BlobSize;
        }

        /// <summary>
        /// Clamps SetupsNumber to the array length so an oversized stored count cannot index past
        /// Setups.
        /// </summary>
        public int Count
        {
            get { return (int)Math.Min(m_OutputsSetup.SetupsNumber, (uint)m_OutputsSetup.Setups.Length); }
        }

        /// <summary>
        /// Outputs beyond the structure's capacity are dropped. Slots past the new count are left
        /// as they were, and only SetupsNumber keeps them out of GetData.
        /// </summary>
        public void Update(ProcessOutput[] processOutputs)
        {
            // InfoOptBits initialisieren
            m_OutputsSetup.InfoOptBits = 0;

            // Aktuelle Anzahl ermitteln
            int currentCount = processOutputs.Length;

            // Maximalanzahl ermitteln
            int maxCount = GetFieldElementCount(typeof(tBI_OutputsSetup), "Setups");

            // Auf Maximalanzahl reduzieren
            currentCount = Math.Min(currentCount, maxCount);

            m_OutputsSetup.SetupsNumber = (uint)currentCount;
            for (int i = 0; i < currentCount; i++)
            {
                Update(ref m_OutputsSetup.Setups[i], processOutputs[i]);
            }
        }

        public ProcessOutput[] GetData()
        {
            int count = (int)Math.Min(m_OutputsSetup.SetupsNumber, (uint)m_OutputsSetup.Setups.Length);
            ProcessOutput[] data = new ProcessOutput[count];

            for (int i = 0; i < count; i++)
                data[i] = GetData(ref m_OutputsSetup.Setups[i]);

            return data;
        }

        /// <summary>
        /// InfoOptBits is copied as is, with no bits overridden. Name and RID go into fixed-size
        /// ANSI arrays, and the source channel string is reduced to a single channel byte.
        /// </summary>
        private static void Update(ref tBI_OutputSetup raw, ProcessOutput processOutput)
        {
            raw.InfoOptBits = processOutput.InfoOptBits;

            StringToAnsiArray(processOutput.Name, ref raw.Name);
            raw.Activated = BoolToBool8(processOutput.isActivated);
            raw.Linked = BoolToBool8(processOutput.isLinked);
            raw.NormallyClosed = BoolToBool8(processOutput.isNormallyClosed);
            raw.ChanCode = ChannelStringToByte(processOutput.SourceChannel);
            StringToAnsiArray(processOutput.SourceItemRID, ref raw.RIDChars);
            raw.SourceStatus = BoolToBool8(processOutput.isSrcTakeStatus);

            UpdateScaling(ref raw, processOutput.Scaling);
        }

        /// <summary>
        /// Doubles are narrowed to float. KombiMode_ENUM is cut to a byte before the enum cast, so
        /// only its low byte is kept.
        /// </summary>
        private static void UpdateScaling(ref tBI_OutputSetup raw, ProcessOutputScaling scaling)
        {
            raw.Val0 = (float)scaling.SourceFrom;
            raw.Val100 = (float)scaling.SourceTo;
            raw.Phy0_per = (float)scaling.PhysicalFrom_per;
            raw.Phy100_per = (float)scaling.PhysicalTo_per;
            raw.PhyErr_per = (float)scaling.PhysicalError_per;

            raw.ErrMode.AsIntXX = scaling.ErrorMode_ENUM;
            raw.AbsMode = BoolToBool8(scaling.isAbsOfSource);
            raw.ImpulseThreshold = (float)scaling.PulseValue;
            raw.ImpulseWidth_us = (uint)scaling.PulseWidth_us;
            raw.KombiMode = (KombiMode_t)(byte)scaling.KombiMode_ENUM;
        }

        /// <summary>
        /// isNormallyClosedSpecified is set so the normally-closed flag counts as present even when
        /// it is false.
        /// </summary>
        private static ProcessOutput GetData(ref tBI_OutputSetup raw)
        {
            var data = new ProcessOutput
            {
                InfoOptBits = raw.InfoOptBits,
                Name = ArrayToString(raw.Name),
                isActivated = Bool8ToBool(raw.Activated),
                isLinked = Bool8ToBool(raw.Linked),
                isNormallyClosedSpecified = true,
                isNormallyClosed = Bool8ToBool(raw.NormallyClosed),
                SourceChannel = ChannelByteToString(raw.ChanCode),
                SourceItemRID = ArrayToString(raw.RIDChars),
                isSrcTakeStatus = Bool8ToBool(raw.SourceStatus),
                Scaling = GetScaling(ref raw)
            };
            return data;
        }

        /// <summary>
        /// Mirrors UpdateScaling field for field; KombiMode_ENUMSpecified is set so the mode counts
        /// as present even when it is 0.
        /// </summary>
        private static ProcessOutputScaling GetScaling(ref tBI_OutputSetup raw)
        {
            var data = new ProcessOutputScaling
            {
                SourceFrom = raw.Val0,
                SourceTo = raw.Val100,
                PhysicalFrom_per = raw.Phy0_per,
                PhysicalTo_per = raw.Phy100_per,
                PhysicalError_per = raw.PhyErr_per,
                ErrorMode_ENUM = raw.ErrMode.AsIntXX,
                isAbsOfSource = Bool8ToBool(raw.AbsMode),
                PulseValue = raw.ImpulseThreshold,
                PulseWidth_us = raw.ImpulseWidth_us,
                KombiMode_ENUM = (byte)raw.KombiMode,
                KombiMode_ENUMSpecified = true
            };
            return data;
        }
    }
}
