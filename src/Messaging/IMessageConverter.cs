using System;

namespace Messaging
{
    /// <summary>
    /// Reads id, type and payload out of a raw message, and turns the payload into the types
    /// subscribers ask for. Failures are reported as MessageConvertException.
    /// </summary>
    public interface IMessageConverter<TRawMessage, TRawPayload>
    {
        ParsedRawMessage<TRawMessage, TRawPayload> GetParsedRawMessage(TRawMessage rawMessage);

        TPayload GetPayload<TPayload>(ParsedRawMessage<TRawMessage, TRawPayload> parsedRawMessage);

        /// <summary>
        /// Returns a Message&lt;payloadType&gt;; messageType is that constructed type.
        /// </summary>
        object GetMessageObject(ParsedRawMessage<TRawMessage, TRawPayload> parsedRawMessage, Type payloadType, Type messageType);
    }
}
