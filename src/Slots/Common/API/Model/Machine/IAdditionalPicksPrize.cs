/*
 * Exposes a read-only integer picksNumber on the prize types that implement it.
 */
namespace Slots.Common.API.Model.Machine
{
    public interface IAdditionalPicksPrize
    {
        int picksNumber { get; }
    }
}
