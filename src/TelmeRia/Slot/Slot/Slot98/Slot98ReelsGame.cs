/*
 * A stacked-reels game that calls SetSpinnedReels with true whenever its scatter logic exits.
 */
using TelmeRia.Core.BaseGame.Config;
using JetBrains.Annotations;
using Monosyne.Reels;

namespace TelmeRia.Slot.Slot.Slot98
{
    [UsedImplicitly]
    public class Slot98ReelsGame : StackedReelsGame
    {
        public Slot98ReelsGame(IGameConfig gameConfig, int winAnimDelay) : base(gameConfig, winAnimDelay)
        {
        }

        protected override void CreateScatterLogic()
        {
            base.CreateScatterLogic();
            // Each call to CreateScatterLogic adds one more handler, so calling it twice would set
            // the reels twice per exit.
            GameLogic.Scatter.Exited += () => SetSpinnedReels(true);
        }
    }
}
