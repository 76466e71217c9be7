/*
 * Runs the MiniGame102 wheel bonus under sub-game id 104 by default and hides the top panel while
 * it runs.
 */
using TelmeRia.Slot.Events.TopPanelEvents;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame104 : MiniGame102
    {
        public MiniGame104(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int miniGameId = 104) : base(gameService, startParams, game, 1, miniGameId)
        { }

        public override void Start()
        {
            base.Start();
            // The panel is hidden after the base start and shown again before the base stop.
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
            base.Stop();

        }
    }
}
