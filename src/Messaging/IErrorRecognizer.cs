namespace Messaging
{
    /// <summary>
    /// Decides whether a connect error needs handling outside the messaging library (for example
    /// a new sign-in) and with which exception.
    /// </summary>
    public interface IErrorRecognizer
    {
        CategorizeResult Categorize(MessagingException exception);
    }
}
