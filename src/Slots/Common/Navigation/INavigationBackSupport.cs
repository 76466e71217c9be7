namespace Slots.Common.Navigation
{
    /// <summary>
    /// Something that reacts to the device's back button.
    /// </summary>
    public interface INavigationBackSupport
    {
        /// <summary>
        /// True when the back press was handled here.
        /// </summary>
        bool OnNavigateBack();
    }
}
