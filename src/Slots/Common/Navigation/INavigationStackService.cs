namespace Slots.Common.Navigation
{
    /// <summary>
    /// The views that want the device's back button, latest first.
    /// </summary>
    public interface INavigationStackService
    {
        void RegisterView(INavigationBackSupport view, NavigationMode mode = NavigationMode.Regular);

        void UnregisterView(INavigationBackSupport view);

        /// <summary>Hands the back press to the views, app-modal ones first and the latest first, until one
        /// handles it; false when none did.</summary>
        bool NavigateBack();
    }
}
