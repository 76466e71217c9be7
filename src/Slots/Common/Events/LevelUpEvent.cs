namespace Slots.Common.Events
{
    /// <summary>
    /// Sent when the player reaches a new level.
    /// </summary>
    public class LevelUpEvent
    {
    }
}
