/*
 * Decodes a 128-byte measure-and-misc answer into a list of per-channel infos and derives the
 * overall measure mode from that list. SetInfoMeasureAndMiscBlob stores the blob and decodes it at
 * once. Decoding clears the list, reads eight 4-byte channel records, consumes 96 reserved bytes
 * and raises Changed. MeasureMode is computed on each read from the current list, so it follows
 * the latest decoded blob.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.ArmFluxus
{
    public class MeasureModeInfos : IMeasureInfos
    {
        // This is the length of the MeasureAndMisc
        // command's answer after the header is stripped
        const int InfoMeasureAndMiscBlobSize = 128;


        #region Blob operations

        /// <summary>
        /// Cleared and refilled on every decode; ChannelInfo exposes this same collection instance.
        /// </summary>
        ObservableCollection<IMeasureChannelInfo> m_ChannelInfos;
        public MeasureModeInfos()
        {
            m_ChannelInfos = new ObservableCollection<IMeasureChannelInfo>();
        }

        byte[] m_InfoMeasureAndMiscBlob;
        public void SetInfoMeasureAndMiscBlob(byte[] blob)
        {
            m_InfoMeasureAndMiscBlob = blob;
            DecodeMeasureAndMiscBlob();
        }

        public IEnumerable<IMeasureChannelInfo> ChannelInfo
        {
            get
            {
                return m_ChannelInfos;
            }
        }

        void DecodeMeasureAndMiscBlob()
        {
            m_ChannelInfos.Clear();

            // Check if the default answer size matches the blob size
            int iBlobSize = m_InfoMeasureAndMiscBlob.Length;
            // A blob of any other length leaves the list empty and returns before Changed is
            // raised, so listeners are not told the list was cleared.
            if (InfoMeasureAndMiscBlobSize != iBlobSize)
            {
                return;
            }

            MemoryStream stm = new MemoryStream(m_InfoMeasureAndMiscBlob);
            try
            {
                BinaryReader reader = new BinaryReader(stm, Encoding.ASCII);

                // 32 bytes: per measuring-channel information
                for (int i = 0; i < 8; i++)
                {
                    // Each channel record is 4 bytes: id character, mode, flag byte and one
                    // reserved byte; eight records fill the first 32 bytes.
                    string channelID = ChannelByteToString(reader.ReadByte());
                    EFluxusMeasureMode measureMode = (EFluxusMeasureMode)reader.ReadByte();
                    // Only bit 0 of the flag byte is used, e.g. 0x03 gives true and 0x02 gives
                    // false.
                    bool fastFood = Bool8ToBool(reader.ReadByte(), 0);
                    reader.ReadByte(); // reserved one byte.

                    // Add only channels that are present.
                    if ("-" != channelID)
                    {
                        // Channels whose id byte is 0 are skipped, so the list can hold fewer than
                        // eight entries.
                        IMeasureChannelInfo channelInfo = new ChannelInfo(channelID, measureMode, fastFood);
                        m_ChannelInfos.Add(channelInfo);
                    }
                }

                // reserved 96 bytes
                for (int i = 0; i < 96; i++)
                {
                    // The reserved tail is read only to consume it; its content is ignored.
                    reader.ReadByte();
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
            // Returns early when nobody has subscribed, since invoking a null delegate would
            // throw.
            if (null == Changed)
                return;

            Changed(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// The measure mode is derived from the channels.
        /// </summary>
        public MeasureMode MeasureMode
        {
            get
            {
                // Check if at least one channel is measuring
                IMeasureChannelInfo activeMeasureChannel = this.ChannelInfo.FirstOrDefault(ci => ci.IsMeasuring);

                // Running if any listed channel has a non-default mode; an empty list, e.g. after
                // a wrong-size blob, yields Stopped.
                if (null != activeMeasureChannel)
                {
                    return MeasureMode.Running;
                }
                return MeasureMode.Stopped;
            }
        }

        #region Private helper methods

        /// <summary>
        /// Tests one bit of a flag byte, with shift selecting the bit, e.g. value 0x05 with shift 2
        /// gives true.
        /// </summary>
        static bool Bool8ToBool(byte value, ushort shift)
        {
            byte mask = 1;
            mask <<= shift;
            return (0 != (value & mask));
        }

        /// <summary>
        /// Convert a single channel byte readout to a characteric encoding.
        /// </summary>
        static string ChannelByteToString(byte channel)
        {
            // A zero byte marks an absent channel and maps to "-", the marker the decoder uses to
            // skip it.
            if (0 == channel)
                return "-";

            // Other bytes map to the char with the same code, e.g. 0x41 gives "A".
            return Convert.ToChar(channel).ToString();
        }

        #endregion
    }
}
