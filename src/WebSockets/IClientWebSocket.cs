/*
 * A frame-level client web socket: it connects with extra handshake headers, then sends and
 * receives frames one at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace WebSockets
{
    public interface IClientWebSocket : IDisposable
    {
        Uri RemoteUri { get; }

        WebSocketState State { get; }

        bool IsOpen { get; }

        Task ConnectAsync(Uri uri, IReadOnlyDictionary<string, string> additionalHeaders, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Returns a single frame, so a fragmented message comes in as several calls.
        /// </summary>
        Task<Frame> ReceiveFrameAsync(CancellationToken cancellationToken = default(CancellationToken));

        Task SendFrameAsync(Frame frame, CancellationToken cancellationToken = default(CancellationToken));

        Task SendMultipleFramesAsync(Frame[] frames, CancellationToken cancellationToken = default(CancellationToken), CancellationToken cancelNextFrameToken = default(CancellationToken));

        /// <summary>
        /// Matches the parameters of FrameHelper.MakeCloseFrame, which needs a status whenever a
        /// reason is given and allows at most 123 reason bytes.
        /// </summary>
        Task DisconnectAsync(WebSocketCloseStatus? closeStatus = null, ArraySegment<byte> reasonPayload = default(ArraySegment<byte>), CancellationToken cancellationToken = default(CancellationToken));

        void Close();
    }
}
