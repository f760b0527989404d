/*
 * Base for diagram entities drawn as pins. It adds a connector label that is fixed at construction
 * and a position that can be set and raises a change notification. The label is replaced by a
 * placeholder in the WPF designer.
 */
using System;
using System.Windows;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class PinDiagramViewModel : EntityDiagramViewModel
    {
        private readonly string m_ConnectorText;
        private Point m_Position;

        public PinDiagramViewModel(string name, ITransmitterValue<bool> isActive, string connectorText, IEditStateValueProvider valueProvider)
            : base(name, isActive, valueProvider)
        {
            m_ConnectorText = connectorText;
        }

        /// <summary>
        /// This constructor leaves m_ConnectorText null, and ConnectorText covers that case by
        /// returning a placeholder while Designer.Active is true.
        /// </summary>
        [Obsolete("For WPF Designer Only")]
        public PinDiagramViewModel()
        {
        }

        public string ConnectorText
        {
            get { return Designer.Active ? "Connector" : m_ConnectorText; }
        }

        public Point Position
        {
            get { return m_Position; }
            set
            {
                // Every set raises the notification, even when the value is unchanged. The
                // "Position" string must match the property name for bindings to update.
                m_Position = value;
                OnPropertyChanged("Position");
            }
        }
    }
}
