/*
 * A client's opening frame: the command defaults to Connect but is set at construction, and the
 * properties read and write the accept-version, host and heart-beat headers.
 */
namespace Stomp.Frames
{
    public class StompConnectFrame : StompFrameBase
    {
        public StompConnectFrame(StompCommand actualCommand = StompCommand.Connect)
        {
            Command = actualCommand;
        }

        public override StompCommand Command { get; }

        public StompVersion AcceptVersion
        {
            set => Headers["accept-version"] = StompConstants.VersionNames[value];
        }

        public string Host
        {
            get => GetHeader("host");
            set => Headers["host"] = value;
        }

        public StompHeartbeatSettings Heartbeat
        {
            // Parse gives null when the header is missing or not two integers.
            get => StompHeartbeatSettings.Parse(GetHeader("heart-beat"));
            set => Headers["heart-beat"] = value.ToHeaderValue();
        }
    }
}
