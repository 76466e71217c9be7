using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Slot.Slot.Slot111
{
    /// <summary>
    /// Slot111's reels game: ReelsGameFactory makes it on the machine's config (SlotsBaseModule registers it); it
    /// plays as the base reels game.
    /// </summary>
    public class Slot111ReelsGame : BaseReelsGame
    {
        public Slot111ReelsGame(IGameConfig gameConfig) : base(gameConfig)
        {
        }
    }
}
