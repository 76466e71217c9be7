/*
 * Speaks the web socket framing over a stream through the WebSockets library's frame reader and
 * writer. ReceiveAsync pulls frames one at a time, answers pings on the spot and hands out a data
 * frame's payload over as many calls as the buffer size needs. Every write, from callers, pong
 * replies and the keep-alive loop, goes through SendFrameAsync and its lock, and a transport error
 * on either path moves the state to Aborted.
 */
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WebSockets.Core;
using WebSockets.Sockets;
using Frame = WebSockets.Frame;
using FrameOpCode = WebSockets.FrameOpCode;

namespace Nucleus.WebSockets
{
    /// <summary>
    /// A web socket whose messages may be sent and received compressed: the RSV1 bit of
    /// permessage-deflate is set and reported, while the deflating itself is left to the caller.
    /// Pings are answered while a receive runs.
    /// </summary>
    public sealed class ExtWebSocket : IDisposable
    {
        private readonly Stream _stream;
        private readonly bool _deflateNegotiated;
        private readonly FrameReader _reader = new FrameReader();
        private readonly FrameWriter _writer;
        /// <summary>
        /// Lets only one frame be written at a time, so pongs, keep-alive pings and caller sends
        /// never mix their bytes on the stream.
        /// </summary>
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);
        private readonly CancellationTokenSource _disposeCts = new CancellationTokenSource();
        /// <summary>
        /// Volatile because the keep-alive loop may read it from another thread.
        /// </summary>
        private volatile WebSocketState _state = WebSocketState.Open;
        /// <summary>
        /// The data frame whose payload is being handed out; null means the next receive reads a
        /// new frame.
        /// </summary>
        private Frame _frame;
        private int _frameOffset;
        /// <summary>
        /// Set from a message's first frame and kept for its continuation frames, which carry no
        /// type or RSV1 of their own.
        /// </summary>
        private WebSocketMessageType _receivingType;
        private bool _receivingCompressed;
        /// <summary>
        /// True after a send that didn't end its message, so the next send becomes a continuation
        /// frame.
        /// </summary>
        private bool _sendingMessage;

        internal ExtWebSocket(Stream stream, bool isServer, string subProtocol, bool deflateNegotiated, TimeSpan keepAliveInterval)
        {
            _stream = stream;
            _deflateNegotiated = deflateNegotiated;
            _writer = new FrameWriter {IsClient = !isServer};
            SubProtocol = subProtocol;
            // The loop is started without being awaited, and only for a positive interval; it runs
            // until disposal or a failed send.
            if (keepAliveInterval > TimeSpan.Zero)
                _ = KeepAlive(keepAliveInterval);
        }

        public string SubProtocol { get; }

        public WebSocketState State => _state;

        /// <summary>
        /// Returns at most buffer.Count bytes of the current message; a close frame is returned
        /// as a Close result with its status.
        /// </summary>
        public async Task<ExtWebSocketReceiveResult> ReceiveAsync(ArraySegment<byte> buffer, CancellationToken cancellationToken)
        {
            try
            {
                // Control frames are handled inside the loop, so it keeps reading until a data
                // frame is held or a close arrives.
                while (_frame == null)
                {
                    var frame = await _reader.ReadFrameAsync(_stream, cancellationToken).ConfigureAwait(false);
                    // RSV1 is accepted only on a text or binary frame once deflate was negotiated,
                    // so it is refused on continuation and control frames alike.
                    if (frame.Rsv1 && (!_deflateNegotiated || frame.OpCode != FrameOpCode.Text && frame.OpCode != FrameOpCode.Binary))
                        throw new WebSocketException(WebSocketError.Faulted, "RSV1 set on a frame that can't be compressed");

                    switch (frame.OpCode)
                    {
                        case FrameOpCode.Ping:
                            // The pong echoes the ping's payload and is written under the caller's
                            // token.
                            await SendFrameAsync(new Frame {Fin = true, OpCode = FrameOpCode.Pong, Payload = frame.Payload}, cancellationToken).ConfigureAwait(false);
                            break;
                        case FrameOpCode.Pong:
                            break;
                        case FrameOpCode.Close:
                            // If our own close went out first, the handshake is now done;
                            // otherwise the close is only received, and this side may still send.
                            _state = _state == WebSocketState.CloseSent ? WebSocketState.Closed : WebSocketState.CloseReceived;
                            // A close frame without a status reads as Empty.
                            var status = frame.CloseStatus.HasValue ? (WebSocketCloseStatus) (int) frame.CloseStatus.Value : WebSocketCloseStatus.Empty;
                            var description = Encoding.UTF8.GetString(frame.Payload.Array, frame.Payload.Offset, frame.Payload.Count);
                            return new ExtWebSocketReceiveResult(0, WebSocketMessageType.Close, true, status, description, false);
                        default:
                            // Continuation frames keep the type and compression flag of the
                            // message's first frame.
                            if (frame.OpCode != FrameOpCode.Continuation)
                            {
                                _receivingType = frame.OpCode == FrameOpCode.Text ? WebSocketMessageType.Text : WebSocketMessageType.Binary;
                                _receivingCompressed = frame.Rsv1;
                            }
                            _frame = frame;
                            _frameOffset = 0;
                            break;
                    }
                }

                // Copies whatever fits. For example, a 10-byte payload read with a 4-byte buffer
                // returns 4, 4 and 2 bytes over three calls, and only the third can end the
                // message, and only if the frame has Fin set.
                var count = Math.Min(buffer.Count, _frame.Payload.Count - _frameOffset);
                Array.Copy(_frame.Payload.Array, _frame.Payload.Offset + _frameOffset, buffer.Array, buffer.Offset, count);
                _frameOffset += count;
                var endOfMessage = _frame.Fin && _frameOffset == _frame.Payload.Count;
                // Dropping the used-up frame makes the next call read a fresh one; an empty
                // payload is used up at once and returns a count of zero.
                if (_frameOffset == _frame.Payload.Count)
                    _frame = null;
                return new ExtWebSocketReceiveResult(count, _receivingType, endOfMessage, null, null, _receivingCompressed);
            }
            catch (global::WebSockets.WebSocketException e)
            {
                // Library protocol errors map to Faulted and transport errors to
                // ConnectionClosedPrematurely; each one marks the socket Aborted before the
                // rethrow.
                throw Abort(new WebSocketException(WebSocketError.Faulted, e.Message, e));
            }
            catch (CustomSocketException e)
            {
                throw Abort(new WebSocketException(WebSocketError.ConnectionClosedPrematurely, e.Message, e));
            }
            catch (IOException e)
            {
                throw Abort(new WebSocketException(WebSocketError.ConnectionClosedPrematurely, e.Message, e));
            }
        }

