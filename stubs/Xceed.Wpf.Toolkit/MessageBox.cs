// Stand-in for Xceed.Wpf.Toolkit.MessageBox (Xceed WPF Toolkit, not served): a styleable message box.
// Only the members the UI parts call. Show opens the standard WPF message box; the button texts set
// through the content properties are kept on the style only.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public class MessageBox : Control
    {
        public static readonly DependencyProperty YesButtonContentProperty =
            DependencyProperty.Register("YesButtonContent", typeof(object), typeof(MessageBox), new PropertyMetadata("Yes"));
        public static readonly DependencyProperty NoButtonContentProperty =
            DependencyProperty.Register("NoButtonContent", typeof(object), typeof(MessageBox), new PropertyMetadata("No"));
        public static readonly DependencyProperty CancelButtonContentProperty =
            DependencyProperty.Register("CancelButtonContent", typeof(object), typeof(MessageBox), new PropertyMetadata("Cancel"));
        public static readonly DependencyProperty OkButtonContentProperty =
            DependencyProperty.Register("OkButtonContent", typeof(object), typeof(MessageBox), new PropertyMetadata("OK"));
        public static readonly DependencyProperty ButtonRegionBackgroundProperty =
            DependencyProperty.Register("ButtonRegionBackground", typeof(Brush), typeof(MessageBox), new PropertyMetadata(null));

        public static MessageBoxResult Show(Window owner, string messageText, string caption)
        {
            return Show(owner, messageText, caption, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, null);
        }

        public static MessageBoxResult Show(Window owner, string messageText, string caption, MessageBoxButton button, Style messageBoxStyle)
        {
            return Show(owner, messageText, caption, button, MessageBoxImage.None, MessageBoxResult.None, messageBoxStyle);
        }

        public static MessageBoxResult Show(Window owner, string messageText, string caption, MessageBoxButton button, MessageBoxImage icon, Style messageBoxStyle)
        {
            return Show(owner, messageText, caption, button, icon, MessageBoxResult.None, messageBoxStyle);
        }

        /// <summary>
        /// messageBoxStyle is ignored here and the standard WPF message box opens, so button texts
        /// and ButtonRegionBackground set in a style never show, unlike Xceed, which applies the
        /// style to its own dialog.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string messageText, string caption, MessageBoxButton button,
            MessageBoxImage icon, MessageBoxResult defaultResult, Style messageBoxStyle)
        {
            if (owner == null)
                return System.Windows.MessageBox.Show(messageText, caption, button, icon, defaultResult);
            return System.Windows.MessageBox.Show(owner, messageText, caption, button, icon, defaultResult);
        }
    }
}
