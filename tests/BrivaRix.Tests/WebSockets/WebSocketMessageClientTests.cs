/*
 * Tests the WebSocket message client and its HTTP layer against an in-process loopback server.
 * They cover text and long binary messages, custom handshake headers, the server's close, a proxy
 * tunnel, a final HTTP response that follows an informational one, ping timeouts and a TLS
 * certificate that is not trusted. The server side uses System.Net.WebSockets under the alias Net,
 * so its enums are compared apart from the client's own ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using WebSockets;
using WebSockets.Sockets;
using Xunit;
using Net = System.Net.WebSockets;

namespace BrivaRix.Tests.WebSockets
{
    public class WebSocketMessageClientTests
    {
        /// <summary>
        /// Bounds each wait on an event, so an event that never comes fails the test instead of
        /// hanging it.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private static readonly Dictionary<string, string> NoHeaders = new Dictionary<string, string>();

        [Fact]
        public async Task SendsAndReceivesMessagesAndAnswersTheServersClose()
        {
            using var server = new LoopbackWebSocketServer();
            var client = WebSocketMessageClientFactory.CreateWebSocketMessageClient();
            // TrySetResult keeps the first event and does not throw on later ones.
            var received = new TaskCompletionSource<WebSocketMessage>();
            var closed = new TaskCompletionSource<WebSocketConnectionClosedEventArgs>();
            client.MessageReceived += (_, message) => received.TrySetResult(message);
            client.ConnectionClosed += (_, e) => closed.TrySetResult(e);

            // The server starts accepting before the client connects, since ConnectAsync waits for
            // the server's handshake reply.
            var accepted = server.AcceptAsync();
            await client.ConnectAsync(server.Uri, new Dictionary<string, string> {["X-Client"] = "test"});
            var serverSocket = await accepted;
            Assert.Contains("X-Client: test", server.HandshakeRequest);

            await client.SendMessageAsync(WebSocketMessage.TextMessage("hello"));
            Assert.Equal("hello", await LoopbackWebSocketServer.ReceiveTextAsync(serverSocket));

            // Longer than 65535 bytes, so the frame carries a 64-bit length.
            var payload = new byte[70000];
            // A nonzero last byte shows the end of the payload was not lost.
            payload[69999] = 7;
            await serverSocket.SendAsync(payload, Net.WebSocketMessageType.Binary, true, default);
            var message = await received.Task.WaitAsync(Wait);
            Assert.Equal(WebSocketMessageType.Binary, message.Type);
            Assert.Equal(70000, message.BinaryPayload.Count);
            // The payload is an ArraySegment, so byte 69999 is read relative to its Offset.
            Assert.Equal(7, message.BinaryPayload.Array[message.BinaryPayload.Offset + 69999]);

            // The server sends its close frame without waiting. The client must report that it
            // received a closing handshake and reply with its own close frame, which is read
            // below.
            await serverSocket.CloseOutputAsync(Net.WebSocketCloseStatus.NormalClosure, "bye", default);
            var closedArgs = await closed.Task.WaitAsync(Wait);
            Assert.Equal(CloseReason.ClosingHandshakeReceived, closedArgs.Reason);
            Assert.Equal(WebSocketCloseStatus.NormalClosure, closedArgs.CloseMessage.CloseStatus);
            Assert.Equal("bye", closedArgs.CloseMessage.GetReasonText());
            var answer = await serverSocket.ReceiveAsync(new byte[16], default);
            Assert.Equal(Net.WebSocketMessageType.Close, answer.MessageType);
            Assert.False(client.IsConnected);
        }

        [Fact]
        public async Task ConnectsWhenTheServersConnectionHeaderListsMoreTokensThanUpgrade()
        {
            using var server = new LoopbackWebSocketServer();
            var client = WebSocketMessageClientFactory.CreateWebSocketMessageClient();

            // The Connection header lists keep-alive besides Upgrade, and the client must still
            // accept the handshake.
            var accepted = server.AcceptAsync(connection: "Upgrade, keep-alive");
            await client.ConnectAsync(server.Uri, NoHeaders);
            using var serverSocket = await accepted;

            Assert.True(client.IsConnected);
            await client.SendMessageAsync(WebSocketMessage.TextMessage("hello"));
            Assert.Equal("hello", await LoopbackWebSocketServer.ReceiveTextAsync(serverSocket));
            client.Close();
        }

        [Fact]
        public async Task TunnelsThroughTheProxyAndClosesGracefully()
        {
            using var server = new LoopbackWebSocketServer();
            // The proxy is the loopback server itself, so it sees the CONNECT request and then the
            // handshake on the same stream.
            var client = WebSocketMessageClientFactory.CreateWebSocketMessageClient(new HttpProxySettings("127.0.0.1", server.Port));
            var closed = new TaskCompletionSource<WebSocketConnectionClosedEventArgs>();
            client.ConnectionClosed += (_, e) => closed.TrySetResult(e);

            var accepted = Task.Run(async () => await server.HandshakeAsync(await server.AcceptStreamAsync(true)));
            // Port 1 is never dialed directly; it appears only in the CONNECT line the proxy
            // receives.
            await client.ConnectAsync(new Uri("ws://127.0.0.1:1/chat"), NoHeaders);
            var serverSocket = await accepted;
            Assert.StartsWith("CONNECT 127.0.0.1:1 HTTP/1.1", server.ConnectRequest);
            Assert.StartsWith("GET /chat HTTP/1.1", server.HandshakeRequest);

            // The server task is started before DisconnectAsync: it receives the client's close
            // frame and then answers it, which lets the close handshake complete.
            var serverSide = Task.Run(async () =>
            {
                var result = await serverSocket.ReceiveAsync(new byte[64], default);
                await serverSocket.CloseOutputAsync(Net.WebSocketCloseStatus.NormalClosure, null, default);
                return result;
            });
            await client.DisconnectAsync(WebSocketCloseStatus.NormalClosure, "done");

            var serverResult = await serverSide.WaitAsync(Wait);
            Assert.Equal(Net.WebSocketCloseStatus.NormalClosure, serverResult.CloseStatus);
            Assert.Equal("done", serverResult.CloseStatusDescription);
            // The client started the close, so the reason is that it sent the closing handshake.
            Assert.Equal(CloseReason.ClosingHandshakeSent, (await closed.Task.WaitAsync(Wait)).Reason);
        }

        [Fact]
        public async Task KeepsTheFinalResponseThatCameInTheSameReadAsAnInformationalOne()
        {
            using var server = new LoopbackWebSocketServer();
            var serverSide = Task.Run(async () =>
            {
                // Both responses are written in one call, so they can arrive in a single read.
                // Content-Length 2 matches the body "ok".
                var bytes = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\nHTTP/1.1 200 OK\r\nContent-Length: 2\r\n\r\nok");
                await (await server.AcceptStreamAsync()).WriteAsync(bytes, 0, bytes.Length);
            });

            var request = new HttpGetRequest(new Uri($"http://127.0.0.1:{server.Port}/"));
            var responses = await new CustomHttpClient(new SocketFactory()).GetAllResponsesAsync(request, new SocketProtection[0]).WaitAsync(Wait);

            Assert.Equal("ok", responses.Last().BodyString);
            await serverSide;
        }

        [Fact]
        public async Task FailsTheConnectionWhenPingsAreNotAnswered()
        {
            using var server = new LoopbackWebSocketServer();
            // A ping every 50 ms, with the connection failed once a ping goes 150 ms unanswered.
            var settings = new WebSocketMessageClientSettings {PingInterval = TimeSpan.FromMilliseconds(50), UnansweredPingTimeout = TimeSpan.FromMilliseconds(150)};
            var client = new WebSocketMessageClient(ClientWebSocketFactory.CreateClientWebSocket, settings, new WebSocketTraits());
            var closed = new TaskCompletionSource<WebSocketConnectionClosedEventArgs>();
            client.ConnectionClosed += (_, e) => closed.TrySetResult(e);

            // The server web socket answers pings only while a receive is pending, and none is.
            var accepted = server.AcceptAsync();
            await client.ConnectAsync(server.Uri, NoHeaders);
            using var serverSocket = await accepted;

            // Waits for the ping timeout to close the connection as failed.
            var closedArgs = await closed.Task.WaitAsync(Wait);
            Assert.Equal(CloseReason.ConnectionFailed, closedArgs.Reason);
            Assert.IsType<WebSocketTimeoutException>(closedArgs.Exception);
        }

        [Fact]
        public async Task RejectsATlsServerWhoseCertificateIsNotTrusted()
        {
            using var server = new LoopbackWebSocketServer();
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using var selfSigned = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            // The certificate is valid from yesterday to tomorrow. It is reloaded from its PFX
            // export so the server's SslStream gets it together with its private key.
            using var certificate = X509CertificateLoader.LoadPkcs12(selfSigned.Export(X509ContentType.Pfx), null);
            var serverSide = Task.Run(async () =>
            {
                using var tls = new SslStream(await server.AcceptStreamAsync());
                // The server's handshake failure is ignored, since the failure the test checks is
                // on the client.
                try { await tls.AuthenticateAsServerAsync(certificate); } catch (Exception) { }
            });

            var webSocket = ClientWebSocketFactory.CreateClientWebSocket();
            var error = await Assert.ThrowsAsync<WebSocketException>(() => webSocket.ConnectAsync(new Uri($"wss://127.0.0.1:{server.Port}/ws"), NoHeaders));

            Assert.Equal(WebSocketExceptionSeverity.MustForceClose, error.Severity);
            // The certificate rejection is two inner exceptions deep. The whole chain is shown as
            // the message if the check fails.
            Assert.True(error.InnerException?.InnerException is CustomSecureSocketAuthenticationException, error.InnerException?.InnerException?.ToString());
            // After the rejection the client socket must already be closed.
            Assert.Equal(WebSocketState.Closed, webSocket.State);
            await serverSide.WaitAsync(Wait);
        }
    }
}
