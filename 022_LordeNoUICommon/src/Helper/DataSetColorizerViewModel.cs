/*
 * Holds a colorizer's active and visible flags and maps an index to a color from a fixed palette.
 * IsActive reads true only while the item is also visible, so a change of visibility notifies
 * IsActive as well.
 */
using System.Windows.Media;

namespace LordeNo.UI.Common.Helper
{
    public class DataSetColorizerViewModel : NotifyBase
    {
        /// <summary>
        /// GetColor cycles through this palette, so its length sets how many colors appear before
        /// they repeat.
        /// </summary>
        private static readonly Color[] s_Colors =
        {
            Colors.Blue, Colors.Green, Colors.BlueViolet, Colors.BurlyWood, Colors.Orange,
            Colors.GreenYellow, Colors.DarkTurquoise, Colors.Brown, Colors.Gray, Colors.Black,
            Colors.DarkGoldenrod, Colors.DarkOrange, Colors.DarkGreen,
            Colors.DarkRed, Colors.DarkSlateBlue, Colors.DarkKhaki
        };

        private bool m_IsActive;
        private bool m_IsVisible;

        public DataSetColorizerViewModel()
        {
            // New instances start visible and inactive.
            m_IsVisible = true;
        }

        public bool IsActive
        {
            // Hiding the item makes IsActive read false while the stored flag is kept, so showing
            // it again restores the earlier state.
            get { return m_IsActive && IsVisible; }
            set
            {
                if (m_IsActive != value)
                {
                    m_IsActive = value;
                    OnPropertyChanged("IsActive");
                }
            }
        }

        public bool IsVisible
        {
            get { return m_IsVisible; }
            set
            {
                if (value != m_IsVisible)
                {
                    m_IsVisible = value;
                    OnPropertyChanged("IsVisible");
                    OnPropertyChanged(() =>IsActive);
                }
            }
        }

        internal static Color GetColor(int index)
        {
            // Negative indexes get black; others wrap around the 16-entry palette, e.g. index 17
            // becomes 17 % 16 = 1 and gives green.
            if (index > -1)
            {
                index %= s_Colors.Length;
                return s_Colors[index];
            }
            return Colors.Black;
        }
    }
}
