namespace WebSockets
{
    /// <summary>
    /// What a caller must do with the web socket after the exception.
    /// </summary>
    public enum WebSocketExceptionSeverity
    {
        CanContinue,
        MustDisconnect,
        MustForceClose
    }
}
