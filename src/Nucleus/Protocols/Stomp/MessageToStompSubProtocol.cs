/*
 * Converts between application messages with string payloads and STOMP frames, on top of the
 * frame-level protocol handed to the base class. Outgoing messages become SEND frames for the
 * configured destination, with their headers copied and a receipt requested when acknowledgements
 * are on. Incoming frames become messages holding the frame body and a copy of its headers.
 */
using System.Collections.Generic;
using Nucleus.Logging;
using Stomp.Frames;

namespace Nucleus.Protocols.Stomp
{
    public class MessageToStompSubProtocol : AbstractSubProtocol<Message<string>, StompFrameBase>
    {
        private readonly StompProtocolSettings _settings;

        public MessageToStompSubProtocol(IProtocol<StompFrameBase> protocol, LogContext logContext, StompProtocolSettings settings) : base(protocol, logContext, settings.StopHandshakeTimeout)
        {
            _settings = settings;
        }

        protected override StompFrameBase Encode(Message<string> message)
        {
            StompSendFrame frame;
            frame = new StompSendFrame();
            frame.Destination = _settings.Destination;
            frame.Body = message.Payload;
            // The content length is the byte count in the STOMP encoding rather than the character
            // count, so a character that encodes to several bytes adds more than one.
            frame.ContentLength = global::Stomp.StompConstants.Encoding.GetByteCount(message.Payload);
            foreach (var pair in message.Headers)
            {
                frame.Headers.Add(pair.Key, pair.Value);
            }

            // A receipt is requested only when the acknowledge mode is not Auto, and the message's
            // AcknowledgeId is used as the receipt value.
            if (_settings.ServerAckEnabled)
            {
                frame.Receipt = message.AcknowledgeId;
            }

            return frame;
        }

        protected override Message<string> Decode(StompFrameBase message)
        {
            var resultMessage = new Message<string>(message.Body, new Dictionary<string, string>(message.Headers));
            // The command check guards the cast below, since only MESSAGE frames are
            // StompMessageFrame. The frame's message id fills in only when the copied headers left
            // Id empty.
            if (message.Command == global::Stomp.StompCommand.Message && string.IsNullOrEmpty(resultMessage.Id))
            {
                resultMessage.Id = ((StompMessageFrame) message).MessageId;
            }

            return resultMessage;
        }
    }
}
