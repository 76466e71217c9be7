/*
 * Gives the mini-game engine its layout helpers by forwarding each call unchanged to the shared
 * Utils methods; the plugin passes a new instance to each MiniGameEngine it builds.
 */
using TelmeRia.Shared;
using MinigameEngine.Infrastructure.Interface;
using Monosyne;
using Monosyne.Components;
using Slots.Common;

namespace TelmeRia.Minigame.MiniGamePluginV3
{
    public class UtilsService : ICommonService
    {
        /// <summary>
        /// Fixed draw order value that the engine gets for the footer.
        /// </summary>
        public int FooterDrawOrder => 1000;

        public void CenterSceneFullPosition(GameComponent roundScene, Game game)
        {
            Utils.CenterSceneFullPosition(roundScene, game);
        }

        public void CenterScene(GameComponent roundScene, Game game)
        {
            Utils.CenterScene(roundScene, game);
        }

        public void FixSlotCoordinateSystemPosition(GameComponent roundScene)
        {
            Utils.FixSlotCoordinateSystemPosition(roundScene);

        }
    }
}
