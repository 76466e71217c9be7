/*
 * Keeps the base auto-spin and free-spin sound handling and overrides the bonus-started and
 * bonus-finished handlers with empty bodies, so those two messages cause no action here.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot277.Sound
{
    internal class Slot277SoundComponent : AlternativeAutoSpinsSoundComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;

        /// <summary>
        /// The two sound names go straight to the base class.
        /// </summary>
        public Slot277SoundComponent(IGameStateMachine<SpinResponse> stateMachine,
            string freeSpinSoundName,
            string autoSpinSoundName) : base(freeSpinSoundName, autoSpinSoundName)
        {
            _stateMachine = stateMachine;
        }

        public override void Handle(SlotEvents.OnBonus message)
        {
        }

        public override void Handle(SlotEvents.BonusFinished message)
        {
        }
    }
}
