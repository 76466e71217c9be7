/*
 * Immutable envelope that pairs a message identifier and a type string with a typed payload.
 * ToString uses a null-conditional call, so a null payload does not throw.
 */
namespace Messaging
{
	public struct Message<TPayload>
	{
		public readonly string MessageId;
		public readonly string MessageType;
		public readonly TPayload Payload;

		public Message(string messageId, string messageType, TPayload payload)
		{
			MessageId = messageId;
			MessageType = messageType;
			Payload = payload;
		}

		public override string ToString()
			=> $"Message<{typeof(TPayload)}>: Id: {MessageId}, Type: {MessageType}, Payload: {Payload?.ToString()}";
	}
}
