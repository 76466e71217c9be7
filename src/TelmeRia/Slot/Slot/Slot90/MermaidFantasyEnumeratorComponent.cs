/*
 * Lets the base class prepare the reels, then has free spins use the regular spin reels.
 */
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot90
{
    class MermaidFantasyEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        protected override void PrepareReels()
        {
            base.PrepareReels();
            _freeSpinReels = _regularSpinReels;
        }
    }
}
