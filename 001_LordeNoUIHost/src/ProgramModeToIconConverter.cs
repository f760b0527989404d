/*
 * Maps a LordeNoEdition value to the icon image a WPF binding displays. Each of the three editions
 * selects a pack URI to an .Ico resource in its own assembly, and BitmapFrame loads that resource
 * into the returned image.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using LordeNo.UI.Common;

namespace LordeNo.UI.Host
{
	public class ProgramModeToIconConverter : IValueConverter
	{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// Null or any non-edition value throws rather than falling back to a default icon.
			if ( !( value is LordeNoEdition ) )
			{
				throw new ArgumentException();
			}

			LordeNoEdition programMode = (LordeNoEdition)value;

			Uri uriSource;
			switch ( programMode )
			{
			case LordeNoEdition.Standard:
				uriSource = new Uri( "pack://application:,,,/LordeNo;component/Resources/TELVETIAIcon.Ico", UriKind.RelativeOrAbsolute ); break;
			case LordeNoEdition.Reader:
				uriSource = new Uri( "pack://application:,,,/LordeNo Reader;component/Resources/TELVETIAIconReader.Ico", UriKind.RelativeOrAbsolute ); break;
			case LordeNoEdition.OEM:
				uriSource = new Uri( "pack://application:,,,/DataViewer;component/Resources/OEMIcon.Ico", UriKind.RelativeOrAbsolute ); break;
			default:
				throw new ArgumentOutOfRangeException();
			}
			var frame = BitmapFrame.Create( uriSource );
			return frame;
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// Conversion is one-way; a two-way binding would throw here.
			throw new NotImplementedException();
		}
	}
}
