/*
 * Sets up BaseMiniGame55 as game 55 with four named items, and hides the top panel from Start
 * until Stop shows it again.
 */
using TelmeRia.Minigame;
using TelmeRia.Slot.Events.TopPanelEvents;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;
using System.Collections.Generic;

namespace TelmeRia.Minigame
{
    public class MiniGame55 : BaseMiniGame55
    {
        public MiniGame55(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(gameService, startParams, 55, game)
        {
            // The list is assigned after the base constructor has finished, so code in that
            // constructor does not see these names.
            _items = new List<string>
            {
                "squirell",
                "rhino",
                "tiger",
                "dodo"
            };
        }

        public override void Start()
        {
            base.Start();
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }
    }
}
