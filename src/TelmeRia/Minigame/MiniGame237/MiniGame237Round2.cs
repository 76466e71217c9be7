/*
 * Third round of game 237, which loads "bonus/round2.xml" and offers the major, grand and mega
 * jackpots. Each jackpot is linked to two prize ids, and ids 2–4 pair with 8–10.
 */
using System.Collections.Generic;

using TelmeRia.Slot.SlotCommon.Slot237;

using MinigameEngine.Infrastructure.Messaging;

using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame.MiniGame237
{
    public class MiniGame237Round2 : MiniGame237Base
    {
        protected override IReadOnlyList<MiniGame237Jackpot> JackpotPrizes { get; } = new List<MiniGame237Jackpot>
        {
            new MiniGame237Jackpot("major", 2, 8),
            new MiniGame237Jackpot("grand", 3, 9),
            new MiniGame237Jackpot("mega", 4, 10)
        };

        public MiniGame237Round2(IGameService gameService, MinigameStartParams startParams, Slots.Common.SlotsGame game) : base(gameService, startParams, game)
        {
        }

        protected override string RoundConfigName => "bonus/round2.xml";
    }
}
