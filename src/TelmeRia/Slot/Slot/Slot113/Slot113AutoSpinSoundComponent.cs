/*
 * Drives the auto-spin sound from autospin and free-spin events. Start and PlaySound post the
 * "sound" state-machine event to the "reels_spin_auto" node; End, StopSound and the start of free
 * spins post "fade_out". If the node is not found, the null-conditional calls do nothing.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Events.AutoSpinEvents;
using TelmeRia.Slot.Components;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Core.EventArgs;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

namespace TelmeRia.Slot.Slot.Slot113
{
    class Slot113AutoSpinSoundComponent : ListenerSlotComponent, Slots.Common.IListener<Start>, Slots.Common.IListener<End>, Slots.Common.IListener<TelmeRia.Slot.Events.AutoSpinEvents.PlaySound>, Slots.Common.IListener<TelmeRia.Slot.Events.AutoSpinEvents.StopSound>, Slots.Common.IListener<FreeSpins.Start>
    {
        private ControlNode _autoSpinSound;

        public override void Initialize()
        {
            base.Initialize();

            // Looked up once here; every handler reuses this reference.
            _autoSpinSound = MachineEnvironment.SoundsScene.FindById<ControlNode>("reels_spin_auto");
        }

        public void Handle(Start message)
        {
            PlaySound();
        }

        public void Handle(End message)
        {
            StopSound();
        }

        public void Handle(Events.AutoSpinEvents.PlaySound message)
        {
            PlaySound();
        }

        public void Handle(Events.AutoSpinEvents.StopSound message)
        {
            StopSound();
        }



        public void Handle(FreeSpins.Start message)
        {
            StopSound();
        }

        private void PlaySound()
        {
            _autoSpinSound?.PostStateMachineEvent("sound");
        }

        private void StopSound()
        {
            _autoSpinSound?.PostStateMachineEvent("fade_out");
        }
    }
}
