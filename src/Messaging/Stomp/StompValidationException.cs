namespace Messaging.Stomp
{
    /// <summary>
    /// A frame is malformed or lacks a header it must have.
    /// </summary>
    public class StompValidationException : StompException
    {
        public StompValidationException(string message) : base(message)
        {
        }
    }
}
