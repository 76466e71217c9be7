namespace Slots.Android.Common.Badges
{
    /// <summary>
    /// The app icon's badge: one more for each notification shown, back to zero when the app comes to the front.
    /// </summary>
    public interface IBadgeService
    {
        void IncrementBadgeCount();

        void ResetBadgeCount();
    }
}
