/*
 * Each property looks up a named image through one shared ResourceManager and casts it to Bitmap,
 * once on every read.
 */
using System.Drawing;
using System.Resources;

namespace GardeVik.Tools.TraceLog.Properties
{
    /// <summary>
    /// The images of Resources.resx (blank placeholders).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// typeof(Resources) makes the manager look for the resources named after this class's full
        /// name in its assembly.
        /// </summary>
        private static readonly ResourceManager s_ResourceManager = new ResourceManager(typeof(Resources));

        internal static Bitmap Textbox { get { return (Bitmap)s_ResourceManager.GetObject("Textbox"); } }
        internal static Bitmap Find { get { return (Bitmap)s_ResourceManager.GetObject("Find"); } }
        internal static Bitmap Save { get { return (Bitmap)s_ResourceManager.GetObject("Save"); } }
        internal static Bitmap CopyHS { get { return (Bitmap)s_ResourceManager.GetObject("CopyHS"); } }
        internal static Bitmap DeleteTable { get { return (Bitmap)s_ResourceManager.GetObject("DeleteTable"); } }
    }
}
