namespace Slots.Common
{
    /// <summary>
    /// The store the app was installed from: its page for rating and updating the app.
    /// </summary>
    public interface IApplicationMarketplace
    {
        void OpenRatePage();

        void OpenUpdatePage();

        void OpenRateDialog();

        bool IsUpdateAvailable { get; }
    }
}
