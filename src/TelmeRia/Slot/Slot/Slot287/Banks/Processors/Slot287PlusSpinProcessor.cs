/*
 * Builds the animation for plus-spin icons: every icon plays its disappear animation and the
 * respin retrigger callback fires, all inside one parallel interval. The sticked list is neither
 * sorted nor extended.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot242;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.Slot.Slot287.Config;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot287.Banks.Processors
{
    class Slot287PlusSpinProcessor : Slot287BaseBankProcessor
    {
        public Slot287PlusSpinProcessor(Slot287Config slotConfig, IEventAggregator eventAggregator) : base(slotConfig, eventAggregator)
        {
        }

        public override AbstractIntervalAction GetBankIconAnimation(
            ref List<Slot242StickedIcon> alreadyStickedIcons,
            List<Slot242StickedIcon> icons)
        {
            // When the input is empty, the method returns an empty action and the retrigger
            // callback never fires.
            if (icons.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            var actions = new List<AbstractIntervalAction>();
            foreach (var icon in icons)
            {
                var disappearAnimation = icon.IconScene.GetAnimation("disappear");
                actions.Add(disappearAnimation);
            }
            
            // The callback is added once per call, not once per icon, so three plus-spin icons
            // still trigger a single retrigger.
            actions.Add(new FuncIntervalAction(OnRespinRetrigger));
            return new ParallelInterval(actions);
        }
    }
}
