using System.Windows;
using System.Windows.Media;

namespace LordeNo.UI.Common
{
    public static class VisualTreeHelperExtentions
    {
        /// <summary>
        /// Finds an element's (or its ancestors) within a visual tree.
        /// </summary>
        /// <typeparam name="T">DepedencyObject</typeparam>
        /// <param name="current">The current element.</param>
        /// <returns>A DependencyObject that is a ancestor of current of null if no necessary object can be found.</returns>
        public static T FindAncestor<T>(this DependencyObject current)
                 where T : DependencyObject
        {
            // The starting element is tested first, so it is returned itself when it is already a
            // T.
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                try
                {
                    // GetParent throws for elements that are not visuals, for example content
                    // elements; that case ends the search with null.
                    current = VisualTreeHelper.GetParent(current);
                }
                catch
                {
                    return null;
                }
            }
            while (current != null);
            return null;
        }
    }
}
