// Stands in for HttpServer's request context: the query of the request and the way to answer it.
using System.Collections.Generic;

namespace HttpServer.Response
{
    public interface ITestContext
    {
        /// <summary>The query string's parameters by name.</summary>
        IReadOnlyDictionary<string, string> Query { get; }

        /// <summary>Answers with the object serialized to JSON and the given status code.</summary>
        void SendAsJson(object response, int statusCode);
    }
}
