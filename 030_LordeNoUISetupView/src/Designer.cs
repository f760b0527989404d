using System.ComponentModel;
using System.Windows;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Tells whether the code runs inside the WPF designer, where view models show sample values.
    /// </summary>
    public static class Designer
    {
        private static readonly bool s_Active = DesignerProperties.GetIsInDesignMode(new DependencyObject());

        public static bool Active
        {
            get { return s_Active; }
        }
    }
}
