// Stands in for HttpServer's automation reply body: a code and a message; field names are the JSON keys.
namespace HttpServer.AutomationApi.Response
{
    public class ResponseBase
    {
        public int code;
        public string message;
    }
}
