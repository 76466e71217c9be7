namespace Slots.Common.API.Model.InfinityChallenge
{
    /// <summary>
    /// A mission of the infinity challenge board, as the mission popup is given it.
    /// </summary>
    public class MissionInfo
    {
    }
}
