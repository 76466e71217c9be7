namespace Slots.Common.Notifications.Local
{
    /// <summary>
    /// The expanded layout of a reminder: Default is the system's text view, the others name a custom layout.
    /// </summary>
    public enum CustomMessageSize
    {
        Default,
        Regular
    }
}
