/*
 * Holds one shared OK response body with code 0, reused by every handler that sends it.
 */
using HttpServer.AutomationApi.Response;

namespace AutomationApi.API
{
    class ResponseUtils
    {
        public static ResponseBase Ok = new ResponseBase
        {
            code = 0,
            message = "OK"
        };
    }
}
