/*
 * Builds the channel lists offered for four device commands (snapshot, start totalizer, stop
 * totalizer, reset totalizer) from the connection's current setup and keeps one selected entry per
 * command. ChannelsChanged runs from the constructor and must be called again whenever the setup's
 * channels change. Each rebuild clears all three lists, puts one shared noneItem entry at the head
 * of AllChannels and PhysicalChannelsWithAll, and points all four selections at it. It then
 * appends physical channels and, to AllChannels only, calculation channels.
 */
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;

namespace LordeNo.UI.Common
{
    public class CommandChannelsViewModel : ViewModelBase
    {
        /// <summary>
        /// Each selection refers to an entry in the lists that ChannelsChanged rebuilds, so every
        /// rebuild resets all four to the shared noneItem entry.
        /// </summary>
        private AvailableCommandChannel m_SelectedMakeSnapChannel;
        private AvailableCommandChannel m_SelectedStartTotalizerChannel;
        private AvailableCommandChannel m_SelectedStopTotalizerChannel;
        private AvailableCommandChannel m_SelectedResetTotalizerChannel;
        /// <summary>
        /// Read on every ChannelsChanged call to find the device data and its current setup.
        /// </summary>
        private readonly ConnectionViewModel m_Connection;

        public CommandChannelsViewModel(ConnectionViewModel connection) : base("")
        {
            m_Connection = connection;
            AllChannels = new ObservableCollection<AvailableCommandChannel>();
            PhysicalChannels = new ObservableCollection<AvailableCommandChannel>();
            PhysicalChannelsWithAll = new ObservableCollection<AvailableCommandChannel>();

            // Fills the lists at construction, so the noneItem entry exists even before any device
            // data is present.
            ChannelsChanged();
        }

        public ObservableCollection<AvailableCommandChannel> AllChannels
        {
            get; private set;
        }

        /// <summary>
        /// Unlike PhysicalChannelsWithAll, this list never gets the noneItem entry, so it stays
        /// empty without a setup.
        /// </summary>
        public ObservableCollection<AvailableCommandChannel> PhysicalChannels
        {
            get; private set;
        }

        public ObservableCollection<AvailableCommandChannel> PhysicalChannelsWithAll
        {
            get; private set;
        }

        public AvailableCommandChannel SelectedMakeSnapChannel
        {
            get { return m_SelectedMakeSnapChannel; }
            set
            {
                // Assigning the value already held raises no change notification.
                if (value == m_SelectedMakeSnapChannel)
                {
                    return;
                }
                m_SelectedMakeSnapChannel = value;
                OnPropertyChanged(() => SelectedMakeSnapChannel);
            }
        }

        public AvailableCommandChannel SelectedStartTotalizerChannel
        {
            get { return m_SelectedStartTotalizerChannel; }
            set
            {
                if (value == m_SelectedStartTotalizerChannel)
                {
                    return;
                }
                m_SelectedStartTotalizerChannel = value;
                OnPropertyChanged(() => SelectedStartTotalizerChannel);
            }
        }

        public AvailableCommandChannel SelectedStopTotalizerChannel
        {
            get { return m_SelectedStopTotalizerChannel; }
            set
            {
                if (value == m_SelectedStopTotalizerChannel)
                {
                    return;
                }
                m_SelectedStopTotalizerChannel = value;
                OnPropertyChanged(() => SelectedStopTotalizerChannel);
            }
        }

        public AvailableCommandChannel SelectedResetTotalizerChannel
        {
            get { return m_SelectedResetTotalizerChannel; }
            set
            {
                if (value == m_SelectedResetTotalizerChannel)
                {
                    return;
                }
                m_SelectedResetTotalizerChannel = value;
                OnPropertyChanged(() => SelectedResetTotalizerChannel);
            }
        }

        public void ChannelsChanged()
        {
            // The old entries are dropped here, so the selections are reassigned below to keep
            // them pointing into the new lists.
            AllChannels.Clear();
            PhysicalChannels.Clear();
            PhysicalChannelsWithAll.Clear();

            // One instance is shared by both lists, so the selected item matches an element in
            // either list bound to it.
            AvailableCommandChannel noneItem= new AvailableCommandChannel();
            AllChannels.Add(noneItem);
            PhysicalChannelsWithAll.Add(noneItem);
            SelectedMakeSnapChannel = noneItem;
            SelectedStartTotalizerChannel = noneItem;
            SelectedStopTotalizerChannel = noneItem;
            SelectedResetTotalizerChannel = noneItem;

            // Without device data or a setup, AllChannels and PhysicalChannelsWithAll hold only
            // noneItem and PhysicalChannels is empty.
            if (!m_Connection.HasDeviceData || m_Connection.DeviceData.CurrentSetup == null)
            {
                return;
            }

            //add the channels
            ObservableCollection<ChannelViewModel> channels = m_Connection.DeviceData.CurrentSetup.Channels;
            //add phys channels first
            foreach (ChannelViewModel oneChannel in channels.Where(oneElem=>!oneElem.IsCalculationChannel))
            {
                // Physical channels go in before calculation channels. For example, setup channels
                // [P1, C1, P2] give AllChannels noneItem, P1, P2, C1. They give PhysicalChannels
                // P1, P2 and PhysicalChannelsWithAll noneItem, P1, P2.
                AvailableCommandChannel newItem = new AvailableCommandChannel(oneChannel.ChannelId); 
                AllChannels.Add(newItem);
                PhysicalChannels.Add(newItem);
                PhysicalChannelsWithAll.Add(newItem);
            }
            //add calc channels now
            foreach (ChannelViewModel oneChannel in channels.Where(oneElem => oneElem.IsCalculationChannel))
            {
                // Calculation channels are offered only through AllChannels.
                AvailableCommandChannel newItem = new AvailableCommandChannel(oneChannel.ChannelId);
                AllChannels.Add(newItem);
            }
        }
    }
}
