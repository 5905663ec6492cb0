// Replacement of the maker's N5103 common utilities (messages and the message monitor model).
using System;
using Agilent.BasebandStudio.Framework;

namespace Agilent.BasebandStudio.N5103.CommonUtilities
{
    public enum MessageType
    {
        Error,
        Warning,
        Info
    }

    /// <summary>A message posted by the core.</summary>
    public class Message
    {
        internal Message(MessageType type, string text)
        {
            MessageType = type;
            MessageText = text;
            Received = DateTime.Now;
        }

        public string MessageText { get; }

        public DateTime Received { get; }

        public MessageType MessageType { get; }
    }

    /// <summary>Arguments of the model change raised for a posted message.</summary>
    public class MessagePostedEventArgs : EventArgs
    {
        private readonly Message _message;

        internal MessagePostedEventArgs(Message message)
        {
            _message = message;
        }

        public Message GetMessage()
        {
            return _message;
        }
    }

    /// <summary>The model that monitors the core's messages: one change per posted message.</summary>
    public class MessageMonitorModel
    {
        public event ModelChangedHandler OnModelChanged;

        internal void Post(MessageType type, string text)
        {
            OnModelChanged?.Invoke(this, new MessagePostedEventArgs(new Message(type, text)));
        }
    }
}
