/*
 * Read-only view of a CONNECTED reply: version, session and server come from the headers, null
 * when absent, and Validate requires only version.
 */
using System;

namespace Messaging.Stomp.Frames
{
    public class StompConnectedFrame : StompFrameBase
    {
        private const string VersionFieldName = "version";
        private const string SessionFieldName = "session";
        private const string ServerFieldName = "server";

        /// <summary>
        /// Session and server are optional, so only version is checked.
        /// </summary>
        private static readonly string[] RequiredFields = { VersionFieldName };

        public StompConnectedFrame()
        {
        }
        
        public StompConnectedFrame(StompHeaderCollection headers) : base(headers)
        {
        }

        public override StompCommand Command => StompCommand.Connected;

        public string Server => Headers[ServerFieldName];

        public string Session => Headers[SessionFieldName];

        public string Version => Headers[VersionFieldName];

        public override void Validate()
        {
            ValidateHasRequiredHeaders(RequiredFields);
        }
    }
}
