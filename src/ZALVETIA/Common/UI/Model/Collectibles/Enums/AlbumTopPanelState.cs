/*
 * Album top panel states, each paired through Value with a readable page description rather than a
 * code. NotInitialized is 0, and only BingoBoard's string lacks the "Album" prefix.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.Collectibles.Enums
{
    public enum AlbumTopPanelState
    {
        [Value("Not initialized album page")]
        NotInitialized,
        [Value("Album Main page")]
        MainPage,
        [Value("Album Path page")]
        PathPage,
        [Value("Album Group page")]
        GroupPage,
        [Value("Album Map page")]
        MapPage,
        [Value("Album StarConverter page")]
        StarConverter,
        [Value("Album Star Market page")]
        StarMarket,
        [Value("Album MiniGame page")]
        MiniGame,
        [Value("Bingo Board page")]
        BingoBoard
    }
}
