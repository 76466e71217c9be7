/*
 * Declares building a Slot287 bank icon animation from Slot242 sticky icons.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot287.Banks;

interface ISlot287BankProcessor
{
        /// <summary>
        /// The already-stuck list is passed by ref, so an implementation may reassign the caller's
        /// list.
        /// </summary>
        AbstractIntervalAction GetBankIconAnimation(ref List<Slot242StickedIcon> alreadyStickedIcons, List<Slot242StickedIcon> icons);
}
