/*
 * Extends the board game spot item with a hook for applying dynamic assets.
 */
namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Board.SpotItem
{
    public interface IInfinityChallengeBoardSpotItem : BoardGames.Board.SpotItem.IBoardGameSpotItem
    {
        #region Public functions

        void InitializeDynamicAssets(SpotItemDynamicAssets assets);

        #endregion
    }
}
