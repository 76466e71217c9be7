/*
 * Runs an HttpListener on a free loopback port and serves it from a background loop started in the
 * constructor. Each request is read fully into a Received, added to Requests under a lock, passed
 * to the test's handler, and answered with the handler's Reply. Dispose closes the listener, which
 * ends the loop. Tests read Requests after their calls have returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace BrivaRix.Tests.ClientLibraries
{
    /// <summary>
    /// An HTTP server on a free 127.0.0.1 port: records every request and answers with the reply the test's handler picks.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        public sealed class Received
        {
            public string Method, PathAndQuery, Body;
            public NameValueCollection Headers;
        }

        public sealed class Reply
        {
            public int Status = 200;
            public string Body = "";
            /// <summary>
            /// Extra response headers; each one is written over any value the listener already set.
            /// </summary>
            public Dictionary<string, string> Headers = new Dictionary<string, string>();
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<Received, Reply> _handler;
        /// <summary>
        /// The serving loop fills this list under lock(Requests), and tests read it after their
        /// calls have completed.
        /// </summary>
        public readonly List<Received> Requests = new List<Received>();
        public readonly string Url;

        public LoopbackServer(Func<Received, Reply> handler)
        {
            _handler = handler;
            // The URL ends with a slash, as HttpListener prefixes require, and tests append paths
            // to it.
            Url = $"http://127.0.0.1:{FreePort()}/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // Not awaited, so the loop runs in the background until the listener stops.
            Task.Run(ServeAsync);
        }

        public static Reply Json(string body, int status = 200) => new Reply { Status = status, Body = body };

        public static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContextAsync throws once Dispose closes the listener, and returning here ends
                // the loop.
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }

                var received = new Received
                {
                    Method = context.Request.HttpMethod,
                    PathAndQuery = context.Request.Url.PathAndQuery,
                    Headers = context.Request.Headers,
                    Body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd()
                };
                Reply reply;
                lock (Requests) Requests.Add(received);
                // A handler that throws is answered with 599 and the exception message, so the
                // client still gets a reply.
                try { reply = _handler(received); }
                catch (Exception e) { reply = new Reply { Status = 599, Body = e.Message }; }

                context.Response.StatusCode = reply.Status;
                foreach (var header in reply.Headers) context.Response.Headers[header.Key] = header.Value;
                var bytes = Encoding.UTF8.GetBytes(reply.Body);
                // Every reply is labeled application/json, whatever its body holds.
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Close sends the response and releases the connection.
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }
}
