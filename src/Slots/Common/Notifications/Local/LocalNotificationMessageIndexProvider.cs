namespace Slots.Common.Notifications.Local
{
    /// <summary>
    /// Picks which of a reminder's texts is shown: the one after the last shown, wrapping round.
    /// </summary>
    public class LocalNotificationMessageIndexProvider
    {
        /// <summary>prevIndex is -1 when none was shown yet, which gives the first text.</summary>
        public int GetNextIndex(LocalNotificationMessage message, int prevIndex)
        {
            var next = prevIndex + 1;
            return next >= 0 && next < message.Messages.Length ? next : 0;
        }
    }
}
