/*
 * Picks the tab icon for a tab type and visual state. The constructor maps each supported TabTypes
 * value to a name and preloads three images per name, for default, hover and active, from the
 * assembly's TabIcons resources. Convert then looks the name up in the dictionary for the state
 * named by the converter parameter. Unknown tab types, a state other than "Default", "Hover" or
 * "Active", or a non-string parameter return null.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace LordeNo.UI.Common.Converters
{
    public class TabTypeToImageConverter : IValueConverter
    {
        /// <summary>
        /// Maps a tab type to the name used in the file names; that name is also the key into the
        /// three image dictionaries.
        /// </summary>
        private Dictionary<TabTypes, string> m_TabNames;
        private Dictionary<string, BitmapImage> m_TabImagesDefault;
        private Dictionary<string, BitmapImage> m_TabImagesHover;
        private Dictionary<string, BitmapImage> m_TabImagesActive;

        public TabTypeToImageConverter()
        {
            m_TabNames = new Dictionary<TabTypes, string>();
            m_TabImagesDefault = new Dictionary<string, BitmapImage>();
            m_TabImagesHover = new Dictionary<string, BitmapImage>();
            m_TabImagesActive = new Dictionary<string, BitmapImage>();

            // The names double as file name parts, so Diagnostics maps to "DiagnosticsView" and
            // its hover icon is TabDiagnosticsViewHover.png.
            m_TabNames.Add(TabTypes.DataSource,       "DataSource");
            m_TabNames.Add(TabTypes.Report,           "Report");
            m_TabNames.Add(TabTypes.TrendView,        "TrendView");
            m_TabNames.Add(TabTypes.MeasurementView,  "MeasurementView");
            m_TabNames.Add(TabTypes.Diagnostics,      "DiagnosticsView");
            m_TabNames.Add(TabTypes.SignalView,       "SignalView");
            m_TabNames.Add(TabTypes.Configuration,    "Configuration");
            m_TabNames.Add(TabTypes.SetupView,        "SetupView");

            // Eight names times three states means each converter instance loads 24 images when it
            // is created. A duplicate name would make Add throw.
            foreach (var key in m_TabNames.Values)
            {
                string fileNameDefault = "Tab" + key + "Default.png";
                string fileNameHover = "Tab" + key + "Hover.png";
                string fileNameActive = "Tab" + key + "Active.png";

                var bmpImageDefault = new BitmapImage();
                bmpImageDefault.BeginInit();
                bmpImageDefault.UriSource = new Uri(@"pack://application:,,,/LordeNo.UI.Common;component/Resources/TabIcons/" + fileNameDefault, UriKind.Absolute);
                bmpImageDefault.EndInit();

                var bmpImageHover = new BitmapImage();
                bmpImageHover.BeginInit();
                bmpImageHover.UriSource = new Uri(@"pack://application:,,,/LordeNo.UI.Common;component/Resources/TabIcons/" + fileNameHover, UriKind.Absolute);
                bmpImageHover.EndInit();

                var bmpImageActive = new BitmapImage();
                bmpImageActive.BeginInit();
                bmpImageActive.UriSource = new Uri(@"pack://application:,,,/LordeNo.UI.Common;component/Resources/TabIcons/" + fileNameActive, UriKind.Absolute);
                bmpImageActive.EndInit();

                m_TabImagesDefault.Add(key, bmpImageDefault);
                m_TabImagesHover.Add(key, bmpImageHover);
                m_TabImagesActive.Add(key, bmpImageActive);
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {    
            if (!(value is TabTypes))
            {
                return null;
            }

            if (parameter == null || !(parameter is string))
            {
                return null;
            }

            var tabType = (TabTypes)value;
            // Tab types missing from the map, including undefined enum values, return null.
            if (!m_TabNames.ContainsKey(tabType))
            {
                return null;
            }

            var tabName = m_TabNames[tabType];
            // None of the stored names contain spaces, so the key is unchanged and matches the
            // dictionaries.
            tabName = tabName.Replace(" ", string.Empty);

            var type = (string) parameter;
            BitmapImage bmp = null;
            // The state match is case-sensitive, unlike the parameters of the name converters.
            switch (type)
            {
                case "Default":
                    m_TabImagesDefault.TryGetValue(tabName, out bmp);
                    return bmp;

                case "Hover":
                    m_TabImagesHover.TryGetValue(tabName, out bmp);
                    return bmp;

                case "Active":
                    m_TabImagesActive.TryGetValue(tabName, out bmp);
                    return bmp;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
