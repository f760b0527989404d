/*
 * Wraps the fixed 32-byte header that precedes every blob payload. It keeps the raw marshalled
 * struct for writing alongside parsed properties for reading. FromBuffer returns null when fewer
 * than 32 bytes remain or when the magic number does not match. The public constructor builds a
 * new header with that magic number. Both constructors set the checksum to the same constant, so a
 * checksum read from a buffer is not kept.
 */
namespace LordeNo.DataSource.ArmFluxus
{
	using System;
	using System.Runtime.InteropServices;

	using GardeVik.Tools.TraceLog;
	using LordeNo.DataSource.ArmFluxus.Raw;

	internal class BlobHeader
	{
		private const UInt32 BlobHeaderSignature = 0xDA7ABABE;
		private const UInt16 BlobHeaderDummyChecksum = 0xBEAF;

		private static readonly Source s_Log = new Source("DataSource.ArmFluxus.BlobHeader");

		private tBI_ArmFlxBlobHeader m_Header;

		#region Constructor

		/// <summary>
		/// The incoming checksum is overwritten. The blob type comes from the first four bytes of
		/// the struct's Header byte array.
		/// </summary>
		private BlobHeader(ref tBI_ArmFlxBlobHeader header)
		{
			m_Header = header;
			m_Header.Checksum = BlobHeaderDummyChecksum;

			this.Type = (BlobType)BitConverter.ToUInt32(header.Header, 0);
			this.BlobSize = (Int32)header.BlobSize;
			this.UsedSize = (Int32)header.UsedDataSize;
			this.Version = header.Version;
		}

		/// <summary>
		/// Reserved is set to 8 zero bytes; GetInfoOptBits and SetInfoOptBits use its first four.
		/// </summary>
		public BlobHeader(BlobType type, Int32 blobSize, Int32 usedSize, UInt32 version = 0x1)
		{
			#region Header Init

			m_Header = new tBI_ArmFlxBlobHeader();
			m_Header.MagicNumber = BlobHeaderSignature;
			m_Header.Checksum = BlobHeaderDummyChecksum;
			this.Version = version;
			m_Header.Version = version;
			this.Type = type;
			m_Header.Header = BitConverter.GetBytes((UInt32)type);
			this.BlobSize = blobSize;
			m_Header.BlobSize = (UInt32)blobSize;
			this.UsedSize = usedSize;
			m_Header.UsedDataSize = (UInt32)usedSize;
			m_Header.Reserved = new byte[8];

			#endregion
		}

		public static BlobHeader FromBuffer(Byte[] buffer, Int32 offset)
		{
			// Callers must handle a null result, which means either too little data or a signature
			// mismatch.
			if (buffer.Length - offset < DataOffset)
				return null;
			// Copying through unmanaged memory lets PtrToStructure apply the struct's marshalling
			// layout to the raw bytes.
			IntPtr ptr = Marshal.AllocHGlobal(DataOffset);
			Marshal.Copy(buffer, offset, ptr, DataOffset);
			tBI_ArmFlxBlobHeader header = (tBI_ArmFlxBlobHeader)Marshal.PtrToStructure(ptr, typeof(tBI_ArmFlxBlobHeader));
			Marshal.FreeHGlobal(ptr);

			if (BlobHeaderSignature != header.MagicNumber)
				return null;

			return new BlobHeader(ref header);
		}

		#endregion

		#region Properties

		public BlobType Type
		{
			get;
			private set;
		}

		public Int32 BlobSize
		{
			get;
			private set;
		}

		public Int32 UsedSize
		{
			get;
			private set;
		}

		public UInt32 Version
		{
			get;
			private set;
		}

		#endregion

		#region Static Fields and Methods

		public static Int32 DataOffset { get { return 32; } }

		#endregion

		#region ToBuffer

		/// <summary>
		/// Advances offset by DataOffset, so payload writing continues directly after the header.
		/// </summary>
		public void ToBuffer(Byte[] buffer, ref Int32 offset)
		{
			offset += this.ToBuffer(buffer, offset);
		}

		/// <summary>
		/// Only m_Header is marshalled, so the values written are those given to a constructor.
		/// </summary>
		public Int32 ToBuffer(Byte[] buffer, Int32 offset)
		{
			IntPtr ptr = Marshal.AllocHGlobal(DataOffset);
			Marshal.StructureToPtr(m_Header, ptr, false);
			Marshal.Copy(ptr, buffer, offset, DataOffset);
			Marshal.FreeHGlobal(ptr);
			return DataOffset;
		}

		/// <summary>
		/// Get the 32 bits of additional Info from Header blob
		/// </summary>
		/// <returns></returns>
		public UInt32 GetInfoOptBits()
		{
			return BitConverter.ToUInt32(m_Header.Reserved, 0);
		}

		/// <summary>
		/// Set the 32 bits of additional Info from Header blob
		/// </summary>
		/// <param name="info"></param>
		public void SetInfoOptBits(UInt32 info)
		{
			Byte[] data = BitConverter.GetBytes(info);
			// Overwrites only the first four Reserved bytes, matching what GetInfoOptBits reads
			// back.
			Array.Copy(data, m_Header.Reserved, sizeof(UInt32));
		}

		#endregion
	}
}
