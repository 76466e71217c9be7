/*
 * Payment kinds, implicitly numbered 0 and 1 in declaration order.
 */
namespace Slots.Common.Lobby.Model.Payments
{
    public enum PaymentType
    {
        BuyCoins,
        TimeTravelBonusFill,
    }
}
