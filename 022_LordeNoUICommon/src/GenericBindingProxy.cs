using System;
using System.Windows;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Carries a data context into places outside the visual tree (resources, column headers):
    /// declare it as a resource with Data bound, then bind to it with Source.
    /// </summary>
    public class GenericBindingProxy<T> : Freezable
    {
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(T), typeof(GenericBindingProxy<T>), new UIPropertyMetadata(null));

        public T Data
        {
            get { return (T)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}
