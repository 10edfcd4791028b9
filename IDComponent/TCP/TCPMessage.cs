using System;
using Newtonsoft.Json;

namespace IDComponent.TCP
{
    /// <summary>Handler of a message that arrives over the local TCP channel.</summary>
    public delegate void MessageReceivedEventHandler(object sender, TCPMessage message);

    /// <summary>Carries a message the service has sent to its clients.</summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(TCPMessage message)
        {
            Message = message;
        }

        /// <summary>The message that was sent.</summary>
        public TCPMessage Message { get; private set; }
    }

    /// <summary>
    /// A message between the programs of the product. Every message reaches its receivers as the
    /// same type with the same contents (see <see cref="MessageSerializer"/> for the wire form).
    /// </summary>
    public abstract class TCPMessage
    {
        protected TCPMessage()
        {
            IsProfileSpecific = true;
        }

        /// <summary>
        /// The command names as members of the message type; the same values as
        /// <see cref="IDComponent.TCP.Commands"/>.
        /// </summary>
        public static class Commands
        {
            public const IDComponent.TCP.Commands IDRIVESWITCHLANGUAGE = IDComponent.TCP.Commands.IDRIVESWITCHLANGUAGE;
        }

        /// <summary>What the receivers test before casting the message.</summary>
        [JsonIgnore]
        public virtual MessageType Type
        {
            get { return MessageType.TCPCommand; }
        }

        /// <summary>The text the message carries.</summary>
        public string Contents { get; set; }

        /// <summary>
        /// The Windows profile the message belongs to. A client fills in its own profile when
        /// the sender left it empty.
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// When true, a client of another profile ignores the message; when false every client
        /// gets it.
        /// </summary>
        public bool IsProfileSpecific { get; set; }
    }
}
