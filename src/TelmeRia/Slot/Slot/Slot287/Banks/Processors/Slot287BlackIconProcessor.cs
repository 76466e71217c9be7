/*
 * Builds the animation for black collector icons. Each new icon's price is reset and rebuilt as a
 * running sum over every icon already sticked, with one parallel step per sticked icon that
 * animates it, bumps the collector's number and writes the partial total to its coin_txt texts.
 * The collector then reports its total to the black-icon and respin win callbacks, plays show and
 * waits on a DelayAction of 1500. It is then added to the sticked list, so a later collector in
 * the same call also counts the earlier collector's total.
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
    internal class Slot287BlackIconProcessor : Slot287BaseBankProcessor
    {
        public Slot287BlackIconProcessor(Slot287Config slotConfig, IEventAggregator eventAggregator) : base(slotConfig, eventAggregator)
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

            var actions = new List<AbstractIntervalAction>();
            foreach (var icon in icons)
            {
                // Price is rebuilt from zero, so any price the icon arrived with is discarded.
                icon.Price = 0;
                var texts = icon.IconScene.FindAllById<AbstractTextRendererNode>("coin_txt");
                var priceUpdates = new List<AbstractIntervalAction>();
                // Sorting inside the loop re-sorts after each appended collector, so each running
                // sum follows the position order of everything sticked so far.
                alreadyStickedIcons = Slot242Helper.SortByPosition(alreadyStickedIcons);
                foreach (var stickedIcon in alreadyStickedIcons)
                {
                    // For example, sticked prices 10, 20 and 5 give running totals 10, 30 and 35,
                    // and the final Price is 35.
                    icon.Price += stickedIcon.Price;
                    // Copying the total into a local on each pass makes each text update show its
                    // own partial sum, not the final Price read when the action runs.
                    var priceClosure = icon.Price; 
                    priceUpdates.Add(new ParallelInterval(
                        new SequenceInterval(
                            stickedIcon.IconScene.GetAnimation("number_update"),
                            stickedIcon.IconScene.GetAnimation("show")),
                        icon.IconScene.GetAnimation("number_update"),
                        new FuncIntervalAction(OnBankPriceUpdate),
                        new FuncIntervalAction(() =>
                        {
                            texts.ForEach(x => x.TextRenderer.Text = priceClosure.ToShortenedStringEx());
                        })));
                }
                
                // The win callbacks read icon.Price when they play. By then the summing loop has
                // finished, so they get the full total.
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
                // The collector is appended after its own sum, so it is left out of that sum but
                // counted by any later collector in icons.
                alreadyStickedIcons.Add(icon);
            }

            return new SequenceInterval(actions);
        }
    }
}
