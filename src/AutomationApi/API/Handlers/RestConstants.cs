/*
 * Named HTTP status codes for not found, client error, server error and success.
 */
namespace AutomationApi.API.Handlers
{
    class RestConstants
    {
        public const int NotFound = 404;
        public const int ExternalProblem = 400;
        public const int InternalProblem = 500;
        public const int OK = 200;
    }

}
