using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.ArmFluxus
{
	/// <summary>
	/// The binary data of one device, as read from it or from a .fluxus file: the blobs of the
	/// current setup, the factory setup (FACD), the event logger (EOIL), the signal snaps (SNAP),
	/// the data series (DATL) and attached V2.5 data (V25F). GetBuffer writes them back in that
	/// order.
	/// </summary>
	internal class ArmFluxusDevice
	{
		private SnapsBlob m_SnapsBlob;
		private readonly List<Blob> m_OtherBlobs = new List<Blob>();

		public ArmFluxusDevice()
		{
			DataSets = new List<ArmFluxusDataSet>();
		}

		public ArmFluxusSetup CurrentSetup { get; set; }

		public ArmFluxusFactorySetup FactorySetup { get; private set; }

		public List<ArmFluxusDataSet> DataSets { get; private set; }

		public EoiLoggerBlob EoiLogBlob { get; set; }

		public FLXBlob FlxBlob { get; set; }

		public static ArmFluxusDevice FromBuffer(byte[] buffer)
		{
			var device = new ArmFluxusDevice();
			device.SetFromBuffer(buffer);
			return device;
		}

		/// <summary>
		/// Replaces all data by the blobs in the buffer; blobs that belong to no other part make up
		/// the current setup.
		/// </summary>
		public void SetFromBuffer(byte[] buffer)
		{
			CurrentSetup = null;
			FactorySetup = null;
			DataSets.Clear();
			EoiLogBlob = null;
			FlxBlob = null;
			m_SnapsBlob = null;
			m_OtherBlobs.Clear();

			var setupBlobs = new List<Blob>();
			foreach (var blob in ArmSerializer.BlobsFromBuffer(buffer))
			{
				switch (blob.Header.Type)
				{
					case BlobType.FACD:
						FactorySetup = new ArmFluxusFactorySetup((FactorySetupBlob)blob);
						break;
					case BlobType.EOIL:
						if (blob is EoiLoggerBlob)
							EoiLogBlob = (EoiLoggerBlob)blob;
						else
							m_OtherBlobs.Add(blob);
						break;
					case BlobType.SNAP:
						m_SnapsBlob = (SnapsBlob)blob;
						break;
					case BlobType.DATL:
						DataSets.Add(new ArmFluxusDataSet((DataSeriesBlob)blob));
						break;
					case BlobType.DATC:
						m_OtherBlobs.Add(blob);
						break;
					case BlobType.V25F:
						FlxBlob = (FLXBlob)blob;
						break;
					default:
						setupBlobs.Add(blob);
						break;
				}
			}
			if (setupBlobs.Any())
				CurrentSetup = new ArmFluxusSetup(setupBlobs.ToArray());
		}

		/// <summary>
		/// A setup as the device sends it (or as a setup file holds it): setup blobs, optionally
		/// followed by the event logger.
		/// </summary>
		public void SetCurrentSetupFromBuffer(byte[] buffer)
		{
			var blobs = ArmSerializer.BlobsFromBuffer(buffer);
			var eoiLogBlob = blobs.OfType<EoiLoggerBlob>().FirstOrDefault();
			if (eoiLogBlob != null)
				EoiLogBlob = eoiLogBlob;
			CurrentSetup = new ArmFluxusSetup(blobs.Where(b => b.Header.Type != BlobType.EOIL).ToArray());
		}

		/// <summary>
		/// The factory setup, either as a FACD blob or as its plain setup blobs.
		/// </summary>
		public void SetFactorySetupFromBuffer(byte[] buffer)
		{
			var header = BlobHeader.FromBuffer(buffer, 0);
			if (header == null || header.Type != BlobType.FACD)
			{
				var wrapped = new byte[BlobHeader.DataOffset + buffer.Length];
				new BlobHeader(BlobType.FACD, wrapped.Length, buffer.Length).ToBuffer(wrapped, 0);
				buffer.CopyTo(wrapped, BlobHeader.DataOffset);
				buffer = wrapped;
			}
			FactorySetup = new ArmFluxusFactorySetup((FactorySetupBlob)ArmSerializer.BlobFromBuffer(buffer, 0));
		}

		public void SetSignalSnapsFromBuffer(byte[] buffer)
		{
			m_SnapsBlob = ArmSerializer.BlobsFromBuffer(buffer).OfType<SnapsBlob>().FirstOrDefault();
		}

		public bool HasCurrentSetup()
		{
			return CurrentSetup != null;
		}

		public void SetCurrentSetup(ArmFluxusSetup setup)
		{
			CurrentSetup = setup;
		}

		public bool IsEmpty()
		{
			return CurrentSetup == null && FactorySetup == null && !DataSets.Any() && EoiLogBlob == null
				&& m_SnapsBlob == null && FlxBlob == null;
		}

		/// <summary>
		/// The event logger entries; none when there is no logger blob.
		/// </summary>
		public SetupEOILogger GetEOIData()
		{
			if (EoiLogBlob == null)
				return new SetupEOILogger { Items = new SetupEOILoggerItem[0] };
			return EoiLogBlob.GetData();
		}

		/// <summary>
		/// The snap text, or null when there is no snap blob.
		/// </summary>
		public SetupSnapLogger GetSnapData()
		{
			return m_SnapsBlob == null ? null : m_SnapsBlob.GetData();
		}

		public void UpdateFLXdata(byte[] flxData)
		{
			if (FlxBlob == null)
				FlxBlob = new FLXBlob();
			FlxBlob.Update(flxData);
		}

		public byte[] GetBuffer()
		{
			var blobs = new List<Blob>();
			if (CurrentSetup != null)
				blobs.AddRange(CurrentSetup.Blobs);
			if (FactorySetup != null)
				blobs.Add(FactorySetup.Blob);
			if (EoiLogBlob != null)
				blobs.Add(EoiLogBlob);
			if (m_SnapsBlob != null)
				blobs.Add(m_SnapsBlob);
			blobs.AddRange(DataSets.Select(d => (Blob)d.Blob));
			blobs.AddRange(m_OtherBlobs);
			if (FlxBlob != null)
				blobs.Add(FlxBlob);
			return ArmSerializer.GetBuffer(blobs.ToArray());
		}
	}

	/// <summary>
	/// One data series of a device (a DATL blob) with the setup it was recorded with.
	/// </summary>
	internal class ArmFluxusDataSet
	{
		public ArmFluxusDataSet(DataSeriesBlob blob)
		{
			Blob = blob;
			Setup = new ArmFluxusSetup(blob.SetupBlobs);
		}

		/// <summary>
		/// A new, empty series recorded with the given setup; Update fills it.
		/// </summary>
		public ArmFluxusDataSet(ArmFluxusSetup setup)
		{
			Blob = DataSeriesBlob.CreateEmptyDataSeriesWithSetupOnly(setup.Blobs);
			Setup = setup;
		}

		public DataSeriesBlob Blob { get; private set; }

		public ArmFluxusSetup Setup { get; private set; }

		public ArmFluxusDataSet Copy()
		{
			return new ArmFluxusDataSet(Blob.Copy());
		}

		public MeasuringSet GetData(bool isRestore)
		{
			return Blob.GetData(isRestore);
		}

		public void Update(MeasuringSet measuringSet)
		{
			Blob.Update(measuringSet);
		}

		public int GetSize()
		{
			return Blob.Header.BlobSize;
		}

		public int ToBuffer(byte[] buffer, int offset)
		{
			return Blob.ToBuffer(buffer, offset);
		}
	}
}
