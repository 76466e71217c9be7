/*
 * Pauses the spin sound for the current mode while a good-fortune event runs and resumes it
 * afterwards, checking free spins first, then auto spins, else the regular start-spin sound.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot147
{
    class Slot147SoundComponent : AlternativeAutoSpinsSoundComponent, 
        IListener<Slot147Events.GoodFortuneStart>, IListener<Slot147Events.GoodFortuneEnd>
    {
        public Slot147SoundComponent(string freeSpinSoundName, string autoSpinSoundName) : 
            base(freeSpinSoundName, autoSpinSoundName) { }

        /// <summary>
        /// Free spins win over auto spins, so if both flags are set only the free-spins background
        /// sound stops.
        /// </summary>
        public void Handle(Slot147Events.GoodFortuneStart message)
        {
            if (_currentSlot.SlotStateListener.IsFreeSpins)
                StopFreeSpinsBgSound();
            else if(_currentSlot.SlotStateListener.IsAutoSpins)
                StopAutoSpinSound();
            else
                MachineEnvironment.RegularSpinSoundModel.GetStartSpinSound().Stop();
        }

        /// <summary>
        /// Mirrors the start handler, but reads the mode again, so if it changed meanwhile a
        /// different sound resumes than the one stopped.
        /// </summary>
        public void Handle(Slot147Events.GoodFortuneEnd message)
        {
            if (_currentSlot.SlotStateListener.IsFreeSpins)
                PlayFreeSpinsBgSound();
            else if(_currentSlot.SlotStateListener.IsAutoSpins)
                PlayAutoSpinSound();
            else
                MachineEnvironment.RegularSpinSoundModel.GetStartSpinSound().Play();
        }
    }
}
