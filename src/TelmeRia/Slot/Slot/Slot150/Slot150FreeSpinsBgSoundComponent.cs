/*
 * Stops the auto-spin background sound when a bonus starts and plays it again when the bonus
 * finishes, but only while auto spins are running.
 */
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot118;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot150 {
    internal class Slot150FreeSpinsBgSoundComponent : Slot118FreeSpinsBgSoundComponent, IListener<SlotEvents.OnBonus>, IListener<SlotEvents.BonusFinished> {
        public void Handle(SlotEvents.BonusFinished message) {
            if (IsAutoSpins) {
                PlayAutoSpinSound();
            }
        }

        public void Handle(SlotEvents.OnBonus message) {
            if (IsAutoSpins) {
                StopAutoSpinSound();
            }
        }
    }
}
