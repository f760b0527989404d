using System.Windows;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Styles for the message boxes. Each read gives a new style, so callers can add setters (such
    /// as other button texts) without changing the next box.
    /// </summary>
    public static class MessageBoxStyle
    {
        public static Style CommonMessageBoxStyle
        {
            get { return new Style(typeof(Xceed.Wpf.Toolkit.MessageBox)); }
        }

        public static Style OKYesNoCancelMessageBoxStyle
        {
            get { return new Style(typeof(Xceed.Wpf.Toolkit.MessageBox)); }
        }
    }

    /// <summary>
    /// Shows a message box over the main window and returns the user's answer.
    /// </summary>
    public static class MessageBoxHelper
    {
        public static MessageBoxResult ShowMessageBox(string messageText, string caption, MessageBoxButton button,
            MessageBoxImage icon, Style messageBoxStyle, MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            Window owner = Application.Current != null ? Application.Current.MainWindow : null;
            return Xceed.Wpf.Toolkit.MessageBox.Show(owner, messageText, caption, button, icon, defaultResult, messageBoxStyle);
        }
    }
}
