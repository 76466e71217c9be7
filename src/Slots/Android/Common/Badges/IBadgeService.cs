namespace Slots.Android.Common.Badges
{
    public interface IBadgeService
    {
        void IncrementBadgeCount();

        void ResetBadgeCount();
    }
}
