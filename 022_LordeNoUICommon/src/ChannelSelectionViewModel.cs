/*
 * Builds one SelectedChannelViewModel for each known channel and keeps a compact channel-letter
 * string, ChannelConfig, in step with their active flags. Initialize reads ChannelConfig to decide
 * which channels start active and subscribes to each channel's ActiveChanged. Any later toggle
 * runs Changed, which rebuilds ChannelConfig by passing it through every channel's
 * WriteToConfiguration, refreshes AreAllChannelsActive and raises ChannelChanged. Subclasses
 * decide where ChannelConfig is stored.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace LordeNo.UI.Common
{
    public abstract class ChannelSelectionViewModel : SelectionViewModelBase
    {
        #region Constructor

        protected ChannelSelectionViewModel()
            : base(string.Empty)
        {
            Channels = new ObservableCollection<SelectedChannelViewModel>();
            IsColorFull = true;
        }

        #endregion

        #region PublicMembers

        public bool IsColorFull { get; set; }

        public abstract string ChannelConfig { get; set; }

        public bool AreAllChannelsActive
        {
            // Unavailable channels are ignored, so the getter is true when every available channel
            // is active, including when no channel is available.
            get { return !Channels.Any(c => c.IsAvailable && !c.IsActive); }
            set
            {
                // Activate does not raise ActiveChanged, so Changed is called once here to rewrite
                // the config and notify.
                Channels.ToList().ForEach(c => c.Activate());
                Changed();
            }
        }

        public ObservableCollection<SelectedChannelViewModel> Channels
        {
            get; private set;
        }

        #endregion

        #region Methods

        public void Initialize()
        {
            Channels.Clear();

            foreach (var oneChannel in Definitions.Channels.DeviceChannels.Concat(Definitions.Channels.PathDiffChannels))
            {
                // A substring test on the upper-cased config: if a channel id is "B", a stored
                // config of "abd" makes that channel start active.
                var channelActive = ChannelConfig.ToUpper().Contains(oneChannel);
                var newChannel = new SelectedChannelViewModel(oneChannel, channelActive, IsColorFull);
                newChannel.ActiveChanged += Channel_ActiveChanged;
                Channels.Add(newChannel);
            }

            OnPropertyChanged(() => Channels);
            OnPropertyChanged(() => AreAllChannelsActive);
        }

        public void Reset()
        {
            // Overwrites the stored string first, because Initialize derives every channel's
            // active state from it.
            ChannelConfig = "ABCDYZS";
            Initialize();
        }

        private void Channel_ActiveChanged(object sender, EventArgs e)
        {
            Changed();
        }

        #endregion

        #region EventHandler

        public event EventHandler<EventArgs> ChannelChanged;

        private void Changed()
        {
            OnPropertyChanged(() => AreAllChannelsActive);

            var config = ChannelConfig;

            foreach (var channel in Channels)
            {
                channel.WriteToConfiguration(ref config);
            }

            ChannelConfig = config;

            if (ChannelChanged != null)
                ChannelChanged(this, EventArgs.Empty);
        }

        #endregion
    }
}
