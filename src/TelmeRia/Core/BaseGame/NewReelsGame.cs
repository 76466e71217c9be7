using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Core.BaseGame
{
    /// <summary>
    /// The reels game of a slot driven by the game state machine component (NewGameStateMachineComponent),
    /// which stops its reels when the line count changes.
    /// </summary>
    public class NewReelsGame : BaseReelsGame
    {
        public NewReelsGame(IGameConfig gameConfig) : base(gameConfig)
        {
        }
    }
}
