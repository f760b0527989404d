using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace LordeNo.UI.Host
{
    /// <summary>
    /// Interaction logic for AboutBox.xaml. The DataContext is the AboutBoxViewModel.
    /// </summary>
    public partial class AboutBox : Window
    {
        public AboutBox(Window owner)
        {
            InitializeComponent();
            Owner = owner;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link in the default browser.
            using (Process.Start(e.Uri.OriginalString))
            {
            }
            e.Handled = true;
        }
    }
}
