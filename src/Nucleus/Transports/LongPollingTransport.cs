/*
 * Sends and receives the client's messages over HTTP long polling using two loops that share one
 * channel. PollLoop sends repeated GET requests and writes each binary frame it receives into the
 * channel. SendLoop drains outgoing jobs from the channel, packs them into one framed POST body,
 * then completes, cancels or fails each job by outcome. Each loop cancels _transportCts when it
 * ends, which stops the other. A request id is sent as rid, advances after each completed poll and
 * is saved in the NucleusContext, so a later transport built with the same context continues the
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Nucleus.Dto;
using Nucleus.Extensions;
using Nucleus.Logging;

namespace Nucleus.Transports
{
    public class LongPollingTransport : TransportBase
    {
        /// <summary>
        /// Matched against TransportSettings.type by GetTransportSettings to find this transport's
        /// entry among the server-sent settings.
        /// </summary>
        private const string Name = "long-polling";

        private const string PollingTimeoutMsKey = "getPollingTimeoutMs";
        /// <summary>
        /// Context key under which the last request id is stored, shared across transport instances
        /// that use the same context.
        /// </summary>
        private const string RequestIdKey = "requestId";

        /// <summary>
        /// Used when no settings entry exists, the parameter is absent, or its value cannot be
        /// converted.
        /// </summary>
        private const int DefaultPollingTimeoutMs = 10000; /* 10 seconds */

        private const int InitialRequestId = 1;

        private readonly NucleusContext _context;

        private readonly HttpClientHandler _pollHandler;
        /// <summary>
        /// Falls back to the poll handler, so both loops can share one handler and its cookies.
        /// </summary>
        private readonly HttpClientHandler _sendHandler;
        /// <summary>
        /// Cancelled by Stop and by either loop on exit, which ends both loops.
        /// </summary>
        private readonly CancellationTokenSource _transportCts;
        /// <summary>
        /// Cancelled only by Stop(false). It aborts in-flight GETs and POSTs, and it makes the
        /// loops return quietly instead of rethrowing their errors.
        /// </summary>
        private readonly CancellationTokenSource _nonGracefulStopCts;
        private readonly LogContext _logContext;
        private static readonly Logger Log = LogManager.GetLogger("LongPollingTransport");
        private Channel<byte[], Job<byte[]>> _channel;

        private string _connectionId;
        /// <summary>
        /// A value of 0 means the timeout has not been resolved yet.
        /// </summary>
        private int _receiverTimeout = 0;

        public override TransferMode Mode { get; protected set; } = TransferMode.Binary;

        /// <summary>
        /// Resolved on first use and cached. For example, a settings parameter of 25000 gives each
        /// poll a 25-second limit.
        /// </summary>
        private TimeSpan ReceiverTimeout
        {
            get
            {
                if (_receiverTimeout == 0)
                {
                    _receiverTimeout = GetReceiverTimeoutInterval();
                }
                return TimeSpan.FromMilliseconds(_receiverTimeout);
            }
        }

        /// <summary>
        /// Current rid value, taken from the context or starting at 1.
        /// </summary>
        internal int RequestId;
        internal Task Running { get; set; } = Task.CompletedTask;
        /// <summary>
        /// Replaced at the start of each poll so every GET gets a fresh time limit.
        /// </summary>
        internal CancellationTokenSource TimeoutCts;

        public LongPollingTransport(NucleusContext context, LogContext logContext, HttpClientHandler pollHandler = null, HttpClientHandler sendHandler = null)
        {
            _context = context;
            _pollHandler = pollHandler ?? CreateDefaultMessageHandler();
            _sendHandler = sendHandler ?? _pollHandler;
            _transportCts = new CancellationTokenSource();
            _nonGracefulStopCts = new CancellationTokenSource();
            _logContext = logContext;
            // Continues the sequence left by an earlier transport that shared this context.
            RequestId = context.GetValueOrDefault(RequestIdKey, InitialRequestId);
        }

        public override TransportType TransportType => TransportType.HttpLongPolling;

        /// <summary>
        /// Returns at once. Both loops run in the background, and their combined outcome is held in
        /// Running.
        /// </summary>
        protected override Task InternalStart(TransportRequest request, Channel<byte[], Job<byte[]>> channel, TransferMode requestedTransferMode,
            string connectionId, CancellationToken cancellationToken)
        {
            _channel = channel;
            _channel.Reader.Completion.AvoidUnobserved(_logContext);

            Mode = requestedTransferMode;
            _connectionId = connectionId;
            Log.Debug(_logContext, $"ConnectionId {_connectionId}: Starting transport. Transfer mode: {requestedTransferMode}");

            // The proxy is applied before any request goes through the handlers, because
            // HttpClientHandler rejects property changes after its first request.
            if (request.Proxy != null)
            {
                _pollHandler.Proxy = request.Proxy;
                if (_pollHandler != _sendHandler)
                {
                    _sendHandler.Proxy = request.Proxy;
                }
            }

            var sendTask = SendLoop(request.GetUri());
            var pollTask = PollLoop(request.GetUri());

            // Runs once both loops have ended: it disposes the handlers, then completes the writer
            // and raises Stopped.
            Running = Task.WhenAll(sendTask, pollTask).ContinueWith(t =>
            {
                // Dispose the handler
                _pollHandler.Dispose();
                // A shared handler is disposed only once.
                if (_pollHandler != _sendHandler)
                {
                    _sendHandler.Dispose();
                }

                if (t.IsFaulted)
                {
                    Log.Error(_logContext, "ConnectionId " + _connectionId + ": Transport stopped.", t.Exception?.InnerException);
                    var e = t.Exception?.InnerException;
                    // Non-transport exceptions are wrapped in a TransportException; a null inner
                    // exception stays null.
                    var transportException = e == null || e is TransportException ? (TransportException)e : new TransportException("Communication failed", e);

                    // Stopped is raised only if this continuation is the one that completes the
                    // writer. After a close frame, PollLoop has already completed it, so Stopped
                    // is not raised.
                    if (_channel.Writer.TryComplete())
                    {
                        InvokeStopped(transportException);
                    }
                }
                else
                {
                    Log.Debug(_logContext, $"ConnectionId {_connectionId}: Transport stopped.");
                    if (_channel.Writer.TryComplete())
                    {
                        InvokeStopped();
                    }
                }

                // Unwrap makes Running finish or fault the same way the loops did, so Stop's await
                // waits for the whole shutdown.
                return t;
            }).Unwrap().WithAvoidUnobserved(_logContext);

            return Task.CompletedTask;
        }

        public override async Task Stop(bool graceful)
        {
            Log.Debug(_logContext, $"ConnectionId {_connectionId}: Transport stopping (graceful = {graceful})");

            if (!graceful)
            {
                _nonGracefulStopCts.Cancel();
            }

            // On a graceful stop, only this token is cancelled. It ends the pending GET and the
            // loops, but a POST already in flight runs to completion.
            _transportCts.Cancel();
            try
            {
                // Errors from the loops are swallowed. Stop returns after both loops have ended
                // and the handlers are disposed.
                await Running.ConfigureAwait(false);
            }
            catch
            {
                //ignore
            }
        }

        protected override string GetName()
        {
            return Name;
        }

        /// <summary>
        /// Gives the handler a cookie container so cookies persist across polls and sends that
        /// share it.
        /// </summary>
        private static HttpClientHandler CreateDefaultMessageHandler()
        {
            var handler = new HttpClientHandler();

            try
            {
                handler.CookieContainer = new System.Net.CookieContainer();
            }
            catch (PlatformNotSupportedException)
            {
                //Not Supoprted on UWP platform
            }

            return handler;
        }

        private async Task PollLoop(Uri pollUri)
        {
            Log.Debug(_logContext, $"ConnectionId {_connectionId}: Poll loop started. Url: {pollUri}");

            try
            {
                var uriBuilder = new UriBuilder(pollUri);
                string originalQuery = uriBuilder.Query;
                // UriBuilder.Query returns a leading '?' that would double when the query is set
                // back. For example, "?a=1" becomes "a=1", and the request then carries
                // "a=1&rid=5".
                if (originalQuery.Length > 0 && originalQuery.StartsWith("?"))
                {
                    originalQuery = originalQuery.Substring(1);
                }

                while (!_transportCts.Token.IsCancellationRequested)
                {
                    TimeoutCts = new CancellationTokenSource(ReceiverTimeout);

                    byte[] payload;

                    try
                    {
                        // disposeHandler is false, so the shared handler outlives each short-lived
                        // client.
                        using (var client = new HttpClient(_pollHandler, false))
                        {
                            string getUrl = originalQuery;
                            if (getUrl.Length > 0)
                            {
                                getUrl += "&";
                            }
                            getUrl += $"rid={RequestId}";
                            uriBuilder.Query = getUrl;
                            Log.Debug(_logContext, $"ConnectionId {_connectionId}: Poll request {uriBuilder.Uri}");
                            var request = new HttpRequestMessage(HttpMethod.Get, uriBuilder.Uri);
                            HttpResponseMessage response;
                            // The GET ends on a transport stop, a non-graceful stop or the
                            // per-poll timeout.
                            using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(_transportCts.Token, TimeoutCts.Token, _nonGracefulStopCts.Token))
                            {
                                response = await client.SendAsync(request, linkedCts.Token).ConfigureAwait(false);
                            }

                            // A non-success status throws into the outer catch, which ends the
                            // loop with a TransportException unless a non-graceful stop is under
                            // way.
                            response.EnsureSuccessStatusCode();
                            // Receiving is raised for every successful response, including empty
                            // ones.
                            InvokeReceiving();

                            Log.Debug(_logContext, "ConnectionId " + _connectionId + ": Successful poll response");

                            if (response.Content.Headers.ContentLength == 0)
                            {
                                // no content response means there were no payloads in this response, most likely a result of long poll timeout in the server
                                IncrementRequestId();
                                continue;
                            }

                            payload = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        }

                    }
                    catch (OperationCanceledException operationCanceledException) when (TimeoutCts.IsCancellationRequested && !_transportCts.IsCancellationRequested)
                    {
                        Log.Debug(_logContext, "ConnectionId " + _connectionId + ": Polling cancelled by timeout");
                        continue;
                    }

                    // PayloadToMessages is an iterator, so frames are decoded one at a time as the
                    // foreach advances.
                    var messages = PayloadToMessages(payload);
                    foreach (var message in messages)
                    {
                        // A close frame completes the writer and exits without advancing rid.
                        // Frames after it in the same body are not read, and the finally block
                        // stops SendLoop.
                        if (message.FrameType == PayloadFrameType.Close)
                        {
                            Log.Info(_logContext, "ConnectionId " + _connectionId + ": Polling closed by the server. Close status " + message.Reason);
                            _channel.Writer.Complete();
                            return;
                        }

                        try
                        {
                            // After a stop, any remaining frames in this body are dropped instead
                            // of written.
                            if (!_transportCts.Token.IsCancellationRequested)
                            {
                                Log.Debug(_logContext,
                                    $"ConnectionId {_connectionId}: Writing message to channel, Payload size: {message.Payload.Length}");
                                await _channel.Writer.WritePayloadAsync(
                                        message.Payload,
                                        _logContext,
                                        _transportCts.Token)
                                    .ConfigureAwait(false);
                            }
                        }
                        catch (OperationCanceledException)
                        {
                            Log.Debug(_logContext, "ConnectionId " + _connectionId + ": Canceled writing message to channel");
                        }
                    }

                    // Advances only after the whole body has been handled.
                    IncrementRequestId();
                }
            }
            catch (OperationCanceledException)
            {
                Log.Debug(_logContext, "ConnectionId " + _connectionId + ": Poll loop cancelled");
                return;
            }
            catch (Exception e)
            {
                // A failure after a non-graceful stop ends the loop quietly. Any other failure
                // faults Running with a TransportException.
                if (!_nonGracefulStopCts.IsCancellationRequested)
                {
                    Log.Error(_logContext, "ConnectionId " + _connectionId + ": Poll loop failed", e);
                    throw new TransportException("Poll loop failed", e);
                }
                else
                {
                    return;
                }
            }
            finally
            {
                Log.Debug(_logContext, "ConnectionId " + _connectionId + ": Poll loop stopped");

                // Ends SendLoop as well, whichever way this loop exits.
                _transportCts.Cancel();
            }
        }

        private void IncrementRequestId()
        {
            RequestId++;
            // Saved after every increment so a new transport with the same context resumes from
            // here.
            _context.SetValue(RequestIdKey, RequestId);
        }

        private async Task SendLoop(Uri sendUri)
        {
            Log.Debug(_logContext, $"ConnectionId {_connectionId}: Send loop started. Url: {sendUri}");

            // Holds the current batch until its outcome is known, so each catch block can settle
            // the jobs still pending.
            IList<Job<byte[]>> messages = new List<Job<byte[]>>();

            try
            {
                // The loop ends normally once the writer is completed and the channel is empty.
                // Cancelling _transportCts ends the wait with OperationCanceledException.
                while (await _channel.Reader.WaitToReadAsync().AsTask().WithCancellation(_logContext, _transportCts.Token).ConfigureAwait(false))
                {
                    // drain the channel
                    while (!_transportCts.Token.IsCancellationRequested && _channel.Reader.TryRead(out var message))
                    {
                        messages.Add(message);
                    }

                    // Happens when _transportCts is already cancelled, because the drain loop then
                    // reads nothing.
                    if (messages.Count == 0)
                    {
                        Log.Debug(_logContext, "ConnectionId " + _connectionId + ": No messages in batch to send");
                        continue;
                    }

                    Log.Debug(_logContext, $"ConnectionId {_connectionId}: Sending {messages.Count} message(s) to the server");

                    var payload = MessagesToPayload(messages);
                    var content = new ByteArrayContent(payload);
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                    var request = new HttpRequestMessage(HttpMethod.Post, sendUri) { Content = content };

                    using (var client = new HttpClient(_sendHandler, false))
                    {
                        // The POST watches only the non-graceful token, so a graceful stop lets
                        // the current batch finish.
                        var response = await client.SendAsync(request, _nonGracefulStopCts.Token).ConfigureAwait(false);
                        response.EnsureSuccessStatusCode();
                        Log.Debug(_logContext, "ConnectionId " + _connectionId + ": Message(s) sent successfully");

                        // Jobs complete only after the server returns a success status for the
                        // whole batch.
                        foreach (var message in messages)
                        {
                            message.TryComplete();
                        }

                        messages.Clear();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Pending jobs are cancelled, not resent.
                foreach (var message in messages)
                {
                    message.TryCancel();
                }
                Log.Debug(_logContext, "ConnectionId " + _connectionId + ": Send loop canceled");
            }
            catch (Exception e)
            {
                Log.Error(_logContext, "ConnectionId " + _connectionId + ": Error while sending message(s)", e);
                var exception = new TransportException("Send failed", e);

                foreach (var message in messages)
                {
                    // Every job in the batch fails with the same exception. After a non-graceful
                    // stop the exception is not rethrown.
                    message.TryFail(exception);
                }

                if (!_nonGracefulStopCts.IsCancellationRequested)
                {
                    throw exception;
                }
            }
            finally
            {
                _transportCts.Cancel();
            }

            Log.Debug(_logContext, "ConnectionId " + _connectionId + ": Send loop stopped");
        }

        /// <summary>
        /// Writes each job as an 8-byte header followed by its payload. The header is a 4-byte
        /// frame type 1 and a 4-byte length, both big-endian. For example, a 3-byte payload gives
        /// 00 00 00 01 00 00 00 03 and then its 3 bytes, 11 bytes in all.
        /// </summary>
        private static byte[] MessagesToPayload(IEnumerable<Job<byte[]>> messages)
        {
            var r = new byte[messages.Sum(message => message.Payload.Length + 8)];
            var o = 0;
            foreach (var m in messages)
            {
                // The first three bytes of the type field stay zero from allocation, so only the
                // low byte is set.
                r[o + 3] = 1; // binary
                {
                    o += 4;
                    var b = BitConverter.GetBytes(m.Payload.Length);
                    if (BitConverter.IsLittleEndian)
                    {
                        // BitConverter uses machine byte order, so on little-endian hosts the
                        // length is reversed to be big-endian.
                        Array.Reverse(b); //so we always have big endian
                    }

                    Buffer.BlockCopy(b, 0, r, o, b.Length);
                    o += b.Length;
                }
                Buffer.BlockCopy(m.Payload, 0, r, o, m.Payload.Length);
                o += m.Payload.Length;
            }
            return r;
        }

        /// <summary>
        /// Decodes the same 8-byte-header framing as MessagesToPayload, yielding binary and close
        /// frames one at a time.
        /// </summary>
        private static IEnumerable<PayloadFrame> PayloadToMessages(byte[] inPayload)
        {
            var offset = 0;

            while (offset < inPayload.Length)
            {
                // A truncated header stops decoding silently, keeping the frames already yielded.
                if (offset + 8 > inPayload.Length)
                {
                    yield break;
                }

                var frameType = BitConverter.ToInt32(inPayload, offset);
                if (BitConverter.IsLittleEndian)
                {
                    // Converts the big-endian wire value to host order on little-endian machines.
                    frameType = SwapEndianness(frameType);
                }
                offset += 4;

                var length = BitConverter.ToInt32(inPayload, offset);
                if (BitConverter.IsLittleEndian)
                {
                    length = SwapEndianness(length);
                }
                offset += 4;

                // A body shorter than its stated length also ends decoding.
                if (offset + length > inPayload.Length)
                {
                    yield break;
                }

                if (frameType == (int)PayloadFrameType.Close)
                {
                    // A close frame's body is read as a UTF-8 reason text.
                    var text = System.Text.Encoding.UTF8.GetString(inPayload, offset, length);
                    offset += length;

                    yield return new PayloadFrame
                    {
                        FrameType = PayloadFrameType.Close,
                        Reason = text
                    };
                    continue;
                }

                // Frames of any other type are skipped by their length.
                if (frameType != (int)PayloadFrameType.Binary)
                {
                    offset += length;
                    continue;
                }

                var arr = new byte[length];
                Buffer.BlockCopy(inPayload, offset, arr, 0, arr.Length);
                offset += length;

                yield return new PayloadFrame
                {
                    FrameType = PayloadFrameType.Binary,
                    Payload = arr
                };
            }
        }

        private static int SwapEndianness(int value)
        {
            // Reverses the four bytes. For example, 0x00000003 becomes 0x03000000. Masking each
            // shifted part with 0xFF keeps sign extension out of the result.
            return ((value & 0xff) << 24) | ((value >> 8 & 0xff) << 16) | ((value >> 16 & 0xFF) << 8) | ((value >> 24 & 0xFF));
        }

        /// <summary>
        /// Uses the cached value if set. Otherwise it reads getPollingTimeoutMs from this
        /// transport's settings entry, and falls back to 10000 ms when the entry or key is missing.
        /// </summary>
        private int GetReceiverTimeoutInterval()
        {
            if (_receiverTimeout > 0)
            {
                return _receiverTimeout;
            }

            var transportSettings = GetTransportSettings();
            var timeout = DefaultPollingTimeoutMs;

            if (transportSettings == null)
            {
                return timeout;
            }

            if (!transportSettings.parameters.TryGetValue(PollingTimeoutMsKey, out object _timeout))
            {
                return timeout;
            }

            try
            {
                // A value that cannot be converted keeps the 10000 ms default.
                timeout = Convert.ToInt32(_timeout);
            }
            catch (Exception)
            {
            }

            return timeout;
        }
    }
}
