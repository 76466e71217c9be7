// Stands in for HttpServer's request context: the query of one HttpListener request and its JSON answer.
using System.Collections.Generic;
using System.Text;
using HttpServer.Response;
using Newtonsoft.Json;

namespace HttpServer
{
    internal class TestContext : ITestContext
    {
        private readonly System.Net.HttpListenerContext _http;

        public TestContext(System.Net.HttpListenerContext http)
        {
            _http = http;
            var query = new Dictionary<string, string>();
            var parameters = http.Request.QueryString;
            foreach (string name in parameters.AllKeys)
            {
                if (name != null)
                    query[name] = parameters[name];
            }
            Query = query;
        }

        public IReadOnlyDictionary<string, string> Query { get; }

        public void SendAsJson(object response, int statusCode)
        {
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(response));
            var answer = _http.Response;
            answer.StatusCode = statusCode;
            answer.ContentType = "application/json; charset=utf-8";
            answer.ContentLength64 = body.Length;
            answer.OutputStream.Write(body, 0, body.Length);
            answer.Close();
        }
    }
}
