/*
 * Code-behind for WPF setup controls, plus shared types for their view models. Each control's
 * constructor calls InitializeComponent to load its XAML. StringValueView also exposes four
 * dependency properties with defaults that markup can bind or override. ISetupTreeViewItem
 * describes a node with a tag, a parent tag and observable children. IViewModelWithTabControl
 * describes a view model whose selected tab, possibly nested, is changed through a method and
 * reported by an event.
 */
using LordeNo.UI.SetupView;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LordeNo.UI.SetupView
{
	public partial class SetupView : UserControl
	{
		public SetupView()
		{
			InitializeComponent();
		}
	}
	/// <summary>
	/// Adds nothing to SetupViewModel, so creating it runs only the base parameterless constructor.
	/// </summary>
	public class SetupViewDesignTimeData : SetupViewModel
	{
		public SetupViewDesignTimeData()
		{
		}
	}
	public partial class StringValueView : UserControl
	{
		/// <summary>
		/// The default must be a double literal, because PropertyMetadata defaults must match the
		/// registered type; writing 140 as an int would make registration throw.
		/// </summary>
		public static readonly System.Windows.DependencyProperty ValueWidthProperty = System.Windows.DependencyProperty.Register("ValueWidth", typeof(double), typeof(StringValueView), new System.Windows.PropertyMetadata(140.0));

		/// <summary>
		/// Registered under the name LocalizedNameWidth, which is the name XAML and bindings use;
		/// the field name plays no part in that lookup.
		/// </summary>
		public static readonly System.Windows.DependencyProperty LocalizedWidthProperty = System.Windows.DependencyProperty.Register("LocalizedNameWidth", typeof(double), typeof(StringValueView), new System.Windows.PropertyMetadata(170.0));

		public static readonly System.Windows.DependencyProperty LocalizedNameVisibilityProperty = System.Windows.DependencyProperty.Register("LocalizedNameVisibility", typeof(Visibility), typeof(StringValueView), new System.Windows.PropertyMetadata(Visibility.Visible));

		public static readonly System.Windows.DependencyProperty IsMultiLineProperty = System.Windows.DependencyProperty.Register("IsMultiLine", typeof(bool), typeof(StringValueView), new System.Windows.PropertyMetadata(false));

		/// <summary>
		/// WPF bindings and XAML call SetValue directly, so any logic added to these wrappers would
		/// be skipped.
		/// </summary>
		public double ValueWidth
		{
			get
			{
				return (double)this.GetValue(ValueWidthProperty);
			}
			set
			{
				this.SetValue(ValueWidthProperty, value);
			}
		}

		public double LocalizedNameWidth
		{
			get
			{
				return (double)this.GetValue(LocalizedWidthProperty);
			}
			set
			{
				this.SetValue(LocalizedWidthProperty, value);
			}
		}

		public Visibility LocalizedNameVisibility
		{
			get
			{
				return (Visibility)this.GetValue(LocalizedNameVisibilityProperty);
			}
			set
			{
				this.SetValue(LocalizedNameVisibilityProperty, value);
			}
		}

		public bool IsMultiLine
		{
			get
			{
				return (bool)this.GetValue(IsMultiLineProperty);
			}
			set
			{
				this.SetValue(IsMultiLineProperty, value);
			}
		}

		public StringValueView()
		{
			InitializeComponent();
		}
	}
	public partial class TransmitterView : UserControl
	{
		public TransmitterView()
		{
			InitializeComponent();
		}
	}
	/// <summary>
	/// A field of this type that is never assigned holds its first member,
	/// CalibrationPointEditModeFlowVelocity.
	/// </summary>
	public enum ECalibrationPointEditMode
	{
		CalibrationPointEditModeFlowVelocity,
		CalibrationPointEditModeVolumeFlow,
		CalibrationPointEditModeFactor,
		CalibrationPointEditModeOffset
	}
	public static class Constants
	{
		public const string TransmitterTag = "CommonTransmitter";

		public const string MeasurementTaskTag = "SetupViewTreeViewMeasurementTask";

		public const string MeasurementPointTag = "SetupViewTreeViewMeasurementPoint";

		public const string ProcessInputsTag = "SetupViewTreeViewProcessInputs";

		public const string ProcessOutputsTag = "SetupViewTreeViewProcessOutputs";

		public const string DefinitionsTag = "SetupViewTreeViewDefinitions";

		public const string DeviceSettingsTag = "SetupViewTreeViewDeviceSettings";

		public const string TotalizerSettingsTag = "SetupViewTreeViewTotalizerSettings";
	}
	public interface ISetupTreeViewItem
	{
		string ItemName
		{
			get;
			set;
		}

		string ItemTag
		{
			get;
		}

		string ItemParentTag
		{
			get;
		}

		/// <summary>
		/// An ObservableCollection, so adding or removing children raises collection-change
		/// notifications for bound views.
		/// </summary>
		ObservableCollection<ISetupTreeViewItem> ChildrenItems
		{
			get;
		}

		string HelpTopic
		{
			get;
		}

		string ItemToolTip
		{
			get;
		}

		string ReadOnlySetupText
		{
			get;
		}

		bool IsReadOnlySetupRoot
		{
			get;
		}

		object ItemViewModel
		{
			get;
			set;
		}

		int TabItemIndex
		{
			get;
			set;
		}

		ImageSource ChangedImage
		{
			get;
			set;
		}

		bool IsSelected
		{
			get;
			set;
		}

		void UnsubscribeEvents();
	}
	public interface IViewModelWithTabControl
	{
		int TabItemIndex
		{
			get;
		}

		/// <summary>
		/// Returns another tab-control view model, letting callers walk into nested tab controls.
		/// </summary>
		IViewModelWithTabControl SubTabControlAccess
		{
			get;
		}

		event System.EventHandler<OldIndexEventArgs> TabItemIndexChanged;

		/// <summary>
		/// TabItemIndex has no setter here, so this method is the interface's only way to change
		/// the selection.
		/// </summary>
		void SelectTabItemIndex(int newTabItemIndex);
	}
}
