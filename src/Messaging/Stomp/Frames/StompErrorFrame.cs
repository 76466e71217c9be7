/*
 * Read-only accessors over an ERROR frame's headers; Validate requires nothing, since every header
 * here may be absent.
 */
using System;

namespace Messaging.Stomp.Frames
{
    public class StompErrorFrame : StompFrameBase
    {
        private const string MessageFieldName = "message";
        private const string ContentLengthFieldName = "content-length";
        private const string ContentTypeFieldName = "content-type";

        public StompErrorFrame()
        {
        }

        public StompErrorFrame(StompHeaderCollection headers) : base(headers)
        {
        }

        public bool HasContentLength => Headers[ContentLengthFieldName] != null;

        /// <summary>
        /// Int64.Parse throws ArgumentNullException when the header is missing and FormatException
        /// when it is not a number, so check HasContentLength first.
        /// </summary>
        public long ContentLength => Int64.Parse(Headers[ContentLengthFieldName]);

        public string ContentType => Headers[ContentTypeFieldName];

        public string Message => Headers[MessageFieldName];

        public override StompCommand Command => StompCommand.Error;

        public override void Validate()
        {
            
        }
    }
}
