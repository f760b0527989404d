/*
 * Holds the outcome of classifying a transducer layout: an image, a text description, and whether
 * the layout could be recognized. All three values are set once in the constructor, and their
 * setters are private.
 */
#region

using LordeNo.UI.Common;
using System.Windows.Media;

#endregion

namespace LordeNo.UI.SetupView
{
    public class TransducerArrangement : NotifyBase
    {
        public TransducerArrangement(bool isUnknown, ImageSource image, string description)
        {
            IsUnknown = isUnknown;
            ImageSource = image;
            Description = description;
        }

        public bool IsUnknown { get; private set; }

        public ImageSource ImageSource { get; private set; }

        public string Description { get; private set; }
    }
}
