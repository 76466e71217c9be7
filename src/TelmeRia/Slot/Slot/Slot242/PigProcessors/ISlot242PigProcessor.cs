/*
 * Builds a pig animation from icons; the already sticked list is passed by ref, so the callee may
 * replace it.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot242.PigProcessors {
    interface ISlot242PigProcessor {
        AbstractIntervalAction GetPigAnimation(
            ref List<Slot242StickedIcon> alreadyStickedIcons,
            List<Slot242StickedIcon> icons);
    }
}
