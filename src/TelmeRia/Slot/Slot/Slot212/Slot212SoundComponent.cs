/*
 * Reuses the Slot137 sound handling with its own default track names, but ignores bonus-finished
 * and auto-spin sound events while free spins are running.
 */
using Autofac;

using TelmeRia.Shared.Slot.Events;

namespace TelmeRia.Slot.Slot.Slot212
{
    class Slot212SoundComponent : Slot137.Slot137SoundComponent
    {
        public Slot212SoundComponent(string freeSpinSoundName = "free_spins_bg",
            string autoSpinSoundName = "reels_spin_1", string respinSoundName = "respin_background") : base(
            freeSpinSoundName, autoSpinSoundName, respinSoundName)
        {
        }

        /// <summary>
        /// Dropped during free spins; otherwise the Slot137 handling runs.
        /// </summary>
        public override void Handle(SlotEvents.BonusFinished message)
        {
            if (!IsFreeSpins)
            {
                base.Handle(message);
            }
        }

        /// <summary>
        /// Same free-spins guard as the bonus-finished handler.
        /// </summary>
        public override void Handle(Events.AutoSpinEvents.PlaySound message)
        {
            if (!IsFreeSpins)
            {
                base.Handle(message);
            }
        }
    }
}
