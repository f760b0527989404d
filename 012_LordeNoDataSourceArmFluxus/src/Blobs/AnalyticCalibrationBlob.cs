/*
 * Holds a calibration blob whose payload is a 36-byte prefix followed by fixed 512-byte probe
 * records. The prefix is the next free slot, 31 reserved bytes, the probe count, the probe size
 * and one reserved byte. FromBuffer parses this layout and hands any other probe size to
 * UnknownBlob, while ToBuffer writes the same fields back in the same order. GetData groups
 * consecutive probes into sample containers that carry the measurement-point details.
 */
namespace LordeNo.DataSource.ArmFluxus.Blobs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Serialization;
	using LordeNo.Common;
	using LordeNo.DataSource.ArmFluxus.Raw;
	using LordeNo.DataSource.Common.Generated;

	internal class AnalyticCalibrationBlob : Blob
	{
		#region Fields

		private readonly sBI_AnalyticFieldCalibrationProbe_t[] m_Probes;
		private readonly Byte m_nextFreeSlot;
		private readonly Byte[] m_reservedBytes;
		private readonly Byte m_reservedByte;

		#endregion

		#region Static Construction

		public static Blob FromBuffer(BlobHeader header, Byte[] buffer, Int32 offset)
		{
			// Returns null when the header plus UsedSize would run past the buffer end.
			if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
				return null;
			Int32 dataOffset = offset + BlobHeader.DataOffset;
			// The prefix reads 1 + 31 + 1 + 2 + 1 = 36 bytes, so probe records begin at offset +
			// 32 + 36.
			Byte nextFreeSlot = ReadByte(buffer, ref dataOffset);
			Byte[] reservedBytes = ReadBytes(buffer, ref dataOffset, 31);
			Byte probesCount = ReadByte(buffer, ref dataOffset);
			UInt16 probeSize = ReadUint16(buffer, ref dataOffset);
			Byte reservedByte = ReadByte(buffer, ref dataOffset);

			if (probeSize == 512)
			{
				// For example, 3 probes need 1536 bytes after the prefix, or null is returned.
				if (dataOffset + probesCount * probeSize > buffer.Length)
					return null;
				var probes = ReadStructureArray<sBI_AnalyticFieldCalibrationProbe_t>(buffer, dataOffset, probesCount, probeSize);
				return new AnalyticCalibrationBlob(header, probes, nextFreeSlot, reservedBytes, reservedByte);
			}
			else
			{
				s_Log.LogWarning(string.Format("FromBuffer - Unknown fluid item data size of {0}. User fluids could not be read!", probeSize));
				//Show raw blob instead
				return UnknownBlob.FromBuffer(header, buffer, offset, false);
			}
		}

		public override Int32 ToBuffer(Byte[] buffer, Int32 offset)
		{
			Header.ToBuffer(buffer, ref offset);
			WriteByte(m_nextFreeSlot, buffer, ref offset);
			WriteBytes(m_reservedBytes, buffer, ref offset);
			// The count is cast to a single byte, so more than 255 probes cannot round-trip.
			WriteByte((Byte)m_Probes.Length, buffer, ref offset);
			WriteUInt16(512, buffer, ref offset);
			WriteByte(m_reservedByte, buffer, ref offset);
			// Records are written directly after the prefix. The return value is the declared
			// BlobSize.
			WriteStructureArray(m_Probes, 512, buffer, offset);
			return this.Header.BlobSize;
		}

		private AnalyticCalibrationBlob(BlobHeader header, sBI_AnalyticFieldCalibrationProbe_t[] probes, Byte nextFreeSlot, Byte[] reservedBytes, Byte reservedByte)
			: base(header)
		{
			m_Probes = probes;
			m_nextFreeSlot = nextFreeSlot;
			m_reservedBytes = reservedBytes;
			m_reservedByte = reservedByte;
		}

		/// <summary>
		/// A lazy iterator that starts a new container for the first probe and for every probe
		/// numbered 1, appending other probes to the latest container. Probe numbers 1,2,3,1,2 give
		/// two containers holding 3 and 2 samples. Each container is yielded before its later
		/// samples are added, so its Samples are complete only once enumeration has moved past it.
		/// </summary>
		public IEnumerable<AnalyticCalibrationSampleContainer> GetData(DeviceFirmwareVersion version)
		{
			var dateTimePacker = new DataSeriesTimePacker(version, 2012);

			AnalyticCalibrationSampleContainer last = null;
			AnalyticCalibrationSampleContainer result = null;

			foreach (var probe in m_Probes)
			{
				Boolean isUnique;
				var sample = GetSample(probe, dateTimePacker);
				if (sample.Number == 1 || last is null)
				{
					last = result = new AnalyticCalibrationSampleContainer();
					result.MeasurementStart = dateTimePacker.UnpackTime(probe.MeasureStart, out isUnique);
					result.MeasurementPointID = ArrayToString(probe.MeasPointID);
					result.MeasurementPointName = ArrayToString(probe.MeasPointName);
					result.Channel = ChannelByteToString(probe.ChanCode);
					result.Fluid = new DescAndHash { Desc = probe.FluidDesc.Desc, Hash = probe.FluidDesc.Hash };
					result.UsedCorrection = new AnalyticsCorrection
					{
						Usage_enum = (Byte)probe.UsedCorrections.Usage,
						ResultOffset = probe.UsedCorrections.ResultOffset,
						SoundSpeedCoeff0 = probe.UsedCorrections.SoundSpeed[0],
						SoundSpeedCoeff1 = probe.UsedCorrections.SoundSpeed[1]
					};
					result.Samples = new[] { sample };
					yield return result;
				}
				else
				{
					// Concat followed by ToArray builds a new array for every appended sample.
					last.Samples = last.Samples.Concat(new[] { sample }).ToArray();
				}
			}
		}

		/// <summary>
		/// Conditions keep only probe entries whose status is tMRStatus_VALID, each paired with its
		/// RID text.
		/// </summary>
		private static AnalyticCalibrationSample GetSample(sBI_AnalyticFieldCalibrationProbe_t probe, DataSeriesTimePacker dateTimePacker)
		{
			Boolean isUnique;
			return new AnalyticCalibrationSample
			{
				Number = (UInt16)probe.ProbeNumber,
				Name = ArrayToString(probe.ProbeName),
				Start = dateTimePacker.UnpackTime(probe.ProbeTime, out isUnique),
				ReferenceValue = probe.RealProbeValue.Value,
				SelectedAnalytics = (Byte)probe.AnalyticSelector,
				SampleValue = probe.Probe_K.Value,
				Conditions = probe.Probes.Where(p => p.StatAndVal.Status == eMRStatusBI_t.tMRStatus_VALID)
								  .Select(p => new RIDValuePair { RID = ArrayToString(p.RID), Value = p.StatAndVal.Value })
								  .ToArray()
			};
		}

		#endregion
	}
}
