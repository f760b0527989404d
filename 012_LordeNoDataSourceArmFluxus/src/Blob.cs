/*
 * Serves as the base for blobs that serialize as a 32-byte BlobHeader followed by a payload in a
 * shared byte buffer. Subclasses store their header through one of the two constructors and
 * implement the abstract ToBuffer. The protected readers and writers take a ref offset and advance
 * it past each value, so a sequence of calls walks consecutive fields in order. The
 * structure-array helpers instead take the offset by value and step by a caller-given element
 * size. The conversion helpers map channel letters, flag bits, fixed-length character arrays and
 * raw description and curve structs to and from the generated model types.
 */
namespace LordeNo.DataSource.ArmFluxus
{
	using System;
	using System.Linq;
	using System.Reflection;
	using System.Text;
	using GardeVik.Tools.TraceLog;
	using LordeNo.Common;
	using LordeNo.DataSource.ArmFluxus.Raw;
	using LordeNo.DataSource.Common.Generated;

	/// <summary>
	/// An ArmFluxus blob interface.
	/// </summary>
	internal abstract class Blob
	{
		public BlobHeader Header
		{
			get;
			protected set;
		}

		protected Blob(BlobHeader header)
		{
			this.Header = header;
		}

		protected Blob(BlobType blobType, int blobSize, int usedSize)
		{
			this.Header = new BlobHeader(blobType, blobSize, usedSize);
		}

		public abstract Int32 ToBuffer(Byte[] buffer, Int32 offset);

		/// <summary>
		/// Writes the header at offset and the structure DataOffset bytes after it. It returns
		/// Header.BlobSize rather than the number of bytes written, so the caller advances by the
		/// declared blob size.
		/// </summary>
		protected Int32 ToBuffer<T>(T structure, Byte[] buffer, Int32 offset)
		{
			this.Header.ToBuffer(buffer, offset);
			Marshalling.WriteStructure(structure, buffer, offset + BlobHeader.DataOffset);
			return this.Header.BlobSize;
		}

		/// <summary>
		/// Shared by subclasses; AnalyticCalibrationBlob logs its unknown-size warning here.
		/// </summary>
		protected static readonly Source s_Log = new Source("DataSource.ArmFluxus.Blob");

		#region Buffer Reader

		/// <summary>
		/// Each reader reads at offset and then moves offset past the value, e.g. ReadUint32 at 32
		/// leaves offset at 36.
		/// </summary>
		protected static UInt32 ReadUint32(Byte[] buffer, ref Int32 offset)
		{
			UInt32 value = BitConverter.ToUInt32(buffer, offset);
			offset += sizeof(UInt32);
			return value;
		}

		protected static UInt16 ReadUint16(Byte[] buffer, ref Int32 offset)
		{
			UInt16 value = BitConverter.ToUInt16(buffer, offset);
			offset += sizeof(UInt16);
			return value;
		}

		protected static Byte ReadByte(Byte[] buffer, ref Int32 offset)
		{
			return buffer[offset++];
		}

		protected static Byte[] ReadBytes(Byte[] buffer, ref Int32 offset, Int32 length)
		{
			Byte[] value = new Byte[length];
			Array.Copy(buffer, offset, value, 0, length);
			offset += length;
			return value;
		}

		/// <summary>
		/// The caller's offset is not moved. Elements are read elementSize bytes apart, so 3
		/// elements of size 512 starting at 100 are read at 100, 612 and 1124.
		/// </summary>
		protected static T[] ReadStructureArray<T>(byte[] buffer, Int32 offset, int length, Int32 elementSize)
		{
			var value = new T[length];
			for (Int32 i = 0; i < length; ++i)
			{
				Marshalling.ReadStructure(buffer, offset, ref value[i]);
				offset += elementSize;
			}
			return value;
		}

		#endregion

		#region Buffer Writer

		protected static void WriteByte(Byte bte, Byte[] buffer, ref Int32 offset)
		{
			buffer[offset++] = bte;
		}

		protected static void WriteBytes(Byte[] source, Byte[] buffer, ref Int32 offset)
		{
			Array.Copy(source, 0, buffer, offset, source.Length);
			offset += source.Length;
		}

		/// <summary>
		/// Mirrors ReadStructureArray: elements go elementSize bytes apart, and the caller's offset
		/// is left unchanged.
		/// </summary>
		protected static void WriteStructureArray<T>(T[] array, Int32 elementSize, byte[] buffer, Int32 offset)
		{
			for (Int32 i = 0; i < array.Length; ++i)
			{
				Marshalling.WriteStructure(array[i], buffer, offset);
				offset += elementSize;
			}
		}

		protected static void WriteUInt16(UInt16 value, Byte[] buffer, ref Int32 offset)
		{
			BitConverter.GetBytes(value).CopyTo(buffer, offset);
			offset += sizeof(UInt16);
		}

