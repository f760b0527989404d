/*
 * A button whose code-behind adds a bindable ShowText flag, default false. Each time the drop-down
 * opens, the view model in DataContext is asked to raise change notifications for all its
 * properties, so the opened content shows current values.
 */
using System.Windows;
using System.Windows.Controls;


namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaction logic for CopyToClipboardButton.xaml
    /// </summary>
    public partial class CopyToClipboardButton : UserControl
    {
        public static readonly DependencyProperty ShowTextProperty = DependencyProperty.Register("ShowText", typeof(bool),
            typeof(CopyToClipboardButton), new PropertyMetadata(false));

        public bool ShowText
        {
            get
            {
                return (bool)GetValue(ShowTextProperty);
            }

            set
            {
                SetValue(ShowTextProperty, value);
            }
        }

        public CopyToClipboardButton()
        {
            InitializeComponent();
        }

        private void DropDownButton_OnOpened(object sender, RoutedEventArgs e)
        {
            // This is a direct cast, so a DataContext of any other type throws here. A null
            // DataContext passes the cast and is skipped below.
            CopyToClipBoardViewModel viewModel = (CopyToClipBoardViewModel)DataContext;
            if (viewModel != null)
            {
                viewModel.RaiseAllPropertiesChanged();
            }
        }
    }
}
