using System.Windows.Controls;

namespace LordeNo.UI.Common
{
  /// <summary>
  /// Interaction logic for DeviceControlControl.xaml
  /// </summary>
  public partial class DeviceControlControl : UserControl
  {
    /// <summary>
    /// Shows file and device progress in the two progress bars defined in the XAML.
    /// </summary>
    public DeviceControlControl()
    {
      InitializeComponent();
    }
  }
}
