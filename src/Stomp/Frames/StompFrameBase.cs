/*
 * Holds the command, header map and text body that every STOMP frame shares. Typed subclasses read
 * headers through GetHeader and write them through the Headers indexer. Create turns a parsed
 * command into the matching subclass and installs the parsed headers and body on it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Stomp.Frames
{
    public abstract class StompFrameBase
    {
        public abstract StompCommand Command { get; }

        /// <summary>
        /// The private setter means only Create can swap in a parsed map; other frames start with
        /// an empty map that their property setters fill.
        /// </summary>
        public IDictionary<string, string> Headers { get; private set; } = new Dictionary<string, string>();

        public string Body { get; set; } = string.Empty;

        public string Receipt
        {
            get => GetHeader("receipt");
            set => Headers["receipt"] = value;
        }

        /// <summary>
        /// Returns null for an absent header, so Receipt and the typed getters in subclasses yield
        /// null instead of throwing.
        /// </summary>
        protected string GetHeader(string name) => Headers.TryGetValue(name, out var value) ? value : null;

        /// <summary>
        /// The frame class of a parsed command, with the parsed headers and body.
        /// </summary>
        internal static StompFrameBase Create(StompCommand command, string commandName, Dictionary<string, string> headers, string body)
        {
            StompFrameBase frame;
            switch (command)
            {
                case StompCommand.Connected: frame = new StompConnectedFrame(); break;
                case StompCommand.Message: frame = new StompMessageFrame(); break;
                case StompCommand.Receipt: frame = new StompReceiptFrame(); break;
                case StompCommand.Send: frame = new StompSendFrame(); break;
                case StompCommand.Subscribe: frame = new StompSubscribeFrame(); break;
                case StompCommand.Ack: frame = new StompAckFrame(); break;
                case StompCommand.Disconnect: frame = new StompDisconnectFrame(); break;
                case StompCommand.Connect: frame = new StompConnectFrame(); break;
                // Any other command, such as Heartbeat or Error, becomes a StompGenericFrame that
                // keeps both the command and its name.
                default: frame = new StompGenericFrame(command, commandName); break;
            }

            // The caller's dictionary becomes the frame's own map, so later changes made through
            // either reference are shared.
            frame.Headers = headers;
            frame.Body = body;
            return frame;
        }

        /// <summary>
        /// For example, Send with a single destination header of /queue/a gives "Send
        /// [destination:/queue/a]", and a frame with no headers gives "Send []".
        /// </summary>
        public override string ToString() => Command + " [" + string.Join(", ", Headers.Select(h => h.Key + ":" + h.Value)) + "]";
    }
}
