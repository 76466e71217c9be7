/*
 * Converts between STOMP frames and their text or UTF-8 byte form. Parsing cuts the input at its
 * first NUL and splits it at the first blank line into headers and body. It reads the first header
 * line as the command, unescapes the remaining lines into a header collection and builds the frame
 * through StompConstants.FrameFactories. Serializing writes the command, escaped headers, a blank
 * line, the body and a NUL terminator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Messaging.Stomp.Frames;

namespace Messaging.Stomp
{
    public class StompFrameConverter
    {
         public StompFrameBase GetFrame([NotNull] string frameString)
        {
             if(frameString == null)
                throw new ArgumentNullException(nameof(frameString));

             // The count passed on includes the NUL, so this path leaves it at the end of the
             // body: for the text SEND, LF, destination:/q, LF, LF, hi, NUL the NUL sits at 23,
             // count is 24 and the body becomes hi plus the NUL.
             var chars = frameString.ToCharArray();
             var index = Array.FindIndex(chars, c => c == StompConstants.NullByte);

             if(index < 0)
                 throw new StompValidationException("Not a STOMP message: no null byte at the end");

             return GetFrame(chars, 0, index + 1);
        }

        public StompFrameBase GetFrame([NotNull] byte[] bytes)
        {
            return GetFrame(new ArraySegment<byte>(bytes));
        }

        /// <summary>
        /// Decodes only the bytes before the first NUL within the segment, so the body carries no
        /// NUL and any later bytes are ignored.
        /// </summary>
        public StompFrameBase GetFrame(ArraySegment<byte> bytes)
        {
            if(bytes.Array == null)
                throw new ArgumentException("Array segment is invalid", nameof(bytes));

            if(bytes.Count == 0)
                throw new StompValidationException("Not a STOMP message: array length is zero");

            var index = Array.FindIndex(bytes.Array, bytes.Offset, bytes.Count, b => b == StompConstants.NullByte);

            if(index < 0)
                throw new StompValidationException("Not a STOMP message: no null byte at the end");

            // FindIndex returns a position in the whole array, so the segment offset is subtracted
            // to get the length to decode.
            var chars = StompConstants.Encoding.GetChars(bytes.Array, bytes.Offset, index - bytes.Offset);

            return GetFrame(chars, 0, chars.Length);
        }

        private static StompFrameBase GetFrame([NotNull] char[] frameChars, int startIndex, int count)
        {
            var frameSeparatorIndex = InternalHelpers.FindSubarray(new ArraySegment<char>(frameChars, startIndex, count), DoubleNewLine);

            if(frameSeparatorIndex < 0)
                throw new StompValidationException("Not a STOMP message: can't find double newline.");

            var headersStr = new ArraySegment<char>(frameChars, 0, frameSeparatorIndex);
            // The body skips both line feeds and runs to the end of count; in the example above
            // the separator is at 19, so the body starts at 21 with length 24 - 19 - 2 = 3.
            var bodyStr = new ArraySegment<char>(frameChars, frameSeparatorIndex + DoubleNewLine.Count, count - frameSeparatorIndex - DoubleNewLine.Count);

            var lines = InternalHelpers.SplitArrayByPredicate(headersStr, NewLinePredicate).ToArray();

            if(lines.Length == 0)
                throw new StompValidationException("Frame does not containt a command");
            
            // Reading and validating command
            var commandStr = InternalHelpers.MakeString(lines[0]);
            StompCommand command;

            if(!StompConstants.CommandReverseLookup.TryGetValue(commandStr, out command))
                throw new StompValidationException("Unknown STOMP command: " + commandStr);

            // Reading headers
            var headers = new StompHeaderCollection();

            for(var i = 1; i < lines.Length; i++)
            {
                var pair = ParseHeaderLine(lines[i]);

                // When a header name repeats, the first occurrence is kept and later ones are
                // dropped.
                if(!headers.ContainsKey(pair.Key))
                    headers[pair.Key] = pair.Value;
            }

            // Reading body
            var bodyStrPerhapsZeroChars = InternalHelpers.MakeString(bodyStr); // Perhaps some zero chars are included
            // Every command that passed the lookup above has a factory, so this indexer finds an
            // entry for all of them.
            var frame = StompConstants.FrameFactories[command](headers);
            frame.Body = bodyStrPerhapsZeroChars;

            return frame;
        }

        private static readonly Predicate<char> NewLinePredicate = c => c == StompConstants.Lf;

        private static readonly ArraySegment<char> DoubleNewLine = new ArraySegment<char>(new [] { StompConstants.Lf, StompConstants.Lf });

        /// <summary>
        /// Splits on raw colons before unescaping, so a colon inside a name or value must arrive as
        /// backslash-c; a line with no colon or more than one raw colon throws
        /// StompValidationException.
        /// </summary>
        internal static KeyValuePair<string, string> ParseHeaderLine(ArraySegment<char> line)
        {
            var parts = InternalHelpers.SplitArrayByPredicate(line, ColonPredicate).ToArray();
            
            if(parts.Length != 2)
                throw new StompValidationException("Invalid header format: " + InternalHelpers.MakeString(line));

            var name = Unescape(InternalHelpers.MakeString(parts[0]));
            var value = Unescape(InternalHelpers.MakeString(parts[1]));
            
            return new KeyValuePair<string, string>(name, value);
        }
        
        private static readonly Predicate<char> ColonPredicate = c => c == StompConstants.Colon;

        public byte[] GetFrameBytes([NotNull] StompFrameBase frame)
        {
            if (frame == null) 
                throw new ArgumentNullException(nameof(frame));

            var sb = new StringBuilder();

            GetFrameString(sb, frame);

            var str = sb.ToString();

            return StompConstants.Encoding.GetBytes(str);
        }

        public string GetFrameString([NotNull] StompFrameBase frame)
        {
            var sb = new StringBuilder();

            GetFrameString(sb, frame);

            return sb.ToString();
        }

        /// <summary>
        /// Headers go out in the collection's enumeration order, and the body is appended
        /// unescaped.
        /// </summary>
        private static void GetFrameString(StringBuilder sb, [NotNull] StompFrameBase frame)
        {
            var command = StompConstants.CommandValues[frame.Command];
            sb.Append(command).Append(StompConstants.Lf);

            foreach(var header in frame.Headers)
            {
                var name = Escape(header.Key);
                var value = Escape(header.Value);

                sb.Append(name).Append(StompConstants.Colon).Append(value).Append(StompConstants.Lf);
            }

            sb.Append(StompConstants.Lf);

            sb.Append(frame.Body);

            sb.Append('\0');
        }

        internal static string Escape([NotNull] string str)
        {
            var sb = new StringBuilder(str);

            // Backslashes are doubled first; if this ran after the other two replacements, the
            // backslash they introduce would be doubled too, turning a line feed into two
            // backslashes and n.
            sb.Replace(StompConstants.LeftSlashString, StompConstants.EscapedLeftSlashString);
            sb.Replace(StompConstants.LfString, StompConstants.EscapedLfString);
            sb.Replace(StompConstants.ColonString, StompConstants.EscapedColonString);

            return sb.ToString();
        }

        /// <summary>
        /// Reads left to right, turning backslash-n, backslash-c and a doubled backslash into line
        /// feed, colon and backslash and skipping the consumed second char; any other backslash,
        /// even a trailing one, is copied unchanged.
        /// </summary>
        internal static string Unescape([NotNull] string str)
        {
            var sb = new StringBuilder(str.Length);

            for(var i = 0; i < str.Length; i++)
            {
                var next = i + 1 < str.Length ? str[i + 1] : '\0';

                if(str[i] == StompConstants.LeftSlash && (next == StompConstants.LeftSlash || next == 'n' || next == 'c'))
                {
                    sb.Append(next == 'n' ? StompConstants.Lf : next == 'c' ? StompConstants.Colon : StompConstants.LeftSlash);
                    i++;
                }
                else
                {
                    sb.Append(str[i]);
                }
            }

            return sb.ToString();
        }
    }
}