		protected static void WriteUInt32(UInt32 value, Byte[] buffer, ref Int32 offset)
		{
			BitConverter.GetBytes(value).CopyTo(buffer, offset);
			offset += sizeof(UInt32);
		}

		#endregion

		#region Conversion

		/// <summary>
		/// The channel is stored as the character code of its first letter, e.g. "A" gives 65.
		/// Null, empty or a leading '-' gives 0. Convert.ToByte throws OverflowException for
		/// characters above 255.
		/// </summary>
		protected static Byte ChannelStringToByte(String channel)
		{
			if (String.IsNullOrEmpty(channel) || channel[0] == '-')
				return 0;
			return Convert.ToByte(channel[0]);
		}

		/// <summary>
		/// Inverse of ChannelStringToByte: 0 becomes "-", and 65 becomes "A".
		/// </summary>
		protected static String ChannelByteToString(Byte channel)
		{
			if (channel == 0)
				return "-";
			return Convert.ToChar(channel).ToString();
		}

		internal static Byte BoolToBool8(Boolean value)
		{
			return (Byte)(value ? 1 : 0);
		}

		/// <summary>
		/// To clear, the mask is inverted within the low 8 bits and ANDed in. For mask 0x04 and raw
		/// 0x0F, false gives 0x0F &amp; 0xFB = 0x0B, and true gives 0x0F | 0x04 = 0x0F.
		/// </summary>
		internal static Byte BoolToBool8(Byte rawValue, Boolean value, Int32 mask)
		{
			if (!value)
			{
				mask ^= 255;
				return (Byte)(rawValue & mask);
			}
			return (Byte)(rawValue | mask);
		}

		protected static void SetBit(ref UInt32 rawValue, UInt32 mask, Boolean value)
		{
			rawValue = BoolToBool32(rawValue, value, mask);
		}

		protected static void SetBit(ref UInt16 rawValue, UInt16 mask, Boolean value)
		{
			rawValue = BoolToBool16(rawValue, value, mask);
		}

		protected static Boolean GetBit(UInt32 rawValue, UInt32 mask)
		{
			return Bool32ToBool(rawValue, mask);
		}

		/// <summary>
		/// XOR with MaxValue is the bitwise complement, so false clears exactly the mask bits and
		/// leaves every other bit as it was.
		/// </summary>
		internal static UInt32 BoolToBool32(UInt32 rawValue, Boolean value, UInt32 mask)
		{
			if (value)
			{
				return rawValue | mask;
			}
			else
			{
				mask ^= UInt32.MaxValue;
				return rawValue & mask;
			}
		}

		internal static UInt16 BoolToBool16(UInt16 rawValue, Boolean value, UInt16 mask)
		{
			if (value)
			{
				return (UInt16)(rawValue | mask);
			}
			else
			{
				mask ^= UInt16.MaxValue;
				return (UInt16)(rawValue & mask);
			}
		}

		internal static Boolean Bool8ToBool(Byte value)
		{
			return value != 0;
		}

		internal static Boolean Bool8ToBool(Byte value, UInt32 mask)
		{
			return (value & mask) != 0;
		}

		internal static Boolean Bool32ToBool(UInt32 value, UInt32 mask)
		{
			return (value & mask) != 0;
		}

		/// <summary>
		/// Fills the whole target array: characters above 0xFF become '?', longer strings are cut
		/// at arr.Length, and the remaining bytes are zeroed. For example, "abc" into a 5-byte
		/// array leaves the last two bytes 0.
		/// </summary>
		internal static void StringToAnsiArray(String value, ref Byte[] arr)
		{
			Int32 length = Math.Min(arr.Length, value.Length);
			for (Int32 i = 0; i < length; ++i)
			{
				if (value[i] > 0xff)
					arr[i] = (Byte)'?';
				else
					arr[i] = Convert.ToByte(value[i]);
			}
			for (int i = length; i < arr.Length; ++i)
			{
				arr[i] = 0;
			}
		}

		/// <summary>
		/// The new array starts zeroed, so characters beyond value.Length stay 0 and longer strings
		/// are truncated to length.
		/// </summary>
		internal static UInt16[] StringToUnicodeArray(String value, Int32 length)
		{
			UInt16[] arr = new UInt16[length];
			Int32 valueLength = Math.Min(length, value.Length);
			for (Int32 i = 0; i < valueLength; ++i)
			{
				arr[i] = Convert.ToUInt16(value[i]);
			}
			return arr;
		}

