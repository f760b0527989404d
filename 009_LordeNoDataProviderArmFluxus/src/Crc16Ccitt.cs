/*
 * Computes a 16-bit CRC one byte at a time with polynomial 0x1021, most significant bit first,
 * starting from 0xFFFF. All instances share one table of 256 precomputed remainders, built once.
 * Each instance keeps its own running value, which AddByte and the AddBytes overloads update and
 * the properties read. Reset restores the start value for a new message.
 */
using System.Runtime.InteropServices;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal class Crc16Ccitt
    {
        #region Fields
        private const ushort Polynom = 0x1021;
        private static ushort[] s_Crc;
        private BytewiseWord m_Crc;
        #endregion

        #region Constructor
        static Crc16Ccitt()
        {
            // The table has to exist before InitCrcTable writes into it.
            s_Crc = new ushort[256];
            InitCrcTable();
        }

        public Crc16Ccitt()
        {
            Reset();
        }
        #endregion

        #region Properties
        public byte LowByte
        {
            get
            {
                return m_Crc.LowByte;
            }
        }

        public byte HighByte
        {
            get
            {
                return m_Crc.HighByte;
            }
        }

        public ushort Word
        {
            get
            {
                return m_Crc.Word;
            }
        }
        #endregion

        #region Methods
        public void Reset()
        {
            m_Crc.Word = 0xFFFF;
        }

        public void AddByte(byte uc)
        {
            // The high byte leaves the register and, combined with the input byte, picks a
            // remainder from the table, while the low byte moves up. Example: from 0xFFFF with
            // input 0xFF the index is 0, the table entry is 0, and the result is 0xFF00.
            byte tableIndex = (byte)(m_Crc.HighByte ^ uc);
            m_Crc.Word = (ushort)((m_Crc.LowByte << 8) ^ s_Crc[tableIndex]);
        }

        public void AddBytes(byte[] data)
        {
            foreach (byte b in data)
            {
                AddByte(b);
            }
        }

        public Crc16Ccitt AddBytes(byte[] data, int offsetToStartAt)
        {
            int length = data.Length;
            for (int i = offsetToStartAt; i < length; i++)
            {
                AddByte(data[i]);
            }

            return this;
        }

        /// <summary>
        /// Processes bytes 0 up to limitedLength - 1, always from the start of the array. A limit
        /// larger than the array throws.
        /// </summary>
        public void AddBytes(byte[] data, long limitedLength)
        {
            for (int i = 0; i < limitedLength; i++)
            {
                AddByte(data[i]);
            }
        }

        private static void InitCrcTable()
        {
            for (int i = 0; i < 256; i++)
            {
                ushort acc = 0;
                ushort x = (ushort)(i << 8);
                for (int j = 0; j < 8; j++)
                {
                    // Example: for i = 1 only the eighth step sees bit 15 set, so the entry
                    // becomes 0x1021.
                    acc = (ushort)((((acc ^ x) & 0x8000) > 0) ? (acc << 1) ^ Polynom : acc << 1);
                    x <<= 1;
                }

                s_Crc[i] = acc;
            }
        }

        /// <summary>
        /// On a little-endian platform LowByte and HighByte alias the low and high bytes of Word.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct BytewiseWord
        {
            [FieldOffset(0)]
            public byte LowByte;

            [FieldOffset(1)]
            public byte HighByte;

            [FieldOffset(0)]
            public ushort Word;
        }
        #endregion
    }
}
