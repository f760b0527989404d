/*
 * Represents one selectable channel: its upper-cased id, whether it appears in the active data
 * sets, whether it is active, and the colour to draw it in. Availability is computed at
 * construction and only refreshed when UpdateAvailability is called again. The constructor and
 * Activate both refuse to make an unavailable channel active. WriteToConfiguration lets an owner
 * fold this channel's state into a shared channel-letter string.
 */
using System;
using System.Linq;
using System.Windows.Media;
using LordeNo.Configuration.Contracts;
using LordeNo.Localization.UI;

namespace LordeNo.UI.Common
{
    public class SelectedChannelViewModel : SelectionViewModelBase
    {
        #region EventHandler

        public event EventHandler<EventArgs> ActiveChanged;

        #endregion

        #region PublicMembers

        public bool IsActive
        {
            get { return m_IsActive; }
            set
            {
                if (value == m_IsActive)
                    return;

                m_IsActive = value;
                OnPropertyChanged(() => IsActive);

                if (ActiveChanged != null)
                    ActiveChanged(this, EventArgs.Empty);
            }
        }

        private bool m_IsActive;

        /// <summary>
        /// The setter calls SetColor, so ChannelColor follows the current value.
        /// </summary>
        public bool IsColorFull
        {
            get { return m_IsColorFull; }
            set
            {
                m_IsColorFull = value;
                SetColor();
                OnPropertyChanged(() => ChannelColor);
            }
        }

        private bool m_IsColorFull;

        public string ChannelId
        {
            get; private set;
        }

        public string ChannelName
        {
            get { return String.Format("{0} {1}", LordeNo.Localization.UI.UI.CommonChannel, ChannelId); }
        }

        public bool IsAvailable
        {
            get; private set;
        }

        public Color ChannelColor
        {
            get; private set;
        }

        #endregion

        #region Constructor

        public SelectedChannelViewModel(string channel, bool isActive, bool isColorFull) : base(string.Empty)
        {
            ChannelId = channel.ToUpper();
            m_IsColorFull = isColorFull;
            SetColor();
            UpdateAvailability();
            // Assigned to the field, so no ActiveChanged or property notification fires during
            // construction; the result is false whenever the channel is unavailable.
            m_IsActive = IsAvailable && isActive;
        }

        #endregion

        #region Methods

        public void UpdateAvailability()
        {
            // Compares ChannelId against every channel of every set in
            // ActiveAndNonCompareSetsSorted after upper-casing them, so the match ignores case.
            IsAvailable = ActiveAndNonCompareSetsSorted.Any(set => set.Channels.Any(c => c.ChannelId.ToUpper() == ChannelId));
        }

        public void Activate()
        {
            if (!IsAvailable)
                return;

            // Writes the field directly, so ActiveChanged is not raised and the caller has to
            // react itself.
            m_IsActive = true;
            OnPropertyChanged(() => IsActive);
        }

        public void WriteToConfiguration(ref string config)
        {
            if (!IsAvailable)
                return;

            if (!IsActive)
            {
                // Inactive: the id is stripped, e.g. "ABCD" becomes "ABD" for channel C; an
                // unavailable channel returns earlier and leaves its letter untouched.
                config = config.Replace(ChannelId, string.Empty);
                return;
            }

            config += ChannelId;
            // Appends, then sorts by character code and drops duplicates, e.g. "ACD" plus B gives
            // "ACDB" and then "ABCD"; adding an id that is already present changes nothing.
            config = new string(config.OrderBy(c => c).Distinct().ToArray());
        }

        #endregion

        #region Other

        private void SetColor()
        {
            var configuration = CurrentConfig.GlobalConfig.GlobalColorScheme;

            // Set color for Logger_Col = Main.
            var colorConfiguration = configuration.Colors.FirstOrDefault(c => c.Channel == ChannelId && c.PropertyLoggerColId == 4);

            // Logger_Col = Main not found.
            if (colorConfiguration == null)
            {
                // Just take the color of the channel.
                colorConfiguration = configuration.Colors.FirstOrDefault(c => c.Channel == ChannelId);
            }

            // Black is used when colour is switched off or when the scheme has no entry at all for
            // this channel.
            ChannelColor = IsColorFull && colorConfiguration != null ? colorConfiguration.LineColor : Colors.Black;
        }

        #endregion
    }
}
