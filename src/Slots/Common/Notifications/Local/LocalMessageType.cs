namespace Slots.Common.Notifications.Local
{
    /// <summary>
    /// What a local reminder is about.
    /// </summary>
    public enum LocalMessageType
    {
        Undefined
    }
}
