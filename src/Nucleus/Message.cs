using System.Collections.Generic;

namespace Nucleus
{
    public class Message<TPayload>
    {
        public readonly TPayload Payload;
        public readonly IDictionary<string, string> Headers;

        /// <summary>
        /// Uniquely identifies a message.
        /// </summary>
        public string Id
        {
            get
            {
                // A missing "message-id" header yields null instead of throwing.
                if (!Headers.TryGetValue("message-id", out var id)) return null;
                return id;
            }
            set
            {
                // Setting Id writes the header directly, so Id and Headers always stay in step.
                Headers["message-id"] = value;
            }
        }

        private string _messageAcknowledgeId;

        /// <summary>
        /// Acknowledge receipt of a message. This property is useful to acknowledge a message to a protocol
        /// that does not support uniquely identifying a message independently from it's transport-level ID.
        /// For the majority of protocols <see cref="AcknowledgeId"/> will be equal to <see cref="Id"/> unless it is
        /// explicitly overridden by setting it to a different value than <see cref="Id"/>.
        /// </summary>
        public string AcknowledgeId
        {
            // Falls back to Id until set explicitly; setting it to null restores the fallback.
            get => _messageAcknowledgeId ?? Id;
            set => _messageAcknowledgeId = value;
        }

        public Message(TPayload payload, IDictionary<string, string> headers = null)
        {
            Payload = payload;
            // A null dictionary is replaced with an empty one, so Headers is never null. A
            // supplied dictionary is used as is, not copied.
            Headers = headers ?? new Dictionary<string, string>();
        }

        public override string ToString()
        {
            return $"Message[id={Id}, ackId={AcknowledgeId}]";
        }
    }
}
