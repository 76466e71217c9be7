/*
 * Socket error codes carried by CustomSocketException. FrameReader and PeekableStream raise
 * ConnectionAborted when the remote end closes in the middle of a read.
 */
namespace WebSockets.Sockets
{
    /// <summary>
    /// The socket errors the library reports; the values are those of
    /// System.Net.Sockets.SocketError, so ToCustomSocketError is a plain cast.
    /// </summary>
    public enum CustomSocketError
    {
        /// <summary>
        /// -1 is the unspecified catch-all and lies outside the Winsock range.
        /// </summary>
        SocketError = -1,
        Success = 0,
        /// <summary>
        /// 995 and 997 are Windows I/O codes for an aborted or pending overlapped operation, not
        /// part of the 10000 Winsock block.
        /// </summary>
        OperationAborted = 995,
        IOPending = 997,
        Interrupted = 10004,
        AccessDenied = 10013,
        Fault = 10014,
        InvalidArgument = 10022,
        TooManyOpenSockets = 10024,
        WouldBlock = 10035,
        InProgress = 10036,
        AlreadyInProgress = 10037,
        NotSocket = 10038,
        DestinationAddressRequired = 10039,
        MessageSize = 10040,
        ProtocolType = 10041,
        ProtocolOption = 10042,
        ProtocolNotSupported = 10043,
        SocketNotSupported = 10044,
        OperationNotSupported = 10045,
        ProtocolFamilyNotSupported = 10046,
        AddressFamilyNotSupported = 10047,
        AddressAlreadyInUse = 10048,
        AddressNotAvailable = 10049,
        NetworkDown = 10050,
        NetworkUnreachable = 10051,
        NetworkReset = 10052,
        /// <summary>
        /// The code thrown when a read returns zero bytes before it has all the bytes it needs.
        /// </summary>
        ConnectionAborted = 10053,
        ConnectionReset = 10054,
        NoBufferSpaceAvailable = 10055,
        IsConnected = 10056,
        NotConnected = 10057,
        Shutdown = 10058,
        TimedOut = 10060,
        ConnectionRefused = 10061,
        HostDown = 10064,
        HostUnreachable = 10065,
        ProcessLimit = 10067,
        SystemNotReady = 10091,
        VersionNotSupported = 10092,
        NotInitialized = 10093,
        Disconnecting = 10101,
        TypeNotFound = 10109,
        /// <summary>
        /// The 11001 to 11004 block covers host name resolution failures.
        /// </summary>
        HostNotFound = 11001,
        TryAgain = 11002,
        NoRecovery = 11003,
        NoData = 11004
    }
}
