namespace Messaging
{
  /// <summary>
  /// Immutable pairing of the id, type and unparsed payload with the message they came from; as a
  /// struct, default has all fields null or default.
  /// </summary>
  public struct ParsedRawMessage<TRawMessage, TRawPayload>
  {
    /// <summary>
    /// The Id of the message
    /// </summary>
    public readonly string MessageId;

    /// <summary>
    /// The type of the message message
    /// </summary>
    public readonly string MessageType;

    /// <summary>
    /// The raw payload of the message
    /// </summary>
    public readonly TRawPayload RawPayload;

    /// <summary>
    /// The raw, unparsed message that contained this payload
    /// </summary>
    public readonly TRawMessage OriginalMessage;

    public ParsedRawMessage(string messageId, string messageType, TRawPayload rawPayload, TRawMessage originalMessage)
    {
      MessageId = messageId;
      MessageType = messageType;
      RawPayload = rawPayload;
      OriginalMessage = originalMessage;
    }

    /// <summary>
    /// Null fields print as empty text in the interpolated string.
    /// </summary>
    public override string ToString() => $"ParsedRawMessage: Id: {MessageId}, Type: {MessageType}, RawPayload: {RawPayload}, Original Message: {OriginalMessage}";
  }
}
