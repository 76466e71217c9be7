/*
 * Adds no members; it differs from CoinsCurrencyInfo only by type.
 */
namespace Slots.Common.Lobby.Model.Payments
{
    public class CoinsCurrencyInfoWithBg : CoinsCurrencyInfo
    {
    }
}
