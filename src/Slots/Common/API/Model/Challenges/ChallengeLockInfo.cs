/*
 * Pairs a challenge type string with the number of medals it requires.
 */
namespace Slots.Common.API.Model.Challenges
{
    public class ChallengeLockInfo
    {
        public string challenge_type { get; set; }
        public int medals_required { get; set; }
    }
}
