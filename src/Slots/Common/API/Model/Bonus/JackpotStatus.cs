/*
 * Has no members, so an instance carries no data of its own.
 */
namespace Slots.Common.API.Model.Bonus
{
    public class JackpotStatus
    {
    }
}
