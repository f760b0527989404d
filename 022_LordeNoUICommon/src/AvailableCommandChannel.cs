/*
 * Wraps an optional command channel id as a bindable value and turns it into a display label and a
 * channel argument. A null or empty id stands for all channels, both in the label and in the
 * argument; otherwise the label is a localized short channel word followed by the id. The id is
 * set at construction, so the change notifications in the private setter fire only when code
 * inside the class assigns it.
 */
using LordeNo.Contracts.DataProvider;
using LordeNo.Localization;


namespace LordeNo.UI.Common
{
    public class AvailableCommandChannel : NotifyBase
    {
        public string ChannelId
        {
            get { return m_ChannelId; }
            private set
            {
                // Returning on an equal value avoids raising change notifications when nothing
                // changed.
                if (value == m_ChannelId)
                    return;

                m_ChannelId = value;
                OnPropertyChanged(() => ChannelId);
                // FormattedChannelId is derived from the id, so it is notified too; without this a
                // bound label would keep showing the old channel.
                OnPropertyChanged(() => FormattedChannelId);
            }
        }

        public string FormattedChannelId
        {
            get
            {
                if (string.IsNullOrEmpty(m_ChannelId))
                    return Localizator.GetText(ECategory.Model, "DataSourceViewModbusAllChannels");

                // For example, an id of "B" yields the localized short channel word, a space and
                // "B".
                return string.Format("{0} {1}",
                    Localizator.GetText(ECategory.Model, "CommonChannelShort"),
                    m_ChannelId);
            }
        }

        /// <summary>
        /// Letters are matched in any case; no id means all channels. An unknown letter returns the
        /// enum default (None), not All.
        /// </summary>
        public EFluxusArgument ChannelArgument
        {
            get
            {
                if (string.IsNullOrEmpty(m_ChannelId)) return EFluxusArgument.All;

                switch (m_ChannelId.ToUpper())
                {
                    case "A":
                        return EFluxusArgument.ChannelA;
                    case "B":
                        return EFluxusArgument.ChannelB;
                    case "C":
                        return EFluxusArgument.ChannelC;
                    case "D":
                        return EFluxusArgument.ChannelD;
                    case "Y":
                        return EFluxusArgument.ChannelY;
                    case "Z":
                        return EFluxusArgument.ChannelZ;
                    default:
                        return default(EFluxusArgument);
                }
            }
        }

        public AvailableCommandChannel(string channelId)
        {
            // Assigned to the field directly, so construction raises no change notifications.
            m_ChannelId = channelId;
        }

        public AvailableCommandChannel()
        {
            m_ChannelId = null;
        }

        private string m_ChannelId;
    }
}
