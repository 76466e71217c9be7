/*
 * Runs a throwaway HTTP server for tests. The constructor picks a free loopback port, starts the
 * listener and launches Serve on the thread pool. Serve handles one request at a time and records
 * each in Requests before the handler runs. The Reply helpers only set the status, content type
 * and body, because Serve always closes the response afterwards. Dispose closes the listener,
 * which makes the pending accept throw and ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace BrivaRix.Tests.OneConnect
{
    /// <summary>
    /// An HTTP listener on 127.0.0.1 for tests: each request is logged as "METHOD /path?query" and
    /// answered by the handler.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Action<HttpListenerContext> _handler;
        public readonly string Url;
        public readonly List<string> Requests = new List<string>();

        public LoopbackServer(Action<HttpListenerContext> handler)
        {
            _handler = handler;
            // Port 0 lets the OS choose a free port; the probe is stopped so HttpListener can take
            // that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}";
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            Task.Run(Serve);
        }

        public static void Reply(HttpListenerContext context, int status, string body, string contentType = "application/json")
        {
            Reply(context, status, Encoding.UTF8.GetBytes(body), contentType);
        }

        public static void Reply(HttpListenerContext context, int status, byte[] body, string contentType = "application/octet-stream")
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            // A HEAD reply keeps the full body's Content-Length but sends no bytes.
            if (context.Request.HttpMethod != "HEAD")
                context.Response.OutputStream.Write(body, 0, body.Length);
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                // Requests is locked because Serve appends from a background task while tests read
                // the list.
                lock (Requests)
                    Requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                try
                {
                    _handler(context);
                }
                catch (Exception)
                {
                    // A throwing handler becomes a 500, and the finally still closes the response
                    // so the client is not left waiting.
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
