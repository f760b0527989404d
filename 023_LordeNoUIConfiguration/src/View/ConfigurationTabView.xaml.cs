using System.Windows.Controls;

namespace LordeNo.UI.Configuration
{
    /// <summary>
    /// The view of ConfigurationTabViewModel.
    /// </summary>
    public partial class ConfigurationTabView : UserControl
    {
        public ConfigurationTabView()
        {
            InitializeComponent();
        }
    }
}
