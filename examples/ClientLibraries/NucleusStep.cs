// The example's second step: a Nucleus connection (025) with 027's STOMP protocol over a web socket transport that
// connects through 028's connector. Starting it connects, runs the STOMP handshake and subscribes to the endpoint's
// destination; a sent message goes to that same destination, so the server delivers it back. With individual
// delivery the send asks for a receipt, which the connection reports as delivered.
using System;
using System.Threading;
using System.Threading.Tasks;
using Nucleus;
using Nucleus.Delivery;
using Nucleus.Endpoint;
using Nucleus.Logging;
using Nucleus.Protocols.Stomp;
using Nucleus.Transports;
using Nucleus.WebSockets;
using Nucleus.WebSockets.Connectors.Standard;

namespace ClientLibraries
{
    public static class NucleusStep
    {
        public const string Destination = "/topic/nucleus";

        public static async Task<string> Run(Uri server)
        {
            var log = new LogContext("example");
            // A socket session id rather than an access token: the connection goes straight to the web socket, with no
            // authorization call first.
            var endpoint = new DefaultConnectionEndpoint(new Uri(server, "stomp").ToString(), null, "example-session", Destination, "/auth");
            var settings = new NucleusClientSettings(deliveryStrategyType: DeliveryStrategyType.Individual);
            var connection = new Connection<Message<string>>(new WebSocketTransports(log), new StompProtocolFactory(settings, new StompMessageHistory(), log), log);
            var received = new TaskCompletionSource<Message<string>>();
            var delivered = new TaskCompletionSource<string>();
            connection.MessageReceived += (_, message) => { received.TrySetResult(message); return Task.CompletedTask; };
            connection.MessageDelivered += (_, id) => delivered.TrySetResult(id);

            await connection.Start(new ConnectionRequest(endpoint, new CompressionSettings(false), TransportType.WebSocket, TransferMode.Binary, null), CancellationToken.None);
            await connection.Send(new Message<string>("Hello over Nucleus") { Id = "example-1" }, CancellationToken.None);
            var receipt = await delivered.Task;
            var echoed = await received.Task;
            await connection.Stop(graceful: true);
            return $"sent message example-1 to {Destination} (receipt for {receipt}), got back message {echoed.Id}: \"{echoed.Payload}\"; stopped";
        }

        /// <summary>
        /// Every transport is a web socket transport connecting through 028's connector.
        /// </summary>
        private sealed class WebSocketTransports : ITransportFactory, IWebSocketConnectorObserver
        {
            private readonly LogContext _log;

            public WebSocketTransports(LogContext log) => _log = log;

            public ITransport CreateTransport(TransportType preferredTransportType) =>
                new WebSocketTransport(new ClientWebSocket(new DefaultWebSocketConnector(new HttpCommunicator(), this)), _log);

            public void Error(WebSocketConnectError error, string target, Exception exception) =>
                Console.WriteLine($"Nucleus: web socket {error} error at {target}: {exception.Message}");
        }
    }
}
