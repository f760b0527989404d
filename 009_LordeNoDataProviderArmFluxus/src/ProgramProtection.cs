/*
 * Converts a six-character program protection code between string form and a six-byte blob, and
 * tracks whether protection is enabled. The backing fields are static, so every instance shares
 * one enabled flag, one blob and one decoded code, while each instance has its own Changed event.
 * Assigning the blob decodes it at once into the code string and raises Changed. The static
 * encoder builds a blob from a string.
 */
using System;
using System.IO;
using System.Text;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.ArmFluxus
{
    class ProgramProtection : IProgramProtection
    {
        const int ProgramProtectionCodeBlobSize = 6;

        /// <summary>
        /// Shared by all instances and replaced wholesale by the ProgramProtectionCodeBlob setter.
        /// </summary>
        static private byte[] m_ProgramProtectionCodeBlob = new byte[ProgramProtectionCodeBlobSize];
        static private bool m_ProgramProtectionEnabled;
        static private string m_ProgramProtectionCodeString;

        #region Property: ProgramProtectionEnabled

        public bool ProgramProtectionEnabled
        {
            get
            {
                return m_ProgramProtectionEnabled;
            }

            set
            {
                // Assigning the current value raises no Changed event.
                if (value == m_ProgramProtectionEnabled)
                    return;

                m_ProgramProtectionEnabled = value;
                FireChanged();
            }
        }

        #endregion

        #region Property: ProgramProtectionCodeString

        public string ProgramProtectionCodeString
        {
            get
            {
                return m_ProgramProtectionCodeString;
            }
        }

        #endregion

        #region Blob operations

        public static byte[] EncodeProgramProtectionCodeBlob(string programProtectionCodeString)
        {
            int strLen = programProtectionCodeString.Length;
            // Any length other than six returns null, e.g. "12345" gives null rather than a padded
            // blob.
            if (ProgramProtectionCodeBlobSize != strLen)
            {
                return null;
            }

            byte[] blob = new byte[ProgramProtectionCodeBlobSize];
            MemoryStream stm = new MemoryStream(blob);
            try
            {
                BinaryWriter writer = new BinaryWriter(stm, Encoding.ASCII);

                // 6 bytes: Program protection code
                for (int i = 0; i < ProgramProtectionCodeBlobSize; i++)
                {
                    // Each char becomes one byte via Convert.ToByte, which throws
                    // OverflowException for chars above 255.
                    writer.Write(CharToByte(programProtectionCodeString[i]));
                }
            }
            catch (Exception)
            {
                throw;
            }

            return blob;
        }

        public byte[] ProgramProtectionCodeBlob
        {
            set
            {
                // Decoding runs on every assignment, so the code string and Changed follow the new
                // blob immediately.
                m_ProgramProtectionCodeBlob = value;
                DecodeProgramProtectionCodeBlob();
            }
        }

        void DecodeProgramProtectionCodeBlob()
        {
            // The string is reset first, so a blob of the wrong size leaves an empty code.
            m_ProgramProtectionCodeString = "";

            // Check if the default answer size matches the blob size
            int iBlobSize = m_ProgramProtectionCodeBlob.Length;
            // On a size mismatch the method returns before FireChanged, so subscribers are not
            // told the code was cleared.
            if (ProgramProtectionCodeBlobSize != iBlobSize)
            {
                return;
            }

            MemoryStream stm = new MemoryStream(m_ProgramProtectionCodeBlob);
            try
            {
                BinaryReader reader = new BinaryReader(stm, Encoding.ASCII);

                // 6 bytes: Program protection code
                for (int i = 0; i < ProgramProtectionCodeBlobSize; i++)
                {
                    char c = ByteToChar(reader.ReadByte());
                    // Each byte maps to the char with the same code, so six bytes give a
                    // six-character string.
                    m_ProgramProtectionCodeString = m_ProgramProtectionCodeString + c;
                }
            }
            catch (EndOfStreamException)
            {
            }

            FireChanged();
        }
        #endregion

        #region Events

        public event EventHandler Changed;
        void FireChanged()
        {
            // Returns early when there are no subscribers, since invoking a null delegate would
            // throw.
            if (null == Changed)
                return;

            Changed(this, EventArgs.Empty);
        }

        #endregion

        #region Private helper methods

        static char ByteToChar(byte digitByte)
        {
            return Convert.ToChar(digitByte);
        }

        static byte CharToByte(char digitChar)
        {
            return Convert.ToByte(digitChar);
        }

        #endregion
    }
}
