using LordeNo.UI.Common;
using System;

namespace LordeNo.UI.Logicanalyser
{
    /// <summary>
    /// Represents a value that is displayed in the BinaryDiagram. It is shown/hidden via a checkbox.
    /// </summary>
    public class BinaryDiagramConfigMeasurementViewModel : NotifyBase
    {
        private bool m_IsVisible;

        // <summary>
        /// Contains the serie of the value.
        /// </summary>
        public SeriesOfMeasurementViewModel Series { get; private set; }

        /// <summary>
        /// Defines if the value is shown in the diagram
        /// </summary>
        public bool IsVisible
        {
            get { return m_IsVisible; }
            set
            {
                // Assigning the current value returns early, so neither bound views nor handlers
                // react to a change that did not happen.
                if (value == m_IsVisible)
                {
                    return;
                }
                m_IsVisible = value;
                OnPropertyChanged(() => IsVisible);
                // Handlers run only after bound views were notified.
                if (VisibilityChanged != null)
                {
                    VisibilityChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler<EventArgs> VisibilityChanged;

        public BinaryDiagramConfigMeasurementViewModel(SeriesOfMeasurementViewModel series, bool visible)
        {
            Series = series;
            // Runs through the setter while no handler can be attached yet, so construction never
            // raises VisibilityChanged; passing false matches the field default and notifies
            // nothing.
            IsVisible = visible;
        }
    }
}