        public Task SendAsync(ArraySegment<byte> buffer, WebSocketMessageType messageType, bool endOfMessage, bool compressed, CancellationToken cancellationToken)
        {
            // Sending is still allowed after the other side's close, until our own close goes out.
            if (_state != WebSocketState.Open && _state != WebSocketState.CloseReceived)
                throw new WebSocketException(WebSocketError.InvalidState, "Web socket can't send in state " + _state);
            if (compressed && !_deflateNegotiated)
                throw new InvalidOperationException("permessage-deflate was not negotiated");

            // Only the first frame of a message takes the type and RSV1. For example, sending a
            // piece with endOfMessage false and then one with true gives a Text or Binary frame
            // followed by a Continuation frame with Fin; the second frame ignores messageType and
            // compressed.
            var frame = new Frame
            {
                Fin = endOfMessage,
                OpCode = _sendingMessage ? FrameOpCode.Continuation : messageType == WebSocketMessageType.Text ? FrameOpCode.Text : FrameOpCode.Binary,
                Rsv1 = compressed && !_sendingMessage,
                Payload = buffer
            };
            _sendingMessage = !endOfMessage;
            return SendFrameAsync(frame, cancellationToken);
        }

        /// <summary>
        /// Sends the close frame once; receiving goes on until the other side's close arrives.
        /// </summary>
        public async Task CloseOutputAsync(WebSocketCloseStatus closeStatus, string statusDescription, CancellationToken cancellationToken)
        {
            // Repeated or late calls do nothing, including calls after an abort.
            if (_state == WebSocketState.CloseSent || _state == WebSocketState.Closed || _state == WebSocketState.Aborted)
                return;

            var reason = new ArraySegment<byte>(Encoding.UTF8.GetBytes(statusDescription ?? string.Empty));
            await SendFrameAsync(FrameHelper.MakeCloseFrame((global::WebSockets.WebSocketCloseStatus) (int) closeStatus, reason, true), cancellationToken).ConfigureAwait(false);
            // Becomes Closed when the other side's close had already arrived, and CloseSent
            // otherwise.
            _state = _state == WebSocketState.CloseReceived ? WebSocketState.Closed : WebSocketState.CloseSent;
        }

        public void Dispose()
        {
            // A socket that finished its close handshake stays Closed; any other state becomes
            // Aborted.
            if (_state != WebSocketState.Closed)
                _state = WebSocketState.Aborted;
            _disposeCts.Cancel();
            _stream.Dispose();
            _writer.Dispose();
        }

        private async Task SendFrameAsync(Frame frame, CancellationToken cancellationToken)
        {
            // The lock is taken outside the try, so a cancelled wait skips the finally and never
            // releases a lock it didn't get.
            await _sendLock.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                await _writer.WriteFrameAsync(_stream, frame, cancellationToken).ConfigureAwait(false);
            }
            catch (global::WebSockets.WebSocketException e)
            {
                // A library error while writing maps to Faulted but, unlike an IOException, leaves
                // the state as it was.
                throw new WebSocketException(WebSocketError.Faulted, e.Message, e);
            }
            catch (IOException e)
            {
                throw Abort(new WebSocketException(WebSocketError.ConnectionClosedPrematurely, e.Message, e));
            }
            finally
            {
                _sendLock.Release();
            }
        }

        private async Task KeepAlive(TimeSpan interval)
        {
            try
            {
                while (true)
                {
                    // Pings are sent only while the socket is Open; in any other state the loop
                    // keeps waiting without sending.
                    await Task.Delay(interval, _disposeCts.Token).ConfigureAwait(false);
                    if (_state == WebSocketState.Open)
                        await SendFrameAsync(new Frame {Fin = true, OpCode = FrameOpCode.Ping, Payload = new ArraySegment<byte>(new byte[0])}, _disposeCts.Token).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
                // The next receive or send reports what went wrong with the connection.
            }
        }

        private Exception Abort(Exception exception)
        {
            // Marks the socket Aborted and hands the exception back, so callers can throw it in
            // one expression.
            _state = WebSocketState.Aborted;
            return exception;
        }
    }
}
