/*
 * Runs a pick bonus built on the MiniGame158 logic with game id 179, using the book0 layout. The
 * top panel is hidden while it runs and shown again on Stop. Five button groups are defined.
 * Values come from bonusGamePrizes when present, otherwise from icons. Items whose index is in the
 * multiplier list are shown as "x" plus the value.
 */
using TelmeRia.Minigame.MiniGame158;
using TelmeRia.Slot.Events.TopPanelEvents;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Minigame.MiniGame179
{
    public class MiniGame179Book0 : MiniGame158.MiniGame158
    {
        public MiniGame179Book0(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(gameService, startParams, game, 179) { }

        protected override string GetConfigFileName()
        {
            return "bonus/book/book0.xml";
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

        /// <summary>
        /// The last two numbers of consecutive sets run 0–4, 5–8, 9–12, 13–15 and 16–18, with no
        /// gaps or overlaps.
        /// </summary>
        protected override List<IButtonSet> CreateButtons()
        {
            return new List<IButtonSet>
            {
                new ButtonSet(0, 0, 4),
                new ButtonSet(1, 5, 8),
                new ButtonSet(2, 9, 12),
                new ButtonSet(3, 13, 15),
                new ButtonSet(4, 16, 18)
            };
        }

        /// <summary>
        /// A null bonusGamePrizes falls back to the icons list, returned as is.
        /// </summary>
        protected override List<long> GetIconsValues(BonusLevelResponse bonusMessage)
        {
            if (bonusMessage.bonusGamePrizes == null)
            {
                return bonusMessage.icons;
            }

            return bonusMessage.bonusGamePrizes.Select(x => (long)x).ToList();
        }

        /// <summary>
        /// Depends only on the index; a null multiplier list means nothing is a multiplier.
        /// </summary>
        protected override bool IsMultiplier(int index, long value, List<int> multiplierIndexes)
        {
            return multiplierIndexes?.Contains(index) == true;
        }

        /// <summary>
        /// The sign is dropped in both branches: -5 at a multiplier index shows "x5", and other
        /// values are shortened with 3 as the argument.
        /// </summary>
        protected override string FormatWin(int index, long value, List<int> multiplierIndexes)
        {
            long absVal = System.Math.Abs(value);
            if (!IsMultiplier(index, value, multiplierIndexes))
            {
                return absVal.ToShortenedString(3);
            }

            return string.Format("x{0}", absVal);
        }
    }
}
