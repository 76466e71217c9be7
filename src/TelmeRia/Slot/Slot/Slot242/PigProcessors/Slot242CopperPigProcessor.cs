/*
 * Builds the animation for new copper pigs, each of which collects the prices of the bank pigs
 * already sticked. For every copper pig, each bank pig in turn animates while the copper pig's
 * coin texts show the running total. After that, the red-pig and respin win events are sent with
 * the final price, the pig plays "show", and a 1500 delay follows. Example: bank pigs priced 2 and
 * 5 show 2, then 7, and the final price is 7.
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
    internal class Slot242CopperPigProcessor : Slot242BasePigProcessor
    {
        public Slot242CopperPigProcessor(Slot242Config slotConfig, IEventAggregator eventAggregator) : base(slotConfig, eventAggregator)
        {
        }

        public override AbstractIntervalAction GetPigAnimation(ref List<Slot242StickedIcon> alreadyStickedIcons,
            List<Slot242StickedIcon> icons)
        {
            if (icons.Count == 0)
            {
                return new EmptyIntervalAction(0f);
            }

            alreadyStickedIcons = Slot242Helper.SortByPosition(alreadyStickedIcons);
            var sequenceActions = new List<AbstractIntervalAction>();
            // Bank pigs are looked up once, before the loop, so a copper pig added in this call
            // never feeds another copper pig's total.
            var bankPigIcons = Slot242Helper.GetBankPigIcons(SlotConfig.Respins, alreadyStickedIcons);

            foreach (var icon in icons)
            {
                // The price is rebuilt only from bank pig prices. With no bank pigs it stays 0 and
                // the update sequence is empty.
                icon.Price = 0;
                var texts = icon.IconScene.FindAllById<AbstractTextRendererNode>("coin_txt");
                var updatePriceActions = new List<AbstractIntervalAction>();
                foreach (var bankPigIcon in bankPigIcons)
                {
                    icon.Price += bankPigIcon.Price;
                    // Snapshot of the running total. Without it every text update would read
                    // icon.Price at run time and show only the final sum.
                    var priceClosure = icon.Price;
                    updatePriceActions.Add(new ParallelInterval(
                        new SequenceInterval(
                            bankPigIcon.IconScene.GetAnimation("number_update"),
                            bankPigIcon.IconScene.GetAnimation("show")
                        ),
                        icon.IconScene.GetAnimation("number_update"),
                        new FuncIntervalAction(OnPigPriceUpdate),
                        new FuncIntervalAction(() => texts.ForEach(x =>
                        {
                            x.TextRenderer.Text = priceClosure.ToShortenedStringEx();
                        })))
                    );
                }

                // The win events read icon.Price when they run, which by then is the full sum.
                var action = new SequenceInterval(
                    new SequenceInterval(updatePriceActions)
                    ,
                    new FuncIntervalAction(() => OnRedPigWinUpdate(icon.Price)),
                    new FuncIntervalAction(() => OnRespinWinUpdate(icon.Price)),
                    icon.IconScene.GetAnimation("show"),
                    new DelayAction(1500)
                );

                sequenceActions.Add(action);
                alreadyStickedIcons.Add(icon);
            }

            return new SequenceInterval(sequenceActions);
        }
    }
}
