namespace Messaging.Stomp.Frames
{
    /// <summary>
    /// A frame of any command that needs no accessors of its own (BEGIN, COMMIT, ABORT).
    /// </summary>
    public class StompGenericFrame : StompFrameBase
    {
        private readonly StompCommand _command;

        public StompGenericFrame(StompCommand command, StompHeaderCollection headers) : base(headers)
        {
            _command = command;
        }

        public override StompCommand Command => _command;

        public override void Validate()
        {
        }
    }
}
