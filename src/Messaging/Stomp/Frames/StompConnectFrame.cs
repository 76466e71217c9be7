/*
 * Frame for opening a session, used for both CONNECT and STOMP. The command is stored per instance
 * rather than fixed. The accept-version header is translated between its string form and
 * StompVersion through the StompConstants tables. Validate requires accept-version and host and
 * rejects a receipt header.
 */
namespace Messaging.Stomp.Frames
{
    public class StompConnectFrame : StompFrameBase
    {
        private const string AcceptVersionFieldName = "accept-version";
        private const string HostFieldName = "host";

        private static readonly string[] RequiredFields = { AcceptVersionFieldName, HostFieldName };

        /// <summary>
        /// Backs both ActualCommand and Command; the parser's factory sets it to Connect or Stomp,
        /// so a parsed frame reports the command it arrived with.
        /// </summary>
        private StompCommand _command;

        public StompConnectFrame(StompCommand actualCommand = StompCommand.Stomp)
        {
            _command = actualCommand;
        }

        public StompConnectFrame(StompHeaderCollection headers, StompCommand actualCommand = StompCommand.Stomp) : base(headers)
        {
            _command = actualCommand;
        }

        public StompCommand ActualCommand
        {
            get { return _command; }
            set { _command = value; }
        }

        public override StompCommand Command
        {
            get { return _command; }
        }

        public StompVersion AcceptVersion
        {
            get
            {
                // Null when the header is missing; that case yields Unknown without a
                // dictionary lookup.
                var verStr = Headers[AcceptVersionFieldName];

                StompVersion version;

                // A list such as 1.1,1.2 is not a key of the reverse table, so it yields Unknown.
                if (verStr != null && StompConstants.VersionReverseLookup.TryGetValue(verStr, out version))
                    return version;
                
                // Unsupported version
                return StompVersion.Unknown;
            }

            set
            {
                // Unknown has no entry in VersionValues, so assigning it throws
                // KeyNotFoundException.
                Headers[AcceptVersionFieldName] = StompConstants.VersionValues[value];
            }
        }

        public string Host
        {
            get { return Headers[HostFieldName]; }
            set { Headers[HostFieldName] = value; }
        }

        public override void Validate()
        {
            ValidateHasRequiredHeaders(RequiredFields);

            if(Receipt != null)
                throw new StompValidationException("CONNECT and STOMP frames should not contain receipt header");
        }
    }
}
