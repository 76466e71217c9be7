/*
 * A marker interface with no members, so it serves only for type checks.
 */
namespace Slots.Common.API.Model.Machine
{
    public interface IEmptyJackpotPrize
    {
    }
}
