using System;
using System.Windows.Forms;

namespace GardeVik.Tools.TraceLog
{
    #region delegate definitions
    /// <summary>
    /// Modification event signature.
    /// </summary>
    /// <param name="sender">ModificationManager that posted the event</param>
    delegate void ModifiedEventHandler(ModificationManager sender);

    /// <summary>
    /// The event handler for an OutputDebugString
    /// message.
    /// </summary>
    /// <param name="pid">The process associated with the message.</param>
    /// <param name="text">The debug text.</param>
    delegate void OnOutputDebugStringHandler(
        Int32 pid,
        String text
        );
    #endregion
}
