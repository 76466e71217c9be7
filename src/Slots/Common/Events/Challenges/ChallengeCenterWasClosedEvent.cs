namespace Slots.Common.Events.Challenges
{
    /// <summary>
    /// Sent when the player leaves the challenge center; the challenge indicator goes back to its
    /// unpressed look.
    /// </summary>
    public class ChallengeCenterWasClosedEvent
    {
    }
}
