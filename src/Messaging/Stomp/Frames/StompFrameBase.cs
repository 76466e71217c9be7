/*
 * Holds a STOMP frame's command, headers and body for the converter; subclasses supply the command
 * and their own Validate, which can use the required-header check here. The header collection is
 * set once but stays mutable, so Receipt reads and writes through it.
 */
using System.Linq;

namespace Messaging.Stomp.Frames
{
    /// <summary>
    /// A command, its headers and a body. Frames parsed from the wire are built from their
    /// headers without validation; Validate checks what the command needs.
    /// </summary>
    public abstract class StompFrameBase
    {
        private const string ReceiptFieldName = "receipt";

        protected StompFrameBase() : this(new StompHeaderCollection())
        {
        }

        protected StompFrameBase(StompHeaderCollection headers)
        {
            Headers = headers;
        }

        public abstract StompCommand Command { get; }

        public StompHeaderCollection Headers { get; }

        public string Body { get; set; } = string.Empty;

        public string Receipt
        {
            get { return Headers[ReceiptFieldName]; }
            set { Headers[ReceiptFieldName] = value; }
        }

        public abstract void Validate();

        protected void ValidateHasRequiredHeaders(string[] requiredHeaders)
        {
            // A header counts as missing when the collection gives null for it; with required
            // accept-version and host and only host set, the message names accept-version.
            var missing = requiredHeaders.Where(name => Headers[name] == null).ToArray();
            if (missing.Length > 0)
                throw new StompValidationException(StompConstants.CommandValues[Command] + " frame lacks required headers: " + string.Join(", ", missing));
        }

        public override string ToString()
        {
            // Headers appear unescaped and the null terminator is absent, so this text is not the
            // wire form.
            return StompConstants.CommandValues[Command] + " [" + string.Join(", ", Headers.Select(h => h.Key + ":" + h.Value)) + "] " + Body;
        }
    }
}
