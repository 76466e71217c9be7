/*
 * A message whose two flags, both false by default, say which infinity-challenge view to open.
 */
namespace ZALVETIA.Common.Managers.Challenges.Event
{
    public class OpenInfinityChallengeFeatureEvent
    {
        public bool OpenMap { get; set; } = false;
        public bool OpenActiveBoard { get; set; } = false;
    }
}
