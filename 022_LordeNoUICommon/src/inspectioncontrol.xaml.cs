/*
 * A user control that exposes a collection of diagram view models and one FirstVisibleDiagram as
 * bindable dependency properties. Both default to null and register no change callback. The
 * code-behind therefore adds no behaviour of its own; setting either property only stores the
 * value for bindings to read.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;


namespace LordeNo.UI.Common
{
    /// <summary>
    /// Interaction logic for InspectionControl.xaml
    /// </summary>
    public partial class InspectionControl : UserControl
    {

        /// <summary>
        /// Assigning a different collection changes this property's value. Adding or removing items
        /// in the current collection does not go through this property.
        /// </summary>
        public static readonly DependencyProperty DiagramsProperty = DependencyProperty.Register("Diagrams", typeof(ObservableCollection<DiagramConfigWithEntriesViewModel>),
          typeof(InspectionControl), new UIPropertyMetadata(null));

        public ObservableCollection<DiagramConfigWithEntriesViewModel> Diagrams
        {
            get
            {
                return (ObservableCollection<DiagramConfigWithEntriesViewModel>)GetValue(DiagramsProperty);
            }
            set
            {
                SetValue(DiagramsProperty, value);
            }
        }



        public static readonly DependencyProperty FirstVisibleDiagramProperty = DependencyProperty.Register("FirstVisibleDiagram", typeof(DiagramConfigWithEntriesViewModel),
          typeof(InspectionControl), new UIPropertyMetadata(null));

        public DiagramConfigWithEntriesViewModel FirstVisibleDiagram
        {
            get
            {
                return (DiagramConfigWithEntriesViewModel)GetValue(FirstVisibleDiagramProperty);
            }
            set
            {
                SetValue(FirstVisibleDiagramProperty, value);
            }
        }



        public InspectionControl()
        {
            InitializeComponent();
        }

    }
}
