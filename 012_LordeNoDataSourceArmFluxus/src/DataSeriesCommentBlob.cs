/*
 * Reads the payload behind a DATC header into a private array and writes header plus payload back
 * byte for byte.
 */
using System;

namespace LordeNo.DataSource.ArmFluxus
{
	/// <summary>
	/// The comments of the data series (DATC); kept as read and written back unchanged.
	/// </summary>
	internal class DataSeriesCommentBlob : Blob
	{
		private readonly byte[] m_Data;

		private DataSeriesCommentBlob(BlobHeader header, byte[] data)
			: base(header)
		{
			m_Data = data;
		}

		public static DataSeriesCommentBlob FromBuffer(BlobHeader header, byte[] buffer, int offset)
		{
			// A blob running past the buffer end yields null, e.g. offset 10, BlobSize 50, length
			// 40 gives 60 > 40.
			if (offset + header.BlobSize > buffer.Length)
				return null;
			// The payload is the blob size minus the header part.
			var data = new byte[header.BlobSize - BlobHeader.DataOffset];
			Array.Copy(buffer, offset + BlobHeader.DataOffset, data, 0, data.Length);
			return new DataSeriesCommentBlob(header, data);
		}

		public override int ToBuffer(byte[] buffer, int offset)
		{
			Header.ToBuffer(buffer, offset);
			m_Data.CopyTo(buffer, offset + BlobHeader.DataOffset);
			// Returns the full blob size so the caller can move to the next blob.
			return Header.BlobSize;
		}
	}
}
