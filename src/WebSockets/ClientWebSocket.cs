/*
 * Implements a client WebSocket: an HTTP upgrade handshake, then frame-level send and receive over
 * the socket stream carried by the handshake response. An int state field moves between None,
 * Connecting, Open, Disconnecting, Closed, Failed and Disposed, mostly through Interlocked
 * compare-exchange, and each public operation checks it before acting. Receives and sends each
 * hold their own one-slot semaphore, so one read and one write may overlap but never two of the
 * same kind. Parse or socket errors move the state to Failed via CloseOnFail, and Close or Dispose
 * cancel the close token so a pending close send stops waiting for the write semaphore.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using WebSockets.Core;
using WebSockets.Sockets;

namespace WebSockets
{
  public sealed class ClientWebSocket : IClientWebSocket, IDisposable
  {
    // Frames from client to server must be masked (according to RFC 6455)
    private const bool MaskFrames = true;

    private static readonly ILogger Log = LogManager.GetLogger("ClientWebSocket");

    /// <summary>
    /// Zero-capacity dictionary shared by every instance and substituted when a caller passes null
    /// headers, so the handshake request never receives null.
    /// </summary>
    private static readonly Dictionary<string, string> EmptyAdditionalHeaders = new Dictionary<string, string>(0);

    private readonly FrameReader _frameReader = new FrameReader();
    private readonly FrameWriter _frameWriter = new FrameWriter {IsClient = true};

    /// <summary>
    /// Called on every handshake rather than once, so each connect attempt gets a new HTTP client;
    /// a null result becomes a WebSocketException in GetHandshakeClient.
    /// </summary>
    private readonly Func<ICustomHttpClient> _handshakeClientFactory;

    private readonly ISHA1Hash _sha1Hash;

    // Locks used to ensure only 1 concurrent Read and Write operation occurs at a single time
    private readonly SemaphoreSlim _readSemaphore = new SemaphoreSlim(1, 1);
    private readonly IWebSocketSecuritySettings _securitySettings;
    /// <summary>
    /// Holds one of the State constants below; volatile so the Is* properties and Ensure* checks
    /// read the latest value without a lock, while transitions that must not race use
    /// Interlocked.CompareExchange.
    /// </summary>
    private volatile int _state;

    /// <summary>
    /// Cancelled by Close to abort a close frame still waiting for the write semaphore;
    /// ConnectAsync replaces it when reconnecting from Closed, since this one stays cancelled.
    /// </summary>
    private CancellationTokenSource _closeCancellationTokenSource = new CancellationTokenSource();

    private readonly IWebSocketRandom _random;
    /// <summary>
    /// Set only after a handshake validates; it owns the HTTP response whose socket is used for all
    /// frame I/O, and is disposed on reconnect or in Dispose.
    /// </summary>
    private WebSocketHandshakeResponseInfo _responseInfo;
    private Uri _uri;
    private readonly SemaphoreSlim _writeSemaphore = new SemaphoreSlim(1, 1);

    /// <summary>
    /// State and StateToStateName cast these numbers straight to WebSocketState, so they have to
    /// stay in step with that enum.
    /// </summary>
    private const int StateNone = 0;
    private const int StateConnecting = 1;
    private const int StateOpen = 2;
    private const int StateDisconnecting = 3;
    private const int StateClosed = 4;
    private const int StateFailed = 5;
    private const int StateDisposed = 6;

    /// <summary>
    /// The hash and random sources are created once here and released in Dispose; the handshake
    /// factory is stored and called on every connect.
    /// </summary>
    public ClientWebSocket(Func<ISHA1Hash> sha1HashFactory, Func<ICustomHttpClient> handshakeClientFactory, Func<IWebSocketRandom> randomFactory, IWebSocketSecuritySettings securitySettings)
    {
      if (sha1HashFactory == null)
        throw new ArgumentNullException(nameof(sha1HashFactory));
      if (handshakeClientFactory == null)
        throw new ArgumentNullException(nameof(handshakeClientFactory));
      if (randomFactory == null)
        throw new ArgumentNullException(nameof(randomFactory));

      _sha1Hash = sha1HashFactory();
      _handshakeClientFactory = handshakeClientFactory;
      _securitySettings = securitySettings;
      _random = randomFactory();
    }


    public Uri RemoteUri => _uri;

    public WebSocketState State => (WebSocketState) _state;

    public bool IsConnecting => _state == StateConnecting;

    public bool IsClosed => _state == StateClosed;

    public bool IsOpen => _state == StateOpen;

    private bool IsDisposed => _state == StateDisposed;

    /// <summary>
    /// Depends on _responseInfo, which only a successful handshake sets; the send and receive paths
    /// reach it after confirming an open or disconnecting state.
    /// </summary>
    private Sockets.ISocket UnderlyingSocket => _responseInfo.Response.Socket;


    /// <summary>
    /// Builds the WebSocket URI from host, port and the secure flag, then runs the URI overload.
    /// </summary>
    public async Task ConnectAsync(string host, int port, bool secure = false, Dictionary<string, string> additionalHeaders = default(Dictionary<string, string>), CancellationToken cancellationToken = default(CancellationToken))
    {
      var uri = WebSocketUriUtils.GetWebSocketUri(host, port, secure);

      await ConnectAsync(uri, additionalHeaders, cancellationToken).ConfigureAwait(false);
    }

    public async Task ConnectAsync(Uri uri, IReadOnlyDictionary<string, string> additionalHeaders, CancellationToken cancellationToken = default(CancellationToken))
    {
      if (uri == null)
        throw new ArgumentNullException(nameof(uri));
      // Claims the connect slot atomically: None goes straight to Connecting, and if the first
      // exchange saw Closed a second one moves Closed to Connecting. E.g. state 4 makes the first
      // exchange return 4 unchanged, and the second sets 1 and returns 4, taking the Closed
      // branch; a concurrent caller then sees Connecting and throws.
      var previousState = Interlocked.CompareExchange(ref _state, StateConnecting, StateNone);
      if (previousState == StateClosed)
        previousState = Interlocked.CompareExchange(ref _state, StateConnecting, StateClosed);
      additionalHeaders = additionalHeaders ?? EmptyAdditionalHeaders;

      Log.Info("Connecting to " + uri);

      switch (previousState)
      {
        // Every state other than None and Closed is rejected without changing the state, since the
        // exchanges above succeed only from those two.
        case StateDisposed:
          throw new ObjectDisposedException(nameof(ClientWebSocket));
        case StateOpen:
          throw OnWebSocketException("Web Socket is already in open state");
        case StateConnecting:
          throw OnWebSocketException("Web Socket is already connecting");
        case StateDisconnecting:
          throw OnWebSocketException("Web Socket is still disconnecting");
        case StateFailed:
          throw OnWebSocketException("Web Socket is in failed state");
        case StateNone:
        case StateClosed:
          if (previousState == StateClosed)
          {
            // Close cancelled the old close token and left the old connection open; a reconnect
            // takes a fresh token and releases that connection.
            _closeCancellationTokenSource = new CancellationTokenSource();
            _responseInfo?.Dispose();
            _responseInfo = null;
          }
          try
          {
            await HandshakeAsync(uri, additionalHeaders, cancellationToken).ConfigureAwait(false);
          }
          catch (Exception)
          {
            // Puts Connecting back to None so a later connect can retry. If the handshake's
            // HTTP-failure path already called Close, the state is Closed instead, this exchange
            // does nothing, and the next connect takes the Closed branch; a Dispose during the
            // handshake likewise leaves Disposed in place.
            Interlocked.CompareExchange(ref _state, StateNone, StateConnecting);
            throw;
          }

          break;
      }

      // Reached only after a successful handshake, so RemoteUri keeps its previous value, null
      // before the first success, when connecting fails.
      _uri = uri;
    }

    /// <summary>
    /// Waits for the read semaphore under the caller's token, re-checks state inside it, then reads
    /// exactly one frame; concurrent callers are served one at a time.
    /// </summary>
    public async Task<Frame> ReceiveFrameAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      Log.Trace("ReceiveFrame: Taking read semaphore");
      using (await _readSemaphore.LockAsync(cancellationToken).ConfigureAwait(false))
      {
        Log.Trace("ReceiveFrame: Took read semaphore");

        // Check state within semaphore since it may have changed while waiting for lock
        EnsureOpenForReceive();

        return await ReceiveFrameInternalAsync(cancellationToken).ConfigureAwait(false);
      }
    }

    /// <exception cref="WebSocketException">Web Socket error occurred</exception>
    /// <exception cref="ObjectDisposedException">The <see cref="ClientWebSocket" /> has been disposed</exception>
    /// <exception cref="ArgumentNullException"><see cref="Frame" /> can't be <see langword="null" /></exception>
    /// <exception cref="OperationCanceledException">An operation was canceled</exception>
    public async Task SendFrameAsync(Frame frame, CancellationToken cancellationToken = default(CancellationToken))
    {
      if (frame == null)
        throw new ArgumentNullException(nameof(frame));

      Log.Trace("SendFrame: Taking write semaphore");
      using (await _writeSemaphore.LockAsync(cancellationToken).ConfigureAwait(false))
      {
        Log.Trace("SendFrame: Took write semaphore");

        // Check state within semaphore since it may have changed while waiting for lock
        EnsureOpenForSend();
        // Passing first = true marks a protocol error from this single frame as CanContinue rather
        // than MustDisconnect.
        await SendFrameInternalAsync(frame, true, cancellationToken).ConfigureAwait(false);
      }
    }

    /// <exception cref="WebSocketException">Web Socket error occurred</exception>
    /// <exception cref="ObjectDisposedException">The <see cref="ClientWebSocket" /> has been disposed</exception>
    /// <exception cref="ArgumentNullException"><see cref="Frame" /> can't be <see langword="null" /></exception>
    /// <exception cref="OperationCanceledException">An operation was canceled</exception>
    public async Task SendMultipleFramesAsync(Frame[] frames, CancellationToken cancellationToken = default(CancellationToken), CancellationToken cancelNextFrameToken = default(CancellationToken))
    {
      // Validation runs before the write semaphore, so an ill-formed fragment sequence is rejected
      // without waiting for or blocking other writers.
      FrameHelper.ValidateFragmentedMessage(frames);

      Log.Trace("SendMultipleFrames: Taking write semaphore");
      using (await _writeSemaphore.LockAsync(cancellationToken).ConfigureAwait(false))
      {
        Log.Trace("SendMultipleFrames: Took write semaphore");

        Log.Debug("Sending " + frames.Length + " frames");
        // All fragments go out under one hold of the write semaphore, so no other frame can be
        // interleaved inside the message; state is re-checked before each fragment in case a
        // failure or close happened mid-message.
        for (var i = 0; i < frames.Length; i++)
        {
          // Check state within semaphore since it may have changed while waiting for lock
          EnsureOpenForSend();

          // Only index 0 counts as first: if a later fragment fails, earlier fragments of the
          // message are already sent and the error is marked MustDisconnect.
          await SendFrameInternalAsync(frames[i], i == 0, cancellationToken).ConfigureAwait(false);
          // Checked after every frame, the last included, so cancellation stops the message
          // between fragments, never inside one; a request arriving during the last frame still
          // throws after the whole message went out.
          cancelNextFrameToken.ThrowIfCancellationRequested();
        }
      }
    }

    /// <exception cref="WebSocketException">Web Socket error occured</exception>
    /// <exception cref="ObjectDisposedException">
    /// <see cref="ClientWebSocket" /> has been disposed
    /// </exception>
    public async Task DisconnectAsync(WebSocketCloseStatus? closeStatus = null, ArraySegment<byte> reasonPayload = default(ArraySegment<byte>), CancellationToken cancellationToken = default(CancellationToken))
    {
      var closeFrame = FrameHelper.MakeCloseFrame(closeStatus, reasonPayload, MaskFrames);
      // Only an Open socket moves to Disconnecting and sends the close frame; Disposed throws and
      // every other state returns quietly. Disconnecting still allows receives, so the peer's
      // reply can be read, but blocks ordinary sends.
      var prevState = Interlocked.CompareExchange(ref _state, StateDisconnecting, StateOpen);

      switch (prevState)
      {
        case StateDisposed:
          throw new ObjectDisposedException(nameof(ClientWebSocket));
        case StateOpen:
          Log.Info("Disconnecting");
          // Goes through the close-cancellable path, so Close or Dispose can stop this call while
          // it waits behind a write in progress.
          await SendFrameWithCloseCancellationInternal(closeFrame, cancellationToken).ConfigureAwait(false);
          break;
      }
    }

    /// <summary>
    /// Marks the socket Closed and cancels the close token without releasing the connection; a
    /// later ConnectAsync disposes the old response.
    /// </summary>
    public void Close()
    {
      Close(false);
    }

    private async Task<Frame> ReceiveFrameInternalAsync(CancellationToken cancellationToken)
    {
      try
      {
        Log.Debug("Waiting for incomming frame");

        var frameTask = _frameReader.ReadFrameAsync(UnderlyingSocket.Stream, cancellationToken);
        var canceledTask = TaskUtils.CanceledFromCancellationToken(cancellationToken);

        // Races the read against a task tied to the token, so cancellation returns control even if
        // the frame reader does not observe the token.
        var winnerTask = await Task.WhenAny(frameTask, canceledTask).ConfigureAwait(false);

        // If cancellation token was used, throw OperationCancelException.
        if (winnerTask == canceledTask)
          await canceledTask.ConfigureAwait(false);

        // Reached only when the read finished first, so this returns the frame or rethrows the
        // read's exception.
        var frame = await frameTask.ConfigureAwait(false);

        Log.Info("Received frame: " + frame);
        return frame;
      }
      catch (WebSocketProtocolException ex)
      {
        Log.Error("Received frame format invalid", ex);

        // A malformed incoming frame moves the socket to Failed, which blocks further sends,
        // receives and reconnects.
        CloseOnFail();

        throw;
      }
      catch (CustomSocketException ex)
      {
        throw OnUnderlyingSocketException(ex);
      }
    }

    private async Task SendFrameInternalAsync(Frame frame, bool first, CancellationToken cancellationToken)
    {
      if (frame == null)
        throw new ArgumentNullException(nameof(frame));

      try
      {
        Log.Info("Sending frame: " + frame);

        // Unwrap awaits whichever task ends first, so a cancelled token ends the wait with
        // cancellation while a finished write passes on its own result or exception.
        await Task.WhenAny(_frameWriter.WriteFrameAsync(UnderlyingSocket.Stream, frame, cancellationToken), TaskUtils.CanceledFromCancellationToken(cancellationToken)).Unwrap().ConfigureAwait(false);

        Log.Debug("Frame sent");
      }
      catch (WebSocketProtocolException ex)
      {
        Log.Error("Outgoing message has invalid format", ex);

        ex.Severity = first ? WebSocketExceptionSeverity.CanContinue : WebSocketExceptionSeverity.MustDisconnect;
        throw;
      }
      catch (CustomSocketException ex)
      {
        throw OnUnderlyingSocketException(ex);
      }
    }

    private Exception OnUnderlyingSocketException(CustomSocketException customSocketException)
    {
      // Web Socket state might be left to Open even if Web Socket is broken because TCP state changes more slowly.
      // Because of this, Web Socket state must be made to Failed explicitly from TCP layer

      // Only expect Closed state when remote end fully closes TCP connection after Web Socket Close message is exchanged first.

      // UnderlyingSocket and Stream are not disposed because there is possibility that the TCP connection is later managed to 
      // be closed gracefully, in which case it'd be from WebSocket close handshake point of view cleaner to just wait for remote end to close their TCP connection.

      Debug.Assert(customSocketException != null);

      // An exception with no error code leaves the state unchanged and is only wrapped.
      if (customSocketException.Error.HasValue)
      {
        var socketError = customSocketException.Error.Value;
        switch (socketError)
        {
          // This indicates that no operation occured on Socket or TCP level, i.e. operation is considered to be successful.
          case CustomSocketError.Success:
            Log.Warn("CustomSocketException was thrown, but SocketError is Success");
            break;
          default:
            // Try to close as soon as possible
            CloseOnFail();
            break;
        }
      }

      // The caller throws the returned exception; its constructor sets its severity to
      // MustForceClose.
      return new WebSocketUnderlyingConnectionException("Error occured in underlying TCP connection: " + customSocketException.Message, customSocketException);
    }

    private static string StateToStateName(int state)
    {
      switch ((WebSocketState) state)
      {
        case WebSocketState.Closed:
          return "Closed";

        case WebSocketState.Connecting:
          return "Connecting";

        case WebSocketState.Disconnecting:
          return "Disconnecting";

        case WebSocketState.Disposed:
          return "Disposed";

        case WebSocketState.Failed:
          return "Failed";

        case WebSocketState.None:
          return "None";

        case WebSocketState.Open:
          return "Open";

        default:
          return "Unknown";
      }
    }

    private void EnsureOpenForReceive()
    {
      // Read once into a local so the switch and the error message describe the same value even if
      // another thread changes the state.
      var stateCopy = _state;

      switch (stateCopy)
      {
        // Allow to receive when in next states (in next states input is already closed by a valid procedure or we can't know):
        case StateOpen:
        case StateDisconnecting:
          return;
        case StateDisposed:
          throw new ObjectDisposedException(nameof(ClientWebSocket));
      }

      throw OnWebSocketException("Web Socket not in open state, current state: " + StateToStateName(stateCopy));
    }

    private void EnsureOpenForSend()
    {
      var stateCopy = _state;

      switch (stateCopy)
      {
        // Stricter than the receive check: Disconnecting is refused too, so once DisconnectAsync
        // has started, only its own close frame, sent without this check, goes out.
        case StateOpen:
          return;
        case StateDisposed:
          throw new ObjectDisposedException(nameof(ClientWebSocket));
      }

      throw OnWebSocketException("Web Socket not in open state, current state: " + StateToStateName(stateCopy));
    }


    /// <summary>
    /// Builds and validates the upgrade request, sends it through a fresh HTTP client, checks the
    /// returned socket and the response, and only then stores the response info and switches
    /// Connecting to Open. The inner catch disposes any response objects already created on any
    /// failure; the outer catches set every WebSocketException and HTTP client failure to
    /// MustForceClose.
    /// </summary>
    private async Task HandshakeAsync(Uri uri, IReadOnlyDictionary<string, string> additionalHeaders, CancellationToken cancellationToken = default(CancellationToken))
    {
      HttpResponse response = null;
      WebSocketHandshakeResponseInfo responseInfo = null;

      try
      {
        try
        {
          var handshakeClient = GetHandshakeClient();

          var request = CreateWebSocketHandshakeRequest(uri, additionalHeaders);

          // Sanity check that handshake request is valid
          Log.Trace("Validating handshake request");
          request.ValidateHandshakeRequest();

          Log.Info("Making WebSocket handshake request: " + Environment.NewLine + request);

          response = await handshakeClient.GetResponseAsync(request, _securitySettings.NegotiationProtocols, cancellationToken).ConfigureAwait(false);


          Log.Info("Got response to handshake request: " + Environment.NewLine + response);


          Log.Info("Validating handshake response");
          VerifyUnderlyingSocket(response.Socket);


          responseInfo = new WebSocketHandshakeResponseInfo(response, _sha1Hash);
          responseInfo.ValidateHandshakeResponse(request);



          _responseInfo = responseInfo;
          // If the state is no longer Connecting, Dispose or Close ran during the handshake, so
          // the inner catch releases the response and the caller gets an ObjectDisposedException.
          var prevState = Interlocked.CompareExchange(ref _state, StateOpen, StateConnecting);

          if (prevState != StateConnecting)
            throw new ObjectDisposedException(nameof(ClientWebSocket), "Web Socket was disposed during handshake");
        }
        catch (Exception)
        {
          responseInfo?.Dispose();
          response?.Dispose();

          throw;
        }
      }
      catch (CustomHttpClientException ex)
      {
        // An HTTP client failure also closes the socket, leaving the state Closed rather than
        // None, before being wrapped.
        Close();
        throw new WebSocketException("Handshake failed: " + ex.Message, ex) {Severity = WebSocketExceptionSeverity.MustForceClose};
      }
      catch (WebSocketException ex)
      {
        ex.Severity = WebSocketExceptionSeverity.MustForceClose;
        throw;
      }
    }

    private ICustomHttpClient GetHandshakeClient()
    {
      var handshakeClient = _handshakeClientFactory();
      if (handshakeClient == null)
        throw new WebSocketException("Handshake factory method returned null reference");
      return handshakeClient;
    }

    private static Exception OnWebSocketException(string message)
    {
      Log.Error("Web Socket error occured: " + message);
      return new WebSocketException(message);
    }

    private static void VerifyUnderlyingSocket(Sockets.ISocket socket)
    {
      if (socket == null)
        throw new WebSocketException("Can't get underlying socket stream");

      if (!socket.Stream.CanRead || !socket.Stream.CanWrite)
        throw new WebSocketException("Underlying socket stream should be readable and writable");
    }

    private WebSocketHandshakeRequest CreateWebSocketHandshakeRequest(Uri uri, IReadOnlyDictionary<string, string> additionalHeaders)
    {
      // RFC 6455 asks for a 16-byte random nonce behind the handshake key, drawn fresh for every
      // request.
      return new WebSocketHandshakeRequest(uri, additionalHeaders) {RandomKeyBytes = _random.NextRandomKeyBytes(16)};
    }

    private async Task SendFrameWithCloseCancellationInternal(Frame frame, CancellationToken cancellationToken)
    {
      // Links the caller's token with the close token so Close or Dispose can cancel the wait for
      // the write semaphore; the send itself receives only the caller's token.
      var cancellationTokenSourceCopy = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _closeCancellationTokenSource.Token);

      Log.Debug("SendFrameWithDisposeCancellationInternal: Taking write semaphore");
      using (await _writeSemaphore.LockAsync(cancellationTokenSourceCopy.Token).ConfigureAwait(false))
      {
        Log.Debug("SendFrameWithDisposeCancellationInternal: Took write semaphore");

        await SendFrameInternalAsync(frame, true, cancellationToken).ConfigureAwait(false);
      }
    }

    #region IDisposable

    /// <summary>
    /// Explicit implementation, so Dispose is reachable only through an IDisposable reference or a
    /// using statement.
    /// </summary>
    void IDisposable.Dispose()
    {
      Dispose(true);
    }

    private void Close(bool fail)
    {
      // Further calls do nothing once Closed or Disposed; from Failed, a plain Close overwrites
      // the state with Closed.
      if (IsDisposed)
        return;

      if (IsClosed)
        return;

      Log.Trace("Closing");

      // Cancelling first makes a close send still waiting for the write semaphore give up; the
      // socket and response stay open.
      _closeCancellationTokenSource.CancelSafe();
      _state = fail ? StateFailed : StateClosed;

      Log.Trace("Closed");
    }

    private void CloseOnFail()
    {
      Close(true);
    }

    private void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (IsDisposed)
          return;

        Log.Trace("Disposing");

        // Close must run before the state becomes Disposed, because Close returns early once the
        // socket is marked disposed.
        Close();
        _state = StateDisposed;

        // Releases every owned resource, including the hash and random sources from the
        // constructor's factories and the last handshake response.
        _readSemaphore.Dispose();
        _writeSemaphore.Dispose();
        _closeCancellationTokenSource.Dispose();
        _frameWriter.Dispose();
        _sha1Hash.DisposeIfDisposable();
        _random.DisposeIfDisposable();
        _responseInfo?.Dispose();

        Log.Trace("Disposed");
      }
    }

    #endregion
  }
}
