/*
 * Action to take when a chest closes: none, or open an item location, album path, mini game, star
 * converter, star store or bingo board step.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.ChestPopup
{
    public enum ChestCloseAction
    {
        None,
        OpenItemLocation,
        OpenAlbumPath,
        OpenMiniGame,
        OpenAlbumStarConverter,
        OpenAlbumStarStore,
        OpenBingoBoard,
        UpgradeBingoBoardReward
    }
}
