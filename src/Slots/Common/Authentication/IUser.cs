/*
 * A marker interface with no members, used to tag user types.
 */
namespace Slots.Common.Authentication
{
    public interface IUser
    {
    }
}