		/// <summary>
		/// Stops at the first zero byte, or uses the whole array if there is none. Tab, LF, CR and
		/// bytes from 0x20 up are appended as characters. Other control bytes are appended as
		/// unpadded hex text, so 0x07 becomes "0x7".
		/// </summary>
		protected static String ArrayToString(Byte[] bytes)
		{
			StringBuilder sb = new StringBuilder();
			for (Int32 i = 0; i < bytes.Length; ++i)
			{
				Byte value = bytes[i];
				Char chr = Convert.ToChar(bytes[i]);
				if (chr == 0x00) break;
				else if (value == 0x09 // '\t'
					|| value == 0x0A // '\n'
					|| value == 0x0D // '\r'
					|| value >= 0x20)
					sb.Append(chr);
				else
				{
					String istr = String.Format("0x{0}", value.ToString("X"));
					sb.Append(istr);
				}
			}
			return sb.ToString();
		}


		protected static String ArrayToString(UInt16[] chars)
		{
			StringBuilder sb = new StringBuilder();
			for (Int32 i = 0; i < chars.Length; ++i)
			{
				Char chr = Convert.ToChar(chars[i]);
				if (chr == 0x00)
					break;
				sb.Append(chr);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Looks up only non-public instance fields and throws ArgumentException when the name is
		/// not found.
		/// </summary>
		protected static Int32 GetFieldElementCount(Type type, String fieldname)
		{
			FieldInfo field = type.GetField(fieldname, BindingFlags.NonPublic | BindingFlags.Instance);
			if (field is null)
				throw new ArgumentException("field");
			return field.GetElementCount();
		}

		#endregion

		#region DescAndHash

		protected static void UpdateDescAndHash(ref tBI_DescAndHash rawDescAndHash, DescAndHash item)
		{
			rawDescAndHash.Desc = (UInt16)item.Desc;
			rawDescAndHash.Hash = (UInt16)item.Hash;
		}

		/// <summary>
		/// Replaces Coeffs with a new 9-element array. The bounds are narrowed from double to
		/// single precision.
		/// </summary>
		protected static void UpdateCharacteristicCurves(ref tBI_CoeffCont raw, CharacteristicCurves ch)
		{
			raw.SpecBits = ch.SpecBits;
			raw.EquID.AsIntXX = ch.EquID_ENUM;
			raw.Coeffs = new Double[9];
			raw.Coeffs[0] = ch.K_0_;
			raw.Coeffs[1] = ch.K_1_;
			raw.Coeffs[2] = ch.K_2_;
			raw.Coeffs[3] = ch.K_3_;
			raw.Coeffs[4] = ch.K_4_;
			raw.Coeffs[5] = ch.K_5_;
			raw.Coeffs[6] = ch.K_6_;
			raw.Coeffs[7] = ch.K_7_;
			raw.Coeffs[8] = ch.K_8_;
			raw.Xmin = (Single)ch.Bounds_Xmin;
			raw.Xmax = (Single)ch.Bounds_Xmax;
			raw.Ymin = (Single)ch.Bounds_Ymin;
			raw.Ymax = (Single)ch.Bounds_Ymax;
		}

		#endregion

		#region UpdateMethods

		protected static DescAndHash GetDescAndHash(ref tBI_DescAndHash raw)
		{
			return new DescAndHash
			{
				Desc = raw.Desc,
				Hash = raw.Hash
			};
		}

		/// <summary>
		/// Reads Coeffs[0] through Coeffs[8], so raw.Coeffs must hold at least nine values.
		/// SBEnabled is true when the disabled bit is clear.
		/// </summary>
		protected static CharacteristicCurves GetCharacteristicCurves(ref tBI_CoeffCont raw)
		{
			return new CharacteristicCurves
			{
				SpecBits = raw.SpecBits,
				SBMagicBit = Bool32ToBool(raw.SpecBits, (UInt32)tSpecBits_BITS.tSpecBits_BITS_SB_MAGIC_EXIST),
				SBEnabled = !Bool32ToBool(raw.SpecBits, (UInt32)tSpecBits_BITS.tSpecBits_BITS_SB_DISABLED),
				EquID_ENUM = raw.EquID.AsIntXX,
				K_0_ = raw.Coeffs[0],
				K_1_ = raw.Coeffs[1],
				K_2_ = raw.Coeffs[2],
				K_3_ = raw.Coeffs[3],
				K_4_ = raw.Coeffs[4],
				K_5_ = raw.Coeffs[5],
				K_6_ = raw.Coeffs[6],
				K_7_ = raw.Coeffs[7],
				K_8_ = raw.Coeffs[8],
				K_8_Specified = true, //Optional values have to be specified when (de-)serializing
				Bounds_Xmin = raw.Xmin,
				Bounds_Xmax = raw.Xmax,
				Bounds_Ymin = raw.Ymin,
				Bounds_Ymax = raw.Ymax
			};
		}

		#endregion
	}
}
