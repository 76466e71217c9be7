/*
 * Exposes a read-only integer picks count on the prize types that implement it.
 */
namespace Slots.Common.API.Model.Machine
{
    public interface IBonusPrize
    {
        int picks { get; }
    }
}
