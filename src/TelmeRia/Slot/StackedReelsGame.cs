using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Slot
{
    /// <summary>
    /// The reels game of a slot with stacked icons: after a winning spin (regular, auto or free) the win
    /// animation waits winAnimDelay milliseconds, the time the machine's stacks animate on the stopped reels;
    /// a spin with no win lines goes on at once.
    /// </summary>
    public class StackedReelsGame : BaseReelsGame
    {
        private readonly int _winAnimDelay;

        public StackedReelsGame(IGameConfig gameConfig, int winAnimDelay) : base(gameConfig)
        {
            _winAnimDelay = winAnimDelay;
        }

        protected override void CreateRegularSpinAnimation()
        {
            base.CreateRegularSpinAnimation();
            GameLogic.Idle.EnterAction = DelayWins(GameLogic.Idle.EnterAction);
        }

        protected override void CreateAutoSpinAnimation()
        {
            base.CreateAutoSpinAnimation();
            GameLogic.RegularSpinsToAutoSpins.Action = DelayWins(GameLogic.RegularSpinsToAutoSpins.Action);
        }

        protected override void CreateFreeSpinAnimation()
        {
            base.CreateFreeSpinAnimation();
            GameLogic.NextProcessToFreeSpin.Action = DelayWins(GameLogic.NextProcessToFreeSpin.Action);
        }

        private AbstractIntervalAction DelayWins(AbstractIntervalAction winAnimation)
        {
            return new LazyAction(() => currentResponse.WinLines?.Count > 0
                ? new SequenceInterval(new EmptyIntervalAction(_winAnimDelay), winAnimation)
                : winAnimation);
        }
    }
}
