namespace Slots.Common
{
    /// <summary>
    /// Opens Facebook Messenger, or its store page when it is not installed.
    /// </summary>
    public interface IFacebookMessengerController
    {
        void OpenMessenger();
    }
}
