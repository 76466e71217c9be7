namespace ZALVETIA.Common.Model.Challenges.Event.Custom
{
    /// <summary>
    /// Event wich triggers when try to open Challenge details
    /// </summary>
    public class OpenCustomChallengeInfoEvent
    {
    }
}
