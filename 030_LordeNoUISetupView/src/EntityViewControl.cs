/*
 * A custom WPF control whose static constructor sets its default style key to its own type, so a
 * theme style keyed by that type supplies its template.
 */
#region

using System.Windows;
using System.Windows.Controls;

#endregion

namespace LordeNo.UI.SetupView
{
    public class EntityViewControl : Control
    {
        static EntityViewControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (EntityViewControl),
                new FrameworkPropertyMetadata(typeof (EntityViewControl)));
        }
    }
}
