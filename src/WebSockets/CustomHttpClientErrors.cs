/*
 * Message texts for the HTTP client's exceptions. Entries containing {0} are string.Format
 * templates that take the offending status line or Content-Length value.
 */
namespace WebSockets
{
    public sealed class CustomHttpClientErrors
    {
        public const string UnderlyingTcpConnectionError = "Error occured in underlying TCP connection";
        public const string NoStatusLine = "Invalid response: no status line";
        public const string InvalidHeaderLines = "Invalid response header lines";
        public const string InvalidStatusLineFormat = "Expected string consisting of the protocol version followed by a numeric status code and its associated textual phrase, with each element separated by SP characters. Actual status line: {0}";
        public const string InvalidContentLengthFormat = "Invalid Content-Length in response: {0}";
        public const string CantNegotiate = "Can't negotiate a protocol with the server.";
    }
}
