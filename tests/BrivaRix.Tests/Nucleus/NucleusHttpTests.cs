/*
 * Tests the HTTP side of the Nucleus client against an HttpListener on a free loopback port:
 * authorization by POST, the long-polling transport's poll and post cycle, and how the individual
 * delivery manager handles confirmations. RespondAsync answers one request and returns a summary
 * of it. Each test can therefore assert on the exact method, path, query and body the client sent
 * while the client call is still pending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Nucleus;
using Nucleus.Authorization;
using Nucleus.Delivery;
using Nucleus.Dto;
using Nucleus.Endpoint;
using Nucleus.Logging;
using Telrania.Serialization;
using Nucleus.Transports;
using Xunit;

namespace BrivaRix.Tests.Nucleus
{
    public class NucleusHttpTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private static readonly LogContext Log = new LogContext("test");

        /// <summary>
        /// Finds a free port by binding a TcpListener to port 0 and reading the assigned port. It
        /// then releases the port so HttpListener can register it in an explicit prefix.
        /// </summary>
        private static HttpListener StartListener(out int port)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            return listener;
        }

        private static async Task<string> RespondAsync(HttpListener listener, int status, byte[] body) =>
            await RespondAsync(await listener.GetContextAsync(), status, body);

        /// <summary>
        /// Drains the request body before replying, then returns "METHOD path?query base64body".
        /// Base64 contains no spaces, so Split(' ')[2] recovers the body exactly.
        /// </summary>
        private static async Task<string> RespondAsync(HttpListenerContext context, int status, byte[] body)
        {
            var requestBody = new MemoryStream();
            await context.Request.InputStream.CopyToAsync(requestBody);
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = body.Length;
            await context.Response.OutputStream.WriteAsync(body);
            context.Response.Close();
            return context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + Convert.ToBase64String(requestBody.ToArray());
        }

        [Fact]
        public async Task AuthorizesForASocketSessionAndTellsRejectedCredentials()
        {
            using var listener = StartListener(out var port);
            var service = new AuthorizationService(() => new HttpClient(), new JsonDtoFormatter(), Log);
            var endpoint = new DefaultConnectionEndpoint($"http://127.0.0.1:{port}/nucleus", "token-1", null, "/user/queue/events", "/auth");

            // Authorize is started first and awaited only after the listener has replied, because
            // the task cannot finish before the response arrives.
            var authorizing = service.Authorize(endpoint, CancellationToken.None);
            var request = await RespondAsync(listener, 200, Encoding.UTF8.GetBytes("{\"socketSession\":\"s-9\",\"transports\":[{\"type\":\"long-polling\"}]}"));
            var authorized = await authorizing.WaitAsync(Wait);

            Assert.StartsWith("POST /nucleus/auth ", request);
            Assert.Contains("token-1", Encoding.UTF8.GetString(Convert.FromBase64String(request.Split(' ')[2])));
            Assert.Equal("s-9", authorized.SessionId);
            // The reply carries no access token, so AccessToken stays null while SessionId comes
            // from socketSession.
            Assert.Null(authorized.AccessToken);
            Assert.Equal("long-polling", service.TransportsSettings.Single().type);

            var rejected = service.Authorize(endpoint, CancellationToken.None);
            // A 401 reply surfaces as UnauthorizedAccessException from the pending task.
            await RespondAsync(listener, 401, new byte[0]);
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => rejected.WaitAsync(Wait));
        }

        [Fact]
        public async Task LongPollingPollsAndPostsFramedPayloads()
        {
            using var listener = StartListener(out var port);
            var endpoint = new DefaultConnectionEndpoint($"http://127.0.0.1:{port}/nucleus", null, "s-1", "/user/queue/events", "/auth");
            var request = new TransportRequest(endpoint, new CompressionSettings()).WithTransportType(TransportType.HttpLongPolling);
            var toTransport = Channel.CreateUnbounded<Job<byte[]>>();
            var fromTransport = Channel.CreateUnbounded<byte[]>();
            var transport = new LongPollingTransport(new NucleusContext(), Log);

            // After Start the test sends bytes through toTransport and reads received payloads
            // from fromTransport.
            await transport.Start(request, ChannelConnection.Create(toTransport, fromTransport), TransferMode.Binary, "c-1", CancellationToken.None);

            // Frames are a 4-byte type (1 binary, 0 close) and a 4-byte length, both big-endian.
            var poll = await RespondAsync(listener, 200, new byte[] {0, 0, 0, 1, 0, 0, 0, 2, (byte) 'h', (byte) 'i'});
            // rid numbers the polls: this first poll carries rid=1 and the next one carries rid=2.
            Assert.StartsWith("GET /nucleus?transport_type=long-polling&transport_sub_protocol=&socket_session=s-1&rid=1 ", poll);
            // The reply frame is type 1 with length 2, so exactly "hi" is delivered.
            Assert.Equal("hi", Encoding.ASCII.GetString(await fromTransport.Reader.ReadAsync().AsTask().WaitAsync(Wait)));

            var job = new Job<byte[]>(Encoding.ASCII.GetBytes("yo"), CancellationToken.None);
            await toTransport.Writer.WriteAsync(job);
            // The next poll is held until the send has been posted, then answered with a close.
            HttpListenerContext heldPoll = null;
            string post = null;
            // The POST carrying "yo" and the next poll can arrive in either order. The loop
            // answers the POST and holds any poll that comes first.
            while (post == null)
            {
                var context = await listener.GetContextAsync().WaitAsync(Wait);
                if (context.Request.HttpMethod == "POST")
                    post = await RespondAsync(context, 200, new byte[0]);
                else
                    heldPoll = context;
            }
            // The send is framed the same way: type 1, length 2, then "yo".
            Assert.Equal(new byte[] {0, 0, 0, 1, 0, 0, 0, 2, (byte) 'y', (byte) 'o'}, Convert.FromBase64String(post.Split(' ')[2]));
            await job.Completion.WaitAsync(Wait);
            // If the second poll did not arrive while the loop waited for the POST, wait for it
            // now.
            heldPoll ??= await listener.GetContextAsync().WaitAsync(Wait);
            // Eight zero bytes form a close frame of type 0 and length 0.
            Assert.Contains("&rid=2 ", await RespondAsync(heldPoll, 200, new byte[] {0, 0, 0, 0, 0, 0, 0, 0}));

            // The close frame completes the channel without an error, and the transport stops.
            await fromTransport.Reader.Completion.WaitAsync(Wait);
            await transport.Stop(graceful: true).WaitAsync(Wait);
        }

        private sealed class Observer : IDeliveryObserver
        {
            public readonly List<DeliveryErrorReason> Errors = new List<DeliveryErrorReason>();
            public void DeliveryError(DeliveryErrorReason reason, string message = null, Exception e = null) => Errors.Add(reason);
            public void Terminated(string message = null, Exception e = null) { }
        }

        [Fact]
        public void IndividualDeliveryReportsAConfirmationOutOfOrderAndCompletesUpToIt()
        {
            var observer = new Observer();
            var manager = DefaultDeliveryManagerFactory.Create<string>(DeliveryStrategyType.Individual, observer, Log);
            // Three tasks are created in the order a, b, c.
            var tasks = new[] {"a", "b", "c"}.Select(payload => manager.CreateTask(new Message<string>(payload), CancellationToken.None)).ToArray();

            manager.ConfirmDelivery(tasks[0].Id);
            Assert.True(tasks[0].Task.IsCompletedSuccessfully);
            Assert.Empty(observer.Errors);

            // Confirming c while b is still pending reports WrongOrder once, and it also completes
            // b, so nothing is left undelivered.
            manager.ConfirmDelivery(tasks[2].Id);
            Assert.Equal(new[] {DeliveryErrorReason.WrongOrder}, observer.Errors);
            Assert.True(tasks[1].Task.IsCompletedSuccessfully && tasks[2].Task.IsCompletedSuccessfully);
            Assert.Empty(manager.GetUndelivered());
        }
    }
}
