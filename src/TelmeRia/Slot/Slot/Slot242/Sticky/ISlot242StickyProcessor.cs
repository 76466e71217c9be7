/*
 * Handles sticky icons: pre-sticking, with an optional reel argument, awaitable sticking and
 * unsticking, pig counters, and win and start animations as interval actions.
 */
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot242.Sticky {
    interface ISlot242StickyProcessor {
        void PreStickIcons(int reel = -1);
        void InitPigCounters();
        Task StickIconsAsync();
        AbstractIntervalAction GetBankPigIconsWinAnimation();
        AbstractIntervalAction GetStartIconAnimation(ReelEngine reelEngine, IconIndex icon, string animation);
        AbstractIntervalAction GetWinAnimation();
        void UnStickIcons();
        void UpdatePigCounters();
    }
}
