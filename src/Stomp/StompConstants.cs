/*
 * Lookup tables from the library's enums to the strings sent on the wire, plus the one text
 * encoding the library shares.
 */
using System.Collections.Generic;

namespace Stomp
{
    public static class StompConstants
    {
        /// <summary>
        /// UTF-8 built without a byte order mark, so GetPreamble is empty and no BOM is written
        /// ahead of frame text.
        /// </summary>
        public static readonly System.Text.Encoding Encoding = new System.Text.UTF8Encoding(false);

        /// <summary>
        /// Heartbeat has no entry here, so using the indexer with Heartbeat throws
        /// KeyNotFoundException.
        /// </summary>
        internal static readonly Dictionary<StompCommand, string> CommandNames = new Dictionary<StompCommand, string>
        {
            {StompCommand.Connect, "CONNECT"},
            {StompCommand.Connected, "CONNECTED"},
            {StompCommand.Send, "SEND"},
            {StompCommand.Subscribe, "SUBSCRIBE"},
            {StompCommand.Ack, "ACK"},
            {StompCommand.Disconnect, "DISCONNECT"},
            {StompCommand.Message, "MESSAGE"},
            {StompCommand.Receipt, "RECEIPT"},
            {StompCommand.Error, "ERROR"}
        };

        internal static readonly Dictionary<StompVersion, string> VersionNames = new Dictionary<StompVersion, string>
        {
            {StompVersion.Ver10, "1.0"},
            {StompVersion.Ver11, "1.1"},
            {StompVersion.Ver12, "1.2"}
        };

        /// <summary>
        /// Covers every StompAcknowledgeMode member, so the subscribe frame's setter finds a name
        /// for any defined value.
        /// </summary>
        internal static readonly Dictionary<StompAcknowledgeMode, string> AcknowledgeModeNames = new Dictionary<StompAcknowledgeMode, string>
        {
            {StompAcknowledgeMode.Auto, "auto"},
            {StompAcknowledgeMode.Client, "client"},
            {StompAcknowledgeMode.Individual, "client-individual"}
        };
    }
}
