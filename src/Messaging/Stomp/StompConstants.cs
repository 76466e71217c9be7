/*
 * Holds the STOMP wire vocabulary shared by the frame classes and the converter. It defines the
 * escape characters for header text. It has string tables that map versions, commands and
 * acknowledge modes to their wire spellings, with reverse tables derived from them. It also has
 * the per-command frame constructors used when parsing, and the UTF-8 encoding and NUL terminator
 * that frame the bytes.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Messaging.Stomp.Frames;

namespace Messaging.Stomp
{
    [PublicAPI]
    public static class StompConstants
    {
        public const StompVersion AcceptVersion = StompVersion.Version_1_1;

        public const char Lf = '\n';
        public const char Colon = ':';
        public const char LeftSlash = '\\';

        public const string LfString = "\n";
        public const string ColonString = ":";
        public const string LeftSlashString = "\\";

        /// <summary>
        /// Escaped forms written by the converter: a backslash becomes two backslashes, a line feed
        /// becomes backslash-n and a colon becomes backslash-c, so header text never contains a raw
        /// separator.
        /// </summary>
        public const string EscapedLfString = "\\n";
        public const string EscapedColonString = "\\c";
        public const string EscapedLeftSlashString = "\\\\";

        public static readonly IReadOnlyDictionary<StompVersion, string> VersionValues = new Dictionary<StompVersion, string>
        {
            { StompVersion.Version_1_0, "1.0" },
            { StompVersion.Version_1_1, "1.1" },
            { StompVersion.Version_1_2, "1.2" },
        };

        /// <summary>
        /// Derived from VersionValues and used by StompConnectFrame.AcceptVersion to turn header
        /// text such as 1.1 back into a StompVersion.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, StompVersion> VersionReverseLookup = InternalHelpers.GetReverseLookupDictionary(VersionValues);

        public static readonly IReadOnlyDictionary<StompCommand, string> CommandValues = new Dictionary<StompCommand, string>
        {
            { StompCommand.Send, "SEND" },
            { StompCommand.Subscribe, "SUBSCRIBE" },
            { StompCommand.Unsubscribe, "UNSUBSCRIBE" },
            { StompCommand.Begin, "BEGIN" },
            { StompCommand.Commit, "COMMIT" },
            { StompCommand.Abort, "ABORT" },
            { StompCommand.Ack, "ACK" },
            { StompCommand.NAck, "NACK" },
            { StompCommand.Disconnect, "DISCONNECT" },
            { StompCommand.Connect, "CONNECT" },
            { StompCommand.Stomp, "STOMP" },
            { StompCommand.Connected, "CONNECTED" },
            { StompCommand.Message, "MESSAGE" },
            { StompCommand.Receipt, "RECEIPT" },
            { StompCommand.Error, "ERROR" }
        };

        /// <summary>
        /// Parsing looks up the first frame line here; a command absent from this table is rejected
        /// as unknown before FrameFactories is consulted.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, StompCommand> CommandReverseLookup = InternalHelpers.GetReverseLookupDictionary(CommandValues);

        public static readonly IReadOnlyDictionary<StompAcknowledgeMode, string> AcknowledgeModeValues = new Dictionary<StompAcknowledgeMode, string>
        {
            { StompAcknowledgeMode.Auto, "auto" },
            { StompAcknowledgeMode.Client, "client" },
            { StompAcknowledgeMode.ClientIndividual, "client-individual" },
        };

        /// <summary>
        /// Has the same fifteen commands as CommandValues; any command the reverse table can return
        /// must also appear here, or the parser's FrameFactories[command] call throws
        /// KeyNotFoundException. BEGIN, COMMIT and ABORT share a generic frame that carries its
        /// command, and CONNECT and STOMP both build StompConnectFrame with the matching
        /// ActualCommand.
        /// </summary>
        internal static readonly IReadOnlyDictionary<StompCommand, Func<StompHeaderCollection, StompFrameBase>> FrameFactories = new Dictionary<StompCommand, Func<StompHeaderCollection, StompFrameBase>>
        {
            { StompCommand.Send, headers => new StompSendFrame(headers) },
            { StompCommand.Subscribe, headers => new StompSubscribeFrame(headers) },
            { StompCommand.Unsubscribe, headers => new StompUnsubscribeFrame(headers) },
            { StompCommand.Begin, headers => new StompGenericFrame(StompCommand.Begin, headers) },
            { StompCommand.Commit, headers => new StompGenericFrame(StompCommand.Commit, headers) },
            { StompCommand.Abort, headers => new StompGenericFrame(StompCommand.Abort, headers) },
            { StompCommand.Ack, headers => new StompAckFrame(headers) },
            { StompCommand.NAck, headers => new StompNAckFrame(headers) },
            { StompCommand.Disconnect, headers => new StompDisconnectFrame(headers) },
            { StompCommand.Connect, headers => new StompConnectFrame(headers, StompCommand.Connect) },
            { StompCommand.Stomp, headers => new StompConnectFrame(headers, StompCommand.Stomp) },
            { StompCommand.Connected, headers => new StompConnectedFrame(headers) },
            { StompCommand.Message, headers => new StompMessageFrame(headers) },
            { StompCommand.Receipt, headers => new StompReceiptFrame(headers) },
            { StompCommand.Error, headers => new StompErrorFrame(headers) },
        };

        public static readonly IReadOnlyDictionary<string, StompAcknowledgeMode> AcknowledgeModeReverseLookup = InternalHelpers.GetReverseLookupDictionary(AcknowledgeModeValues);

        /// <summary>
        /// UTF-8 without a byte-order mark preamble; used both to decode received bytes and to
        /// encode outgoing frames.
        /// </summary>
        public static readonly System.Text.Encoding Encoding = new System.Text.UTF8Encoding(false);

        public static readonly char[] LineSeparators = { Lf };

        public static readonly char[] HeaderSeparators = { Colon };

        // ReSharper disable once InconsistentNaming
        public const byte NullByte = 0x0;
    }
}
