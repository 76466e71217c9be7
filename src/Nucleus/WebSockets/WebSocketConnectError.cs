namespace Nucleus.WebSockets
{
    /// <summary>
    /// The step of a web socket connect that failed.
    /// </summary>
    public enum WebSocketConnectError
    {
        Connect,
        InTunnelingBeforeAuth,
        InSslAuthentication,
        Handshake
    }
}
