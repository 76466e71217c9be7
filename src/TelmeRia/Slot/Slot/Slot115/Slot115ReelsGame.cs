/*
 * Stacked-reels game whose scatter setup also calls SetSpinnedReels(true) whenever the scatter's
 * Exited event fires.
 */
using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Slot.Slot.Slot115
{
    public class Slot115ReelsGame : StackedReelsGame
    {
        public Slot115ReelsGame(IGameConfig gameConfig, int winAnimDelay) : base(gameConfig, winAnimDelay)
        {
        }

        protected override void CreateScatterLogic()
        {
            base.CreateScatterLogic();

            // Each call to this method adds another handler to the event.
            GameLogic.Scatter.Exited += () => { SetSpinnedReels(true); };
        }
    }
}
