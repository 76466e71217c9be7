namespace Slots.Common
{
    /// <summary>
    /// Opens an address in the device's browser.
    /// </summary>
    public interface IBrowser
    {
        void BrowseUri(string uri);
    }
}
