using System.Windows.Controls;

namespace LordeNo.UI.Common
{
  /// <summary>
  /// Interaction logic for DataSetGridChannelControl.xaml
  /// </summary>
  public partial class DataSetGridChannelControl : UserControl
  {
    public DataSetGridChannelControl()
    {
      InitializeComponent();
    }

  }
}
