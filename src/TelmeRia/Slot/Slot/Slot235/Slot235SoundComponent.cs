/*
 * Adds a dragon-spin sound to the Slot212 sound handling. DragonSpinStarted stops the auto-spin
 * sound and plays the special one; DragonSpinEnded fades the special sound out and restarts the
 * auto-spin sound only while auto spins are running.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot212;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot235
{
    internal class Slot235SoundComponent : Slot212SoundComponent, 
        IListener<Slot235Events.DragonSpinStarted>, 
        IListener<Slot235Events.DragonSpinEnded>
    {
        private readonly string _specialSoundName;
        private ControlNode _specialSound;

        /// <summary>
        /// All four sound node ids can be overridden; the first three are passed on to the base
        /// component.
        /// </summary>
        public Slot235SoundComponent(string freeSpinSoundName = "free_spins_bg", string autoSpinSoundName = "reels_spin_1", 
            string respinSoundName = "respin_background", string specialSoundName = "dragon_spin") 
            : base(freeSpinSoundName, autoSpinSoundName, respinSoundName)

        {
            _specialSoundName = specialSoundName;
        }

        public override void Initialize()
        {
            base.Initialize();
            _specialSound = MachineEnvironment.SoundsScene.FindById<ControlNode>(_specialSoundName);
        }

        public void Handle(Slot235Events.DragonSpinStarted message)
        {
            StopAutoSpinSound();
            _specialSound?.PostStateMachineEvent(_playSoundState);
        }

        public void Handle(Slot235Events.DragonSpinEnded message)
        {
            _specialSound?.PostStateMachineEvent("fade_out");

            if (_currentSlot.SlotStateListener.IsAutoSpins)
            {
                PlayAutoSpinSound();
            }
        }
    }
}
