/*
 * Declares no members, so an instance carries no data.
 */
namespace Slots.Common.API.Model.Challenges
{
    public class ChallengeStatusDto
    {
    }
}
