/*
 * Shared HTTP/1.1 framing values: the CRLF line end, the CRLF CRLF header terminator as bytes, and
 * the separator and trim sets used to write requests and parse responses.
 */
using System;
using System.Text;

namespace WebSockets
{
    internal static class HttpConstants
    {
        public const char Cr = '\r';
        public const char Lf = '\n';
        public const char Sp = ' ';
        public const char Htab = '\t';
        public const string Version = "HTTP/1.1";
        
        public static readonly string HttpNewLine = new string(new[] { Cr, Lf });
        /// <summary>
        /// The four bytes CR LF CR LF in UTF-8. The segment covers the whole array, so its Count is
        /// 4.
        /// </summary>
        public static readonly ArraySegment<byte> DoubleHttpNewLineBytes = new ArraySegment<byte>(Encoding.UTF8.GetBytes(HttpNewLine + HttpNewLine));
        public static readonly string[] NewLineSeparators = { HttpNewLine };
        public static readonly char[] SpaceSeparators = { Sp, Htab };
        public static readonly char[] HeaderSeparators = { ':' };
        public static readonly char[] TrimCharacters = { Cr, Lf, Sp, Htab };
    }
}
