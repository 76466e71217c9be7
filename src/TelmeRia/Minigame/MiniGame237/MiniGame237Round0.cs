/*
 * First round of game 237, which loads "bonus/round0.xml" and offers the mini, minor and major
 * jackpots. Each jackpot is linked to two prize ids, and ids 0–2 pair with 6–8.
 */
using System.Collections.Generic;

using TelmeRia.Slot.SlotCommon.Slot237;

using MinigameEngine.Infrastructure.Messaging;

using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame.MiniGame237
{
    public class MiniGame237Round0 : MiniGame237Base
    {
        protected override IReadOnlyList<MiniGame237Jackpot> JackpotPrizes { get; } = new List<MiniGame237Jackpot>
        {
            new MiniGame237Jackpot("mini", 0, 6),
            new MiniGame237Jackpot("minor", 1, 7),
            new MiniGame237Jackpot("major", 2, 8)
        };

        public MiniGame237Round0(IGameService gameService, MinigameStartParams startParams, Slots.Common.SlotsGame game) : base(gameService, startParams, game)
        {
        }

        protected override string RoundConfigName => "bonus/round0.xml";
    }
}
