/*
 * The challenge types; Undefined comes first, so it is 0 and the default value.
 */
namespace Slots.Common.API.Model.Challenges
{
    public enum ChallengeType
    {
        Undefined,
        UnSp,
    }
}
