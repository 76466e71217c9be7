/*
 * Builds the animation for green collector icons. Each new icon's price is reset and rebuilt as a
 * running sum over the bank icons that GetBankPigIcons picks from the sticked list. One parallel
 * step per bank icon animates that icon, bumps the collector's number and writes the partial total
 * to its coin_txt texts. The collector then reports its total to the black-icon and respin win
 * callbacks, plays show, waits on a DelayAction of 1500, and is appended to the sticked list.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot242;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.Slot.Slot287.Config;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot287.Banks.Processors
{
    class Slot287GreenIconProcessor : Slot287BaseBankProcessor
    {
        public Slot287GreenIconProcessor(Slot287Config slotConfig, IEventAggregator eventAggregator) : base(slotConfig, eventAggregator)
        {
        }

        public override AbstractIntervalAction GetBankIconAnimation(
            ref List<Slot242StickedIcon> alreadyStickedIcons,
            List<Slot242StickedIcon> icons)
        {
            if (icons.Count == 0)
            {
                return new EmptyIntervalAction();
            }
            // Reassigning the ref parameter returns the sorted list to the caller. The appends
            // below then land in that list.
            alreadyStickedIcons = Slot242Helper.SortByPosition(alreadyStickedIcons);
            var actions = new List<AbstractIntervalAction>();
            // bankPigs is computed once, before the loop. Collectors appended below therefore
            // never feed a later collector's sum in the same call: with bank icons priced 10 and
            // 25 and two new collectors, both end at 35.
            var bankPigs = SlotConfig.Respins.GetBankPigIcons(alreadyStickedIcons);
            foreach (var icon in icons)
            {
                // Price is rebuilt from zero, so any price the icon arrived with is discarded.
                icon.Price = 0;
                var texts = icon.IconScene.FindAllById<AbstractTextRendererNode>("coin_txt");
                var priceUpdates = new List<AbstractIntervalAction>();
                foreach (var bankPig in bankPigs)
                {
                    icon.Price += bankPig.Price;
                    // Copying the total into a local on each pass makes each text update show its
                    // own partial sum, not the final Price.
                    var priceClosure = icon.Price;
                    priceUpdates.Add(new ParallelInterval(
                        new SequenceInterval(
                            bankPig.IconScene.GetAnimation("number_update"),
                            bankPig.IconScene.GetAnimation("show")),
                        icon.IconScene.GetAnimation("number_update"),
                        new FuncIntervalAction(OnBankPriceUpdate),
                        new FuncIntervalAction(() =>
                        {
                            texts.ForEach(x => x.TextRenderer.Text = priceClosure.ToShortenedStringEx());
                        })));
                }
                
                actions.Add(new SequenceInterval(
                    new SequenceInterval(priceUpdates),
                    new FuncIntervalAction(() =>
                    {
                        OnBlackIconWinUpdate(icon.Price);
                    }),
                    new FuncIntervalAction(() =>
                    {
                        OnRespinWinUpdate(icon.Price);
                    }),
                    icon.IconScene.GetAnimation("show"),
                    new DelayAction(1500)
                    ));
                // Appending mutates the list already passed to GetBankPigIcons. This does not
                // change bankPigs only if that call returned a separate collection.
                alreadyStickedIcons.Add(icon);
            }

            return new SequenceInterval(actions);
        }
    }
}
