/*
 * Four cashback kinds, numbered 0 to 3 in declared order.
 */
namespace Slots.Common.API.Model.Cashback
{
    public enum CashbackType
    {
        Leprechaun,
        PayBack,
        Rake,
        Rank,
    }
}
