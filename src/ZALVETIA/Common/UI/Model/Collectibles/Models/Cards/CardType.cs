/*
 * Two card kinds; Card is 0, the default.
 */
namespace ZALVETIA.Common.UI.Model.Collectibles.Models.Cards
{
    public enum CardType
    {
        Card,
        Coins
    }
}
