/*
 * A marker interface with no members, used to tag free spins prize messages.
 */
namespace Slots.Common.API.Model.Machine
{
    public interface IFreeSpinsPrizeMessage
    {
    }
}
