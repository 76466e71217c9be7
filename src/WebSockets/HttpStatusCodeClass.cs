namespace WebSockets
{
    /// <summary>
    /// The first digit of an HTTP status code.
    /// </summary>
    public enum HttpStatusCodeClass
    {
        Informational = 1,
        Successful = 2,
        Redirection = 3,
        ClientError = 4,
        InternalServerError = 5
    }
}
