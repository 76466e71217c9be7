/*
 * Plays the slot's sounds through the shared sound component base, which is given its free-spins
 * background, reel-spin and re-spin background names. It silences the re-spin sound while the
 * wheel runs: wheel start stops it and wheel end plays it again.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot288.Wheel;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot288.Sound
{
    internal class Slot288SoundComponent : Slot137SoundComponent,
        IListener<Slot288WheelEvents.Start>,
        IListener<Slot288WheelEvents.End>
    {
        private readonly IGameStateMachine<SpinResponse> _stm;

        public Slot288SoundComponent(IGameStateMachine<SpinResponse> stm)
            : base("free_spins_bg", "reels_spin_1", "respin_background")
        {
            _stm = stm;
        }

        public void Handle(Slot288WheelEvents.Start message)
        {
            StopRespinSound();
        }

        public void Handle(Slot288WheelEvents.End message)
        {
            PlayRespinSound();
        }
    }
}
