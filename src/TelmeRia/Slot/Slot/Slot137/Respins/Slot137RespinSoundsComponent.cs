/*
 * Looks up five sounds by name from the sounds scene during Initialize and exposes them for the
 * respin flow. Starting a respin plays the enter sound and the start sound together, and ending
 * one plays the exit sound. The jackpot win and final win sounds are returned as actions so
 * callers can put them in a sequence.
 */
using TelmeRia.Shared;
using ReelsEngine;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Slots.Common.Utils.Machines;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot137.Respins
{
    public class Slot137RespinSoundsComponent : SlotComponent, ISlot137RespinSoundsProvider
    {
        /// <summary>
        /// Protected so subclasses can use them; all are assigned in Initialize.
        /// </summary>
        protected SoundPlayerNode RespinBoxExitSound;
        protected SoundPlayerNode RespinBoxEnterSound;
        protected SoundPlayerNode RespinsWinSound;

        private SoundPlayerNode _respinStartSound;
        private SoundPlayerNode _jpWinSound;

        public override void Initialize()
        {
            base.Initialize();

            var soundsScene = MachineEnvironment.SoundsScene;
            RespinBoxExitSound = soundsScene.FindSound("respin_box_exit");
            RespinBoxEnterSound = soundsScene.FindSound("respin_box_enter");
            RespinsWinSound = soundsScene.FindSound("icon_special_moon_win");
            _respinStartSound = soundsScene.FindSound("jackpot_win_sound");
            _jpWinSound = soundsScene.FindSound("jackpot_win_sound2");
        }

        public void PlayRespinStartSound()
        {
            // Both sounds are started in the same call.
            Utils.PlaySound(RespinBoxEnterSound);
            Utils.PlaySound(_respinStartSound);
        }

        public void PlayRespinEndSound()
        {
            Utils.PlaySound(RespinBoxExitSound);
        }

        /// <summary>
        /// Returns an action rather than playing at once, so the caller decides when it runs.
        /// </summary>
        public AbstractIntervalAction GetPlayJackpotWinSoundAction()
        {
            return Utils.GetPlaySoundAnimation(_jpWinSound);
        }

        public AbstractIntervalAction GetPlayRespinFinalSoundAction()
        {
            return Utils.GetPlaySoundAnimation(RespinsWinSound);
        }
    }
}
