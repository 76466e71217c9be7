namespace Slots.Common.Navigation
{
    /// <summary>
    /// Where a view stands for the back button: app-modal views (e.g. the loading overlay) get it before all
    /// the others.
    /// </summary>
    public enum NavigationMode
    {
        Regular,
        AppModal
    }
}
