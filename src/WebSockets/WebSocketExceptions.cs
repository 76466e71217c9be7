/*
 * Defines the specific WebSocketException types the client throws, with some constructors
 * presetting Severity: frame format and timeout errors can continue, protocol errors must
 * disconnect, and underlying connection errors must force close. The connection exception also
 * exposes the socket exception it wraps.
 */
using WebSockets.Sockets;

namespace WebSockets
{
  /// <summary>
  /// Leaves Severity at whatever the base constructor sets, as does
  /// WebSocketMessageTooLongException.
  /// </summary>
  public sealed class WebSocketDataNotConsistentException : WebSocketException
  {
    public WebSocketDataNotConsistentException(string message) : base(message)
    {
    }
  }

  public sealed class WebSocketFrameFormatException : WebSocketException
  {
    public WebSocketFrameFormatException(string message) : base(message)
    {
      Severity = WebSocketExceptionSeverity.CanContinue;
    }
  }

  public sealed class WebSocketMessageTooLongException : WebSocketException
  {
    public WebSocketMessageTooLongException(string message) : base(message)
    {
    }
  }

  public sealed class WebSocketProtocolException : WebSocketException
  {
    public WebSocketProtocolException(string message) : base(message)
    {
      Severity = WebSocketExceptionSeverity.MustDisconnect;
    }
  }

  public sealed class WebSocketTimeoutException : WebSocketException
  {
    public WebSocketTimeoutException(string message) : base(message)
    {
      Severity = WebSocketExceptionSeverity.CanContinue;
    }
  }

  public sealed class WebSocketUnderlyingConnectionException : WebSocketException
  {
    private readonly CustomSocketException _socketException;

    public WebSocketUnderlyingConnectionException(string message, CustomSocketException innerException) : base(message, innerException)
    {
      _socketException = innerException;
      Severity = WebSocketExceptionSeverity.MustForceClose;
    }

    public CustomSocketException SocketException => _socketException;
  }
}
