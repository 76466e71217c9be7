// Stands in for Com.Facebook.LoggingBehavior: what the Facebook SDK logs.
namespace Com.Facebook
{
    public enum LoggingBehavior
    {
        AppEvents,
        Cache,
        DeveloperErrors,
        GraphApiDebugInfo,
        GraphApiDebugWarning,
        IncludeRawResponses,
        Requests,
    }
}
