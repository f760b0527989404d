/*
 * Wraps a channel view model with its data-view display setting, found by matching the channel ID
 * against the current configuration's data-view channel entries.
 */
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.UI.Common;

namespace LordeNo.UI.DataView
{
	public class DataViewChannelVM : ViewModelBase
	{
		public DataViewChannelVM(ChannelViewModel channelViewModel) : base("")
		{
			Channel = channelViewModel;
			m_ChannelConfig = CurrentConfig.DataView.ChannelConfigs.FirstOrDefault(
				oneElem => oneElem.Channel == Channel.ChannelId);
		}

		public bool ShowChannel
		{
			get
			{
				// With no matching config entry, the channel counts as visible. A set then changes
				// nothing but still raises the change notification.
				if(m_ChannelConfig == null)
				{
					return true;
				}

				return m_ChannelConfig.ShowChannel;
			}
			set
			{
				if(m_ChannelConfig != null)
				{
					m_ChannelConfig.ShowChannel = value;
					OnPropertyChanged(() => ShowChannel);
				}
				else
				{
					OnPropertyChanged(() => ShowChannel);
				}
			}
		}

		public ChannelViewModel Channel { get; private set; }

		private readonly IDataViewChannelConfig m_ChannelConfig;
	}
}
