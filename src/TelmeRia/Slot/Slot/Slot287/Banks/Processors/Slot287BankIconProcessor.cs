/*
 * Builds the animation for newly landed bank icons, one parallel step per icon, with the steps
 * played in sequence. Each step fires the green, black, bank-price and respin win callbacks with
 * that icon's price and plays its number_update then show animations. Through the ref parameter
 * the caller's sticked list is replaced by the list SortByPosition returns, and every new icon is
 * appended to it.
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
    class Slot287BankIconProcessor : Slot287BaseBankProcessor
    {
        public Slot287BankIconProcessor(Slot287Config slotConfig, IEventAggregator eventAggregator) : base(slotConfig, eventAggregator)
        {
        }

        public override AbstractIntervalAction GetBankIconAnimation(
            ref List<Slot242StickedIcon> alreadyStickedIcons,
            List<Slot242StickedIcon> icons)
        {
            // When the input is empty, the method returns at once and leaves alreadyStickedIcons
            // neither sorted nor extended.
            if (icons.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            // Reassigning the ref parameter hands the sorted list back to the caller, who then
            // also sees the icons appended below.
            alreadyStickedIcons = Slot242Helper.SortByPosition(alreadyStickedIcons);
            var actions = new List<AbstractIntervalAction>();
            foreach (var icon in icons)
            {
                // All five children start together. The callbacks run when the interval plays, not
                // while it is built, and each lambda captures its own loop icon.
                actions.Add(new ParallelInterval(
                    new FuncIntervalAction(() =>
                    {
                        OnGreenIconWinUpdate(icon.Price);
                    }),
                    new FuncIntervalAction(() =>
                    {
                        OnBlackIconWinUpdate(icon.Price);
                    }),
                    new FuncIntervalAction(() =>
                    {
                        OnBankPriceUpdate();
                    }),
                    new FuncIntervalAction(() =>
                    {
                        OnRespinWinUpdate(icon.Price);
                    }),
                    new SequenceInterval(
                        icon.IconScene.GetAnimation("number_update"),
                        icon.IconScene.GetAnimation("show")
                    )
                ));
                // Icons are appended at build time, before any animation plays. For icons [A, B]
                // the list ends with A, then B.
                alreadyStickedIcons.Add(icon);
            }

            return new SequenceInterval(actions);
        }
    }
}
