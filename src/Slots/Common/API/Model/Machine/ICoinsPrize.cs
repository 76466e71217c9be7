/*
 * Exposes a read-only double coinsPrize on the prize types that implement it.
 */
namespace Slots.Common.API.Model.Machine
{
    public interface ICoinsPrize
    {
        double coinsPrize { get; }
    }
}
