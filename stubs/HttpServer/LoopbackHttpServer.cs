// Stands in for HttpServer's server: answers the plugins' commands on 127.0.0.1 at the given port, on System.Net.HttpListener.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using HttpListener.Contract;
using HttpListener.Contract.HttpCommands;
using HttpServer.AutomationApi.Plugins;
using HttpServer.AutomationApi.Response;
using HttpServer.HttpCommands;

namespace HttpServer
{
    public class LoopbackHttpServer : IHttpServer
    {
        private const int NotFound = 404;
        private const int InternalProblem = 500;

        private readonly Dictionary<HttpCommand, IHttpCommandHandler> _handlers = new Dictionary<HttpCommand, IHttpCommandHandler>();
        private readonly System.Net.HttpListener _listener = new System.Net.HttpListener();

        public LoopbackHttpServer(int port)
        {
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        /// <summary>Registers the plugin's commands; the method is matched in any case ("Post" answers POST).</summary>
        public void AddPlugin(ITestPlugin plugin)
        {
            foreach (var pair in plugin.GetHandlersForRegistration())
                _handlers.Add(Key(pair.Key.Path, pair.Key.Method), pair.Value);
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private static HttpCommand Key(string path, string method)
        {
            return new HttpCommand(path, method.ToUpperInvariant());
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                System.Net.HttpListenerContext http;
                try
                {
                    http = await _listener.GetContextAsync();
                }
                catch (Exception e) when (e is System.Net.HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                _ = Task.Run(() => Answer(http));
            }
        }

        /// <summary>
        /// An unknown route answers 404; a command that throws answers 500 with the exception's message.
        /// </summary>
        private async Task Answer(System.Net.HttpListenerContext http)
        {
            var context = new TestContext(http);
            var request = http.Request;
            if (!_handlers.TryGetValue(Key(request.Url.AbsolutePath, request.HttpMethod), out var handler))
            {
                context.SendAsJson(new ResponseBase { code = NotFound, message = $"No command {request.HttpMethod} {request.Url.AbsolutePath}" }, NotFound);
                return;
            }

            try
            {
                await handler.Handle(context);
            }
            catch (Exception e)
            {
                context.SendAsJson(new ResponseBase { code = InternalProblem, message = e.Message }, InternalProblem);
            }
        }
    }
}
