/*
 * Extends the Slot137 sound component with a separate background sound for free spins mode 7,
 * started by its "sound" event in place of the base sound. Other modes go to the base. Stopping
 * the free spins background also fades this sound out, whether or not it was playing.
 */
using TelmeRia.Slot.Slot.Slot137;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot231.ReelAnimationComponents
{
    internal class Slot231SoundComponent : Slot137SoundComponent
    {
        private AbstractNode _superFreeSpinsSound;

        public Slot231SoundComponent() : base("free_spins_bg", "reels_spin_1", "respin_background")
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            // The node is found once here, so Initialize must run before the start and stop
            // methods use it.
            _superFreeSpinsSound = MachineEnvironment.SoundsScene.BfSearch<AbstractNode>("reels_spin_2");
        }

        public override void StartFreeSpinsSound(int freeSpinModeId)
        {
            if (freeSpinModeId == 7)
            {
                _superFreeSpinsSound.PostStateMachineEvent("sound");
                return;
            }

            base.StartFreeSpinsSound(freeSpinModeId);
        }

        protected override void StopFreeSpinsBgSound()
        {
            base.StopFreeSpinsBgSound();
            _superFreeSpinsSound.PostStateMachineEvent("fade_out");
        }
    }
}
