/*
 * Frankenstein variant of the book pick bonus: all behaviour is inherited from the werewolf game,
 * and only the config file differs.
 */
namespace TelmeRia.Minigame.MiniGame163
{
    using Slots.Common;
    using Slots.Common.Machines;
    using Slots.Common.Slot;

    public class MiniGame163Frankenstein : MiniGame163Werewolf
    {
        public MiniGame163Frankenstein(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(gameService, startParams, game) { }

        protected override string GetConfigFileName()
        {
            return "bonus/book/frankenstein.xml";
        }
    }
}
