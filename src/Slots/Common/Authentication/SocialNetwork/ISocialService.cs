/*
 * An empty interface; implementers take on no members from it.
 */
namespace Slots.Common.Authentication.SocialNetwork
{
    public interface ISocialService
    {
    }
}
