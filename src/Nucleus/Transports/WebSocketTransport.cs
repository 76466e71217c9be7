/*
 * Runs one web socket connection for a message channel. InternalStart connects, records what
 * compression the server agreed to, and starts two loops: the receive loop joins frames into whole
 * messages and writes them to the channel, and the send loop reads jobs from the channel,
 * optionally deflates them and sends each as one frame. The loops stop each other through two
 * cancellation sources, and CloseWebSocket sends the close frame at most once. When both loops
 * end, the Running continuation disposes the socket, completes the channel and raises the stopped
 * event.
 */
using System;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Nucleus.Extensions;
using Nucleus.Logging;
using Nucleus.Transports.Accumulation;
using Nucleus.Transports.Compression;
using Nucleus.WebSockets;

namespace Nucleus.Transports
{
    public class WebSocketTransport : TransportBase
    {
        const string Name = "websocket";

        private readonly IClientWebSocket _webSocket;
        /// <summary>
        /// Cancelled when either loop ends; it stops channel reads, channel writes and sends.
        /// </summary>
        private readonly CancellationTokenSource _transportCts;
        /// <summary>
        /// Cancels socket reads; on a graceful stop this happens only after
        /// _receiveCancellationDelay, so the server's close frame can still arrive.
        /// </summary>
        private readonly CancellationTokenSource _receiveCts;
        private readonly TimeSpan _receiveCancellationDelay;
        private readonly LogContext _logContext;           
        /// <summary>
        /// Set to 1 by the first CloseWebSocket call that reaches CloseOutputAsync; Interlocked
        /// keeps this to one call across threads.
        /// </summary>
        private int _closeOutputCalled;
        private Channel<byte[], Job<byte[]>> _channel;
        private string _connectionId;
        /// <summary>
        /// Set once both loops have ended; it makes Stop return at once.
        /// </summary>
        private bool _stopped;
        /// <summary>
        /// Filled by Connect and read once at the start of the receive and send loops, so Connect
        /// must finish before the loops start.
        /// </summary>
        private DeflateSettings _incomingDataDeflateSettings;
        private DeflateSettings _outgoingDataDeflateSettings;

        public override TransferMode Mode { get; protected set; } = TransferMode.Binary;
        internal Task Running { get; set; } = Task.CompletedTask;

        public WebSocketTransport(IClientWebSocket webSocket, LogContext logContext, TimeSpan? receiveCancellationDelay = default)
        {
            _webSocket = webSocket;
            _webSocket.Options.Cookies = new CookieContainer();
            _webSocket.Options.KeepAliveInterval = TimeSpan.Zero;
            _transportCts = new CancellationTokenSource();
            _receiveCts = new CancellationTokenSource();
            // A null delay falls back to 5000 ms.
            _receiveCancellationDelay = receiveCancellationDelay ?? DefaultReceiveCancellationDelay;
            _logContext = logContext;
        }

        public override TransportType TransportType => TransportType.WebSocket;

