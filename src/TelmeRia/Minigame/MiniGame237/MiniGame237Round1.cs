/*
 * Second round of game 237, which loads "bonus/round1.xml" and offers the minor, major and grand
 * jackpots. Each jackpot is linked to two prize ids, and ids 1–3 pair with 7–9.
 */
using System.Collections.Generic;

using TelmeRia.Slot.SlotCommon.Slot237;

using MinigameEngine.Infrastructure.Messaging;

using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame.MiniGame237
{
    public class MiniGame237Round1 : MiniGame237Base
    {
        protected override IReadOnlyList<MiniGame237Jackpot> JackpotPrizes { get; } = new List<MiniGame237Jackpot>
        {
            new MiniGame237Jackpot("minor", 1, 7),
            new MiniGame237Jackpot("major", 2, 8),
            new MiniGame237Jackpot("grand", 3, 9)
        };

        public MiniGame237Round1(IGameService gameService, MinigameStartParams startParams, Slots.Common.SlotsGame game) : base(gameService, startParams, game)
        {
        }

        protected override string RoundConfigName => "bonus/round1.xml";
    }
}
