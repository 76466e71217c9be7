namespace Stomp.Frames
{
    /// <summary>
    /// A parsed frame with no class of its own (ERROR, or a command this library does not know).
    /// </summary>
    public class StompGenericFrame : StompFrameBase
    {
        public StompGenericFrame(StompCommand command, string commandName)
        {
            Command = command;
            CommandName = commandName;
        }

        public override StompCommand Command { get; }

        public string CommandName { get; }
    }
}
