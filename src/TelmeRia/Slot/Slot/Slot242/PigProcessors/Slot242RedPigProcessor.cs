/*
 * Builds the animation for new red pigs, each of which collects the prices of all icons already
 * sticked. For each pig, every sticked icon in turn animates while the pig's coin texts show the
 * running total. Then the red-pig and respin win events carry the final price, the pig plays
 * "show", and a 1500 delay follows. Each finished red pig joins the list before the next one is
 * processed.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.SlotCommon.Slot242;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot242.PigProcessors
{
    internal class Slot242RedPigProcessor : Slot242BasePigProcessor
    {
        public Slot242RedPigProcessor(Slot242Config slotConfig, IEventAggregator eventAggregator) : base(slotConfig, eventAggregator)
        {
        }

        public override AbstractIntervalAction GetPigAnimation(ref List<Slot242StickedIcon> alreadyStickedIcons,
            List<Slot242StickedIcon> icons)
        {
            if (icons.Count == 0)
            {
                return new EmptyIntervalAction(0f);
            }

            var sequenceActions = new List<AbstractIntervalAction>();
            foreach (var icon in icons)
            {
                // Any previous price is discarded, and the total is rebuilt from the sticked
                // icons.
                icon.Price = 0;
                var texts = icon.IconScene.FindAllById<AbstractTextRendererNode>("coin_txt");
                var updatePriceActions = new List<AbstractIntervalAction>();

                // Sorting inside the loop includes red pigs added by earlier iterations. Example:
                // sticked prices 3 and 4 with two red pigs: the first gets 7, and the second gets
                // 3+4+7=14.
                alreadyStickedIcons = Slot242Helper.SortByPosition(alreadyStickedIcons);
                foreach (var alreadyStickedIcon in alreadyStickedIcons)
                {
                    icon.Price += alreadyStickedIcon.Price;
                    // Snapshot of the running total, so each text update shows its own step rather
                    // than the final sum read at run time.
                    var priceClosure = icon.Price;
                    updatePriceActions.Add(new ParallelInterval(
                        new SequenceInterval(
                            alreadyStickedIcon.IconScene.GetAnimation("number_update"),
                            alreadyStickedIcon.IconScene.GetAnimation("show")
                        ),
                        icon.IconScene.GetAnimation("number_update"),
                        new FuncIntervalAction(OnPigPriceUpdate),
                        new FuncIntervalAction(() => texts.ForEach(x =>
                        {
                            x.TextRenderer.Text = priceClosure.ToShortenedStringEx();
                        })))
                    );
                }

                var action = new SequenceInterval(
                    new SequenceInterval(updatePriceActions),
                    new FuncIntervalAction(() => OnRedPigWinUpdate(icon.Price)),
                    new FuncIntervalAction(() => OnRespinWinUpdate(icon.Price)),
                    icon.IconScene.GetAnimation("show"),
                    new DelayAction(1500)
                );

                sequenceActions.Add(action);
                // Adding the pig here is what lets it count toward the next red pig's total.
                alreadyStickedIcons.Add(icon);
            }

            return new SequenceInterval(sequenceActions);
        }
    }
}
