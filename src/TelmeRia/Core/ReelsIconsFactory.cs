using TelmeRia.Core.ReelsSceneObjects;
using Monosyne;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Core
{
    /// <summary>
    /// Makes the scene objects that draw icons over the reels, as the sticky icons of a slot are drawn.
    /// </summary>
    public static class ReelsIconsFactory
    {
        /// <summary>
        /// A new, empty icons node of the game; the caller adds its GameComponent to the scene.
        /// </summary>
        public static IReelsIconsObject CreateReelIcons(Game game)
        {
            return new IconsNode(game);
        }
    }
}