        protected override async Task InternalStart(TransportRequest request, Channel<byte[], Job<byte[]>> channel, TransferMode requestedTransferMode,
            string connectionId, CancellationToken cancellationToken)
        {
            _channel = channel;

            _channel.Reader.Completion.AvoidUnobserved(_logContext);

            // Set before the loops start, because SendLoop reads Mode once to choose binary or
            // text frames.
            Mode = requestedTransferMode;
            _connectionId = connectionId;

            Log.Info(_logContext, $"ConnectionId {_connectionId}: Starting transport. Transfer mode: {requestedTransferMode}");

            await Connect(request, cancellationToken).ConfigureAwait(false);

            // The loops run concurrently and neither is awaited here, so InternalStart returns as
            // soon as it is connected.
            var send = SendLoop();
            var receive = ReceiveLoop();

            // Runs on the default scheduler after both loops end, whatever their outcome. It
            // returns t and is unwrapped, so Running ends with the loops' own outcome and is
            // faulted if either loop threw.
            Running = Task.WhenAll(send, receive).ContinueWith(t =>
            {
                _stopped = true;
                _webSocket.Dispose();

                if (t.IsFaulted)
                {
                    Log.Error(_logContext, $"ConnectionId {_connectionId}: Transport stopped.", t.Exception?.InnerException);
                    var ex = t.Exception?.InnerException;
                    // Any exception that is not already a TransportException is wrapped; if there
                    // is no exception, tex stays null.
                    var tex = ex == null || ex is TransportException ? (TransportException)ex : new TransportException("Communication failed", ex);
                    
                    // TryComplete fails if the writer was already completed, as the receive loop
                    // does on a close frame; the stopped event is then not raised from here.
                    if (_channel.Writer.TryComplete())
                    {
                        InvokeStopped(tex);
                    }
                }
                else
                {
                    Log.Info(_logContext, $"ConnectionId {_connectionId}: Transport stopped.");
                    _channel.Writer.TryComplete();
                    // On the success path, the event fires even if the writer was already
                    // completed.
                    InvokeStopped(null);
                }

                return t;
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default).Unwrap().WithAvoidUnobserved(_logContext);
        }

        private async Task Connect(TransportRequest request, CancellationToken cancellationToken)
        {
            var uri = request.GetUri();

            foreach (var protocol in request.SubProtocols)
            {
                _webSocket.Options.AddSubProtocol(protocol);        
            }

            if (request.Proxy != null)
            {
                _webSocket.Options.Proxy = request.Proxy;
            }

            // Requests deflate and asks the client to drop its context between messages; what the
            // server accepts is read back after connecting.
            if (request.CompressionSettings.Enabled)
            {
                _webSocket.Options.AddExtension("permessage-deflate");
                _webSocket.Options.AddExtension("client_no_context_takeover");
            }

            try
            {
                Log.Info(_logContext, $"ConnectionId {_connectionId}: Connecting to {uri}");
                await _webSocket.ConnectAsync(uri, cancellationToken).ConfigureAwait(false);

                // Compression in both directions follows the socket's negotiated mode, not just
                // what was requested.
                bool compressionEnabled = _webSocket.CompressionMode == WebSocketCompressionMode.Negotiated;

                // True when the server did not agree to server_no_context_takeover, so it may keep
                // its deflate context; that is the value the incoming ContextTakeover takes. The
                // client flag below is read the same way.
                bool serverNoContextTakeover = compressionEnabled && !_webSocket.Options.NegotiatedExtensions.Contains("server_no_context_takeover");

                bool clientNoContextTakeover = compressionEnabled && !_webSocket.Options.NegotiatedExtensions.Contains("client_no_context_takeover");

                // Example: negotiated extensions that contain client_no_context_takeover but not
                // server_no_context_takeover give an incoming ContextTakeover of true and an
                // outgoing one of false, so outgoing compression stays enabled.
                _incomingDataDeflateSettings = new DeflateSettings(compressionEnabled, serverNoContextTakeover);

                _outgoingDataDeflateSettings = new DeflateSettings(compressionEnabled, clientNoContextTakeover, request.CompressionSettings.Policy);

                ValidateOutgoingDeflateDataSettings();

                Log.Info(_logContext, $"ConnectionId {_connectionId}: Connected to {uri}. " +
                    $"Compression [incoming: {_incomingDataDeflateSettings.ToString()}, outgoing: {_outgoingDataDeflateSettings.ToString()}]");
            }
            catch (WebSocketNotAvailableException e)
            {
                Log.Error(_logContext, $"ConnectionId {_connectionId}: Connect to {uri} failed. Web socket connection not available.", e);
                // Every failure path disposes the socket before rethrowing as the matching
                // transport exception; the specific handlers must stay above the general one.
                _webSocket.Dispose();
                throw new TransportNotAvailableException(TransportType.WebSocket, "Web socket connection not available", e);
            }
            catch (WebSocketConnectTimeoutException e)
            {
                Log.Error(_logContext, $"ConnectionId {_connectionId}: Connect to {uri} failed. Web socket handshake timed out.", e);
                _webSocket.Dispose();
                throw new TransportConnectTimeoutException(TransportType.WebSocket, "Web socket handshake timed out", e);
            }
            catch (Exception e)
            {
                Log.Error(_logContext, $"ConnectionId {_connectionId}: Connect to {uri} failed", e);
                _webSocket.Dispose();
                throw new TransportException("Connect to web socket failed", e);
            }
        }

        private void ValidateOutgoingDeflateDataSettings()
        {
            // DeflateMessageEncoder uses a new deflate stream for each message, so it can only
            // send without context takeover. If the server requires takeover, outgoing compression
            // is switched off.
            if (_outgoingDataDeflateSettings.Enabled && _outgoingDataDeflateSettings.ContextTakeover)
            {
                Log.Info(_logContext, $"ConnectionId {_connectionId}: Deflate compression with context takeover not supported for outgoing data. Server must negotiate \"client_no_context_takeover\" web-socket extensions. Outgoing data compression will be disabled.");
                // The compression policy is dropped along with compression.
                _outgoingDataDeflateSettings = new DeflateSettings(false, false);
            }
        }

        public override async Task Stop(bool graceful)
        {
            // Set by the Running continuation, so a stop after the loops have ended does nothing.
            if (_stopped)
            {
                Log.Info(_logContext, $"ConnectionId {_connectionId}: Transport already stopped");
                return;
            }

            Log.Info(_logContext, $"ConnectionId {_connectionId}: Transport stopping (graceful={graceful})");

            // Closing first triggers the cancellations that make both loops finish, which Running
            // then waits for.
            await CloseWebSocket(graceful).ConfigureAwait(false);

            try
            {
                // Loop errors are reported by the Running continuation, so they are swallowed
                // here.
                await Running.ConfigureAwait(false);
            }
            catch
            {
                //ignored
            }
        }

        protected override string GetName()
        {
            return Name;
        }

        private async Task ReceiveLoop()
        {
            Log.Info(_logContext, $"ConnectionId {_connectionId}: Receive loop started");

            // Uses the server's context-takeover setting, so compressed messages decode with state
            // carried across messages when the server requires it.
            var messageAccumulator = new SelectiveDeflateMessageAccumulator(bufferSize: 4096, deflateContextTakeover: _incomingDataDeflateSettings.ContextTakeover);
            
            try
            {
                while (!_receiveCts.Token.IsCancellationRequested)
                {
                    // Each rented buffer is given back to the pool by Accumulate.
                    var buffer = messageAccumulator.RentBuffer();
                    var result = await _webSocket.ExtReceiveAsync(buffer, _receiveCts.Token).ConfigureAwait(false);
                    
                    Log.Debug(_logContext, $"ConnectionId {_connectionId}: Frame received. Type: {result.MessageType}, size: {result.Count}, compressed: {result.IsCompressed}, EndOfMessage: {result.EndOfMessage}.");

                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        Log.Info(_logContext, $"ConnectionId {_connectionId}: Websocket closed by the server. Close status {result.CloseStatus}");
                        // A normal closure completes the writer without an error, and any other
                        // status completes it with a TransportException. Returning ends the loop,
                        // and the finally block then cancels the transport.
                        _channel.Writer.Complete(GetExceptionFromCloseStatus(result));
                        return;
                    }
                    else
                    {
                        InvokeReceiving();
                    }

                    // Only result.Count bytes are taken, since the rented array may be longer than
                    // the data.
                    messageAccumulator.Accumulate(buffer, result.Count, result.IsCompressed);

                    // Frames are joined until EndOfMessage; the compressed flag of the final frame
                    // picks which accumulator yields the message.
                    if (result.EndOfMessage == false)
                    {
                        continue;
                    }

                    var nextMessage = messageAccumulator.GetNextMessage(result.IsCompressed);

                    try
                    {
                        // After transport cancellation, a finished message is dropped, but the
                        // loop keeps reading until _receiveCts is cancelled.
                        if (!_transportCts.Token.IsCancellationRequested)
                        {
                            Log.Debug(_logContext, $"ConnectionId {_connectionId}: Writing message to channel, Message size: {nextMessage.Length}");

                            await _channel.Writer.WritePayloadAsync(nextMessage, _logContext, _transportCts.Token).ConfigureAwait(false);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // A cancelled write is only logged, and reading continues.
                        Log.Info(_logContext, $"ConnectionId {_connectionId}: Canceled writing message to channel");
                    }
                }
            }
            catch (OperationCanceledException)
            {
                Log.Info(_logContext, $"ConnectionId {_connectionId}: Receive loop cancelled");
            }
            catch (WebSocketException e)
            {
                Log.Error(_logContext, $"ConnectionId {_connectionId}: Receive loop failed", e);
                throw new TransportException($"ConnectionId {_connectionId}: Receive failed", e);
            }
            catch (Exception e)
            {
                //UWP
                Log.Error(_logContext, $"ConnectionId {_connectionId}: Receive loop failed !!!UWP SPECIFIC BUG!!!", e);
                throw new TransportException($"ConnectionId {_connectionId}: Receive failed", e);
            }
            finally
            {
                Log.Info(_logContext, $"ConnectionId {_connectionId}: Receive loop stopped");
                messageAccumulator.Dispose();
                // Cancelling here stops the send loop whenever receiving ends, for any reason.
                _transportCts.Cancel();
            }
        }

        private static TransportException GetExceptionFromCloseStatus(WebSocketReceiveResult result)
        {
            // Example: NormalClosure gives null, and ProtocolError gives "Websocket closed with
            // error: ProtocolError.".
            if (result.CloseStatus == WebSocketCloseStatus.NormalClosure)
            {
                return null;
            }

            return new TransportException($"Websocket closed with error: {result.CloseStatus}.");
        }

        private async Task SendLoop()
        {
            Log.Info(_logContext, $"ConnectionId {_connectionId}: Send loop started");
            var messageType = Mode == TransferMode.Binary ? WebSocketMessageType.Binary : WebSocketMessageType.Text;

            // With outgoing compression off, the no-op encoder makes every payload go out
            // unchanged.
            IMessageEncoder compressor = !_outgoingDataDeflateSettings.Enabled ? (IMessageEncoder)new NoOpMessageEncoder() :  new DeflateMessageEncoder(_outgoingDataDeflateSettings.CompressionSettingsPolicy);
            
            try
            {
                // Waits for data or for cancellation of _transportCts; it returns false once the
                // writer is completed and no items remain, which ends the outer loop.
                while (await _channel.Reader.WaitToReadAsync().AsTask().WithCancellation(_logContext, _transportCts.Token).ConfigureAwait(false))
                {
                    // Drains every job already queued before waiting again.
                    while (_channel.Reader.TryRead(out Job<byte[]> job))
                    {
                        Log.Debug(_logContext, $"ConnectionId {_connectionId}: Read message from channel, Payload size: {job.Payload.Length}");

                        try
                        {
                            var compressed = compressor.Encode(job.Payload, out var encodedPayload);
                            // Each job is sent as one complete frame, and the compressed flag
                            // tells the socket that the payload is deflated.
                            await _webSocket.SendAsync(new ArraySegment<byte>(compressed ? encodedPayload : job.Payload), messageType, true, compressed, _transportCts.Token).ConfigureAwait(false);
                            job.TryComplete();
                        }
                        catch (OperationCanceledException)
                        {
                            Log.Info(_logContext, $"ConnectionId {_connectionId}: Send cancelled");
                            // The job is cancelled rather than failed, and a graceful close is
                            // started before the loop returns.
                            job.TryCancel();
                            await CloseWebSocket(graceful: true).ConfigureAwait(false);
                            return;
                        }
                        catch (InvalidOperationException e)
                        {
                            Log.Error(_logContext, $"ConnectionId {_connectionId}: Send failed", e);
                            var tex = new TransportException($"Send failed", e);
                            job.TryFail(tex);
                            // Unlike the web socket failures below, this path throws without
                            // closing the socket.
                            throw tex;
                        }
                        catch (WebSocketException e)
                        {
                            Log.Error(_logContext, $"ConnectionId {_connectionId}: Send failed", e);
                            var tex = new TransportException($"Send failed", e);
                            job.TryFail(tex);
                            // The job fails, and the socket is closed without waiting for the
                            // server before the error ends the loop.
                            await CloseWebSocket(graceful: false).ConfigureAwait(false);
                            throw tex;
                        }
                        catch (Exception e)
                        {
                            //UWP
                            Log.Error(_logContext, $"ConnectionId {_connectionId}: Send failed !!!UWP SPECIFIC BUG!!!", e);
                            var tex = new TransportException($"Send failed", e);
                            job.TryFail(tex);
                            await CloseWebSocket(graceful: false).ConfigureAwait(false);
                            throw tex;
                        }
                    }
                }

                // Awaiting Completion rethrows the error the writer was completed with, if any;
                // the loop then fails and no close is sent from here.
                await _channel.Reader.Completion.ConfigureAwait(false);
                await CloseWebSocket(graceful: true).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                Log.Info(_logContext, $"ConnectionId {_connectionId}: Send loop cancelled");
            }
            finally
            {
                Log.Info(_logContext, $"ConnectionId {_connectionId}: Send loop stopped");
                // Runs on every exit, so receiving stops, after the delay, once sending has ended.
                TriggerCancel(graceful: true);
            }
        }

        private async Task CloseWebSocket(bool graceful)
        {
            try
            {
                var state = _webSocket.State;
                Log.Debug(_logContext, $"ConnectionId {_connectionId}: Closing WebSocket. State: {state}");

                // If a close frame has already been sent or received, there is nothing to send.
                if (state == WebSocketState.CloseSent || state == WebSocketState.CloseReceived)
                {
                    Log.Debug(_logContext, $"ConnectionId {_connectionId}: Closed already");
                    return;
                }

                // Only the first caller gets past this point, so concurrent closes from Stop and
                // from either loop send one close frame.
                if (Interlocked.CompareExchange(ref _closeOutputCalled, 1, 0) != 0)
                {
                    Log.Info(_logContext, $"ConnectionId {_connectionId}: WebSocket.CloseOutputAsync already called. Skipping...");
                    return;
                }

                Log.Info(_logContext, $"ConnectionId {_connectionId}: Closing WebSocket. Current state {state}");
                // CancellationToken.None keeps the close from being cut short by the transport's
                // own cancellation.
                await _webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None).ConfigureAwait(false);
            }
            catch (InvalidOperationException)
            {
                // Treated as an already-closed socket and only logged.
                Log.Info(_logContext, $"ConnectionId {_connectionId}: Socket already closed");
            }
            catch (IOException)
            {
                Log.Info(_logContext, $"ConnectionId {_connectionId}: Socket already closed");
            }
            catch (OperationCanceledException)
            {
                Log.Info(_logContext, $"ConnectionId {_connectionId}: Socket already closed");
            }
            catch (WebSocketException e)
            {
                Log.Error(_logContext, $"ConnectionId {_connectionId}: Closing webSocket failed", e);
            }
            finally
            {
                // Runs even when the early returns above skip the close, so every call still
                // cancels the loops.
                TriggerCancel(graceful);
            }
        }

        private void TriggerCancel(bool graceful)
        {
            if (graceful)
            {
                // On a graceful stop, reads continue for _receiveCancellationDelay so the server's
                // close frame can be received; with the default, reads stop 5000 ms later unless
                // the loop ends first.
                _receiveCts.CancelAfter(_receiveCancellationDelay);
            }
            else
            {
                // On a non-graceful stop, reads stop at once.
                _receiveCts.Cancel();
            }

            // Always stops the send loop and channel writes immediately.
            _transportCts.Cancel();
        }

        private static readonly TimeSpan DefaultReceiveCancellationDelay = TimeSpan.FromMilliseconds(5000);
        private static readonly Logger Log = LogManager.GetLogger(nameof(WebSocketTransport));
    }
}
