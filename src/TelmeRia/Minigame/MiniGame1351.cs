/*
 * Same wheel bonus as MiniGame135; only the configuration file path differs, pointing at
 * bonus/config1.xml.
 */
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame1351 : MiniGame135
    {
        public MiniGame1351(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(gameService, startParams, game)
        {
        }

        protected override string GetConfigFileName()
        {
            return "bonus/config1.xml";
        }
    }
}
