/*
 * Builds the animation for newly landed bank pig icons and appends them to the caller's
 * sticked-icon list. Each icon plays its "number_update" and then "show" animations, alongside
 * four events that report its price: copper-pig win, red-pig win, pig-price and respin win. The
 * icons play one after another.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.SlotCommon.Slot242;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot242.PigProcessors
{
    internal class Slot242BankPigProcessor : Slot242BasePigProcessor
    {
        public Slot242BankPigProcessor(Slot242Config slotConfig, IEventAggregator eventAggregator) : base(slotConfig, eventAggregator)
        {
        }

        public override AbstractIntervalAction GetPigAnimation(ref List<Slot242StickedIcon> alreadyStickedIcons,
            List<Slot242StickedIcon> icons)
        {
            // With no new icons the result is a zero-length action, and alreadyStickedIcons is
            // neither sorted nor replaced.
            if (icons.Count == 0)
            {
                return new EmptyIntervalAction(0f);
            }

            // Reassigning the ref parameter makes the caller's variable point at the sorted list,
            // and the icons added below go into that same list.
            alreadyStickedIcons = Slot242Helper.SortByPosition(alreadyStickedIcons);
            var sequenceActions = new List<AbstractIntervalAction>();

            foreach (var icon in icons)
            {
                // The lambdas read icon.Price when the action runs, not when it is built, so a
                // price change made before playback is the one reported.
                var action = new ParallelInterval(
                    new FuncIntervalAction(() => OnCopperPigWinUpdate(icon.Price)),
                    new FuncIntervalAction(() => OnRedPigWinUpdate(icon.Price)),
                    new FuncIntervalAction(OnPigPriceUpdate),
                    new FuncIntervalAction(() => OnRespinWinUpdate(icon.Price)),
                    new SequenceInterval(
                        icon.IconScene.GetAnimation("number_update"),
                        icon.IconScene.GetAnimation("show")
                    )
                );

                sequenceActions.Add(action);
                // Icons are appended after the sort, so they sit at the end in input order rather
                // than by position.
                alreadyStickedIcons.Add(icon);
            }

            return new SequenceInterval(sequenceActions);
        }
    }
}
