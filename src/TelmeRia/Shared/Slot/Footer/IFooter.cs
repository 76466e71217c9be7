/*
 * Exposes the slot footer and takes bet, total bet and line count as longs. It accepts a
 * free-spins panel strategy and raises ControlsEnabled with a bool. IsSpinButtonNarrow is marked
 * Obsolete.
 */
using System;
using TelmeRia.Shared.Slot.Footer.FreeSpin;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Shared.Slot.Footer
{
    public interface IFooter
    {
        event Action<bool> ControlsEnabled;

        ISlotFooter SlotFooter { get; }

        void SetBet(long bet);

        void SetTotalBet(long totalBet);

        void SetLinesCount(long cnt);

        [Obsolete("will be remove with footer unify")]
        bool IsSpinButtonNarrow { get; }

        void SetFreeSpinsPanelStrategy(IFreeSpinsPanelStrategy panelStrategy);
    }
}
