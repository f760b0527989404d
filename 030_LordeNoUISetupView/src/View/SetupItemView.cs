/*
 * Builds a generic property view for any setup view model by reflection. Build walks the public
 * instance properties declared in this assembly and reads each value once. BuildRow picks a
 * control from the value or the property type and binds it to the property by name against the
 * data context. A list gets an item template whose selector makes nested views one level deeper,
 * and a nested view model gets a child SetupItemView with Depth one higher. Past MaxDepth, an
 * empty panel is returned.
 */
using System.Collections;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Plain view of any setup view model: one row per public property the setup view declares.
    /// Value view models are shown through the value templates (BooleanValueView, StringValueView),
    /// commands as buttons, texts and flags bound directly, nested view models and lists of them
    /// as nested views. Rebuilt when the data context changes; nesting stops after MaxDepth levels.
    /// </summary>
    public class SetupItemView : ContentControl
    {
        /// <summary>
        /// The top view has Depth 0, and Build returns an empty panel once Depth exceeds 3, so at
        /// most four levels are built.
        /// </summary>
        private const int MaxDepth = 3;

        public static readonly DependencyProperty DepthProperty =
            DependencyProperty.Register("Depth", typeof(int), typeof(SetupItemView), new PropertyMetadata(0));

        public SetupItemView()
        {
            // Build reads Depth at the moment the data context changes, so Depth must be set
            // before that. Changing Depth later does not rebuild the content.
            DataContextChanged += (sender, e) => Content = Build(DataContext);
        }

        public int Depth
        {
            get { return (int)GetValue(DepthProperty); }
            set { SetValue(DepthProperty, value); }
        }

        private UIElement Build(object model)
        {
            var panel = new StackPanel();
            if (model == null || Depth > MaxDepth)
            {
                return panel;
            }

            foreach (PropertyInfo property in model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because they cannot be read without arguments. Properties
                // declared in other assemblies are also skipped, including those inherited from
                // base types defined there.
                if (property.GetIndexParameters().Length > 0 || property.DeclaringType.Assembly != typeof(SetupItemView).Assembly)
                {
                    continue;
                }
                // The value is read once here only to choose the kind of row. The row itself shows
                // the live value through its binding.
                object value = property.GetValue(model);
                UIElement row = BuildRow(property, value);
                if (row != null)
                {
                    panel.Children.Add(row);
                }
            }
            return panel;
        }

        private UIElement BuildRow(PropertyInfo property, object value)
        {
            var binding = new Binding(property.Name);
            // The checks run in order, so a value view model or a command wins over the declared
            // property type. A value view model gets a plain ContentControl, so the value
            // templates choose its view by the type of the value.
            if (value is TransmitterValueBaseViewModelBase)
            {
                var valueView = new ContentControl();
                valueView.SetBinding(ContentProperty, binding);
                return valueView;
            }
            if (value is ICommand)
            {
                var button = new Button { Content = property.Name, HorizontalAlignment = HorizontalAlignment.Left };
                button.SetBinding(Button.CommandProperty, binding);
                return button;
            }
            // Strings are matched before the IEnumerable case because a string is enumerable too.
            if (property.PropertyType == typeof(string))
            {
                var text = new TextBlock();
                text.SetBinding(TextBlock.TextProperty, new Binding(property.Name) { Mode = BindingMode.OneWay });
                return text;
            }
            if (property.PropertyType == typeof(bool))
            {
                // The check box is editable only when the property has a public setter. Otherwise
                // it binds one way, so the binding never tries to write.
                var check = new CheckBox { Content = property.Name, IsEnabled = property.CanWrite && property.GetSetMethod() != null };
                check.SetBinding(CheckBox.IsCheckedProperty, new Binding(property.Name) { Mode = check.IsEnabled ? BindingMode.TwoWay : BindingMode.OneWay });
                return check;
            }
            if (value is IEnumerable)
            {
                var items = new ItemsControl();
                var itemView = new FrameworkElementFactory(typeof(ContentControl));
                itemView.SetBinding(ContentProperty, new Binding());
                // Each item is shown by a ContentControl bound to the item itself, and the
                // selector receives a depth one level deeper than this view.
                itemView.SetValue(ContentTemplateSelectorProperty, new ItemTemplateSelector(Depth + 1));
                items.ItemTemplate = new DataTemplate { VisualTree = itemView };
                items.SetBinding(ItemsControl.ItemsSourceProperty, binding);
                return new Expander { Header = property.Name, Content = items };
            }
            if (value is NotifyBase && !(value is TabViewModelBase))
            {
                var nested = new SetupItemView { Depth = Depth + 1 };
                nested.SetBinding(DataContextProperty, binding);
                return new Expander { Header = property.Name, Content = nested };
            }
            // Null values and all other types end up here with no row, so a property that is null
            // when the view is built gets no row even if it is filled later.
            return null;
        }

        /// <summary>
        /// List items: value view models through the value templates, other view models as nested
        /// views one level deeper.
        /// </summary>
        private class ItemTemplateSelector : DataTemplateSelector
        {
            private readonly int m_Depth;

            public ItemTemplateSelector(int depth)
            {
                m_Depth = depth;
            }

            public override DataTemplate SelectTemplate(object item, DependencyObject container)
            {
                // Returning null lets WPF find a template by the item's type, which covers value
                // view models and items that are not view models.
                if (item is TransmitterValueBaseViewModelBase || !(item is NotifyBase))
                {
                    return null;
                }
                // A new template is built on every call, with the depth that was fixed when the
                // list row was made.
                var nested = new FrameworkElementFactory(typeof(SetupItemView));
                nested.SetValue(DepthProperty, m_Depth);
                return new DataTemplate { VisualTree = nested };
            }
        }
    }
}
