/*
 * Plays the "disappear" animation of every new plus-spin icon, in parallel with a respin retrigger
 * event. Unlike the other processors, it neither changes prices nor touches alreadyStickedIcons.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.SlotCommon.Slot242;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot242.PigProcessors
{
    internal class Slot242PlusSpinPigProcessor : Slot242BasePigProcessor
    {
        public Slot242PlusSpinPigProcessor(Slot242Config slotConfig, IEventAggregator eventAggregator) : base(slotConfig, eventAggregator)
        {
        }

        public override AbstractIntervalAction GetPigAnimation(ref List<Slot242StickedIcon> alreadyStickedIcons,
            List<Slot242StickedIcon> icons)
        {
            if (icons.Count == 0)
            {
                // With no icons, no retrigger event is sent.
                return new EmptyIntervalAction(0f);
            }

            var actions = new List<AbstractIntervalAction>();
            foreach (var icon in icons)
            {
                var action = icon.IconScene.GetAnimation("disappear");
                actions.Add(action);
            }

            // The retrigger runs in parallel with the disappear animations, not after them.
            actions.Add(new FuncIntervalAction(OnRespinRetrigger));
            return new ParallelInterval(actions);
        }
    }
}
