/*
 * Carries only the type string of a challenge to create.
 */
namespace Slots.Common.API.Model.Challenges
{
    public class ChallengeCreateInfo
    {
        public string type { get; set; }
    }
}
