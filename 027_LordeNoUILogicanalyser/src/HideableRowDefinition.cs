/*
 * Lets a grid row collapse to zero height through a bindable IsHidden flag, by saving the row's
 * MaxHeight when hidden and putting it back when shown.
 */
using System.Windows;
using System.Windows.Controls;

namespace LordeNo.UI.Logicanalyser
{
	public class HideableRowDefinition : RowDefinition
    {
        /// <summary>
        /// Defaults to false, and WPF calls Changed only when the value actually changes, so
        /// setting IsHidden forwards each real change to Toggle.
        /// </summary>
        public static readonly DependencyProperty IsHiddenProperty = DependencyProperty.Register("IsHidden", typeof(bool), typeof(HideableRowDefinition), new PropertyMetadata(false, Changed));
        private double m_MaxHeight;
        public bool IsHidden
        {
            get { return (bool)GetValue(IsHiddenProperty); }
            set { SetValue(IsHiddenProperty, value); }
        }
        public static void Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var baseClassRef = d as HideableRowDefinition;
            baseClassRef.Toggle( (bool)e.NewValue );
        }
        public void Toggle( bool isHidden )
        {
            if( isHidden )
            {
                // Saved before zeroing so that showing the row again restores its earlier cap.
                m_MaxHeight = MaxHeight;
                MaxHeight = 0;
            }
            else
            {
                MaxHeight = m_MaxHeight;
            }
        }
    }
}
