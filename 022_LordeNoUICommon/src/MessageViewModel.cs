/*
 * Holds a message text and a message type of OK, Warning, Error or Notification for binding, and
 * raises a change notification when either is set.
 */
using System.ComponentModel;
using System.Windows;

namespace LordeNo.UI.Common
{
    public class MessageViewModel : ViewModelBase
    {
        private MessageTypes m_MessageType;
        private string m_Message;

        public enum MessageTypes
        {
            OK,
            Warning,
            Error,
            Notification
        }

        public MessageViewModel()
        : base(string.Empty)
        {
            // In the WPF designer it shows sample text as an error. At runtime both fields keep
            // their defaults: a null message and the type OK.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                m_Message = "Test";
                m_MessageType = MessageTypes.Error;
            }
        }

        public string Message
        {
            get { return m_Message; }
            // Unlike MessageType, setting the same text again still raises a notification.
            set
            {
                m_Message = value;
                OnPropertyChanged(() => Message);
            }
        }
        public MessageTypes MessageType
        {
            get { return m_MessageType; }
            set
            {
                if (value == m_MessageType)
                    return;
                m_MessageType = value;
                OnPropertyChanged(() => MessageType);
            }
        }
    }
}
