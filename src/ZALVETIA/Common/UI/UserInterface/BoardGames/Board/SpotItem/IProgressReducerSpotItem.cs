/*
 * Extends the board spot item with a switch for its promo state.
 */
namespace ZALVETIA.Common.UI.UserInterface.BoardGames.Board.SpotItem
{
    public interface IProgressReducerSpotItem : IBoardGameSpotItem
    {
        void UpdatePromoState(bool promoActive);
    }
}
