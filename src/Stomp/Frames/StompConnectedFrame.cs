namespace Stomp.Frames
{
    public class StompConnectedFrame : StompFrameBase
    {
        public override StompCommand Command => StompCommand.Connected;

        /// <summary>
        /// Null when the server sent no heart-beat header.
        /// </summary>
        public StompHeartbeatSettings Heartbeat => StompHeartbeatSettings.Parse(GetHeader("heart-beat"));
    }
}
