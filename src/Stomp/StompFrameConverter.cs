/*
 * Converts frames to STOMP 1.2 bytes and back. GetFrameBytes writes the command, the headers, a
 * blank line, the body and a NUL. GetFrame skips leading line ends and finds the blank line,
 * whether written with LF or CRLF. It then reads the command and headers, and takes the body by
 * content-length when that header parses, else up to the first NUL. Escape and Unescape are
 * inverses for backslash, CR, LF and colon.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Stomp.Frames;

namespace Stomp
{
    /// <summary>
    /// STOMP 1.2 frames to and from bytes: command line, escaped header lines, empty line, body,
    /// NULL. CONNECT and CONNECTED headers are not escaped. A payload of nothing but end-of-line
    /// is a heart-beat.
    /// </summary>
    public class StompFrameConverter
    {
        public byte[] GetFrameBytes(StompFrameBase frame)
        {
            if (frame.Command == StompCommand.Heartbeat)
                return new[] {(byte) '\n'};

            // CONNECT and CONNECTED headers go out as they are, so a colon or line end in their
            // values is not escaped.
            var escape = frame.Command != StompCommand.Connect && frame.Command != StompCommand.Connected;
            var text = new StringBuilder(StompConstants.CommandNames[frame.Command]).Append('\n');
            foreach (var header in frame.Headers)
                text.Append(escape ? Escape(header.Key) : header.Key).Append(':').Append(escape ? Escape(header.Value) : header.Value).Append('\n');
            text.Append('\n').Append(frame.Body).Append('\0');
            return StompConstants.Encoding.GetBytes(text.ToString());
        }

        public StompFrameBase GetFrame(byte[] bytes)
        {
            var text = StompConstants.Encoding.GetString(bytes);
            var start = 0;
            // Line ends before a frame are heart-beats; a payload of nothing else, or an empty
            // array, is a heart-beat frame.
            while (start < text.Length && (text[start] == '\n' || text[start] == '\r'))
                start++;
            if (start == text.Length)
                return new StompHeartbeatFrame();

            var headersEnd = text.IndexOf("\n\n", start, StringComparison.Ordinal);
            var crlfHeadersEnd = text.IndexOf("\r\n\r\n", start, StringComparison.Ordinal);
            var separatorLength = 2;
            // Whichever separator comes first wins: with "\r\n\r\n" at 30 and no "\n\n",
            // headersEnd is 30 and the body starts at 34.
            if (crlfHeadersEnd >= 0 && (headersEnd < 0 || crlfHeadersEnd < headersEnd))
            {
                headersEnd = crlfHeadersEnd;
                separatorLength = 4;
            }
            if (headersEnd < 0)
                throw new FormatException("STOMP frame has no end of headers");

            // CRLF lines are turned into LF before splitting, so lines[0] is the command and each
            // later line is one header.
            var lines = text.Substring(start, headersEnd - start).Replace("\r\n", "\n").Split('\n');
            var command = StompCommand.Unknown;
            // A name with no match leaves Unknown, and lines[0] is still passed on as the command
            // name.
            foreach (var name in StompConstants.CommandNames)
                if (name.Value == lines[0])
                    command = name.Key;

            var unescape = command != StompCommand.Connect && command != StompCommand.Connected;
            var headers = new Dictionary<string, string>();
            for (var i = 1; i < lines.Length; i++)
            {
                var colon = lines[i].IndexOf(':');
                // A line with no colon, or with an empty key, is rejected; later colons stay in
                // the value.
                if (colon <= 0)
                    throw new FormatException("Invalid STOMP header line: " + lines[i]);
                var key = unescape ? Unescape(lines[i].Substring(0, colon)) : lines[i].Substring(0, colon);
                // The first of repeated headers counts.
                if (!headers.ContainsKey(key))
                    headers[key] = unescape ? Unescape(lines[i].Substring(colon + 1)) : lines[i].Substring(colon + 1);
            }

            var bodyStart = headersEnd + separatorLength;
            var bodyEnd = text.IndexOf('\0', bodyStart);
            // NumberStyles.None takes plain digits only, so a sign or spaces make the length fail
            // to parse and the NUL rule applies.
            if (headers.TryGetValue("content-length", out var contentLength) && int.TryParse(contentLength, NumberStyles.None, CultureInfo.InvariantCulture, out var length))
            {
                // The body offset is counted in bytes, because multi-byte characters make it
                // differ from the character index. Min cuts the length to what arrived:
                // content-length 100 with 40 bytes left reads 40.
                var bodyByteStart = StompConstants.Encoding.GetByteCount(text.Substring(0, bodyStart));
                return StompFrameBase.Create(command, lines[0], headers, StompConstants.Encoding.GetString(bytes, bodyByteStart, Math.Min(length, bytes.Length - bodyByteStart)));
            }
            if (bodyEnd < 0)
                throw new FormatException("STOMP frame is not terminated by NULL");

            return StompFrameBase.Create(command, lines[0], headers, text.Substring(bodyStart, bodyEnd - bodyStart));
        }

        private static string Escape(string value) =>
            value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace(":", "\\c");

        private static string Unescape(string value)
        {
            var result = new StringBuilder(value.Length);
            for (var i = 0; i < value.Length; i++)
            {
                // A backslash at the very end is kept as a literal character.
                if (value[i] != '\\' || i + 1 == value.Length)
                {
                    result.Append(value[i]);
                    continue;
                }

                switch (value[++i])
                {
                    case 'r': result.Append('\r'); break;
                    case 'n': result.Append('\n'); break;
                    case 'c': result.Append(':'); break;
                    case '\\': result.Append('\\'); break;
                    // Escapes other than \r, \n, \c and \\ are rejected, as STOMP 1.2 requires.
                    default: throw new FormatException("Undefined STOMP escape: \\" + value[i]);
                }
            }

            return result.ToString();
        }
    }
}
