using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// After a spin that won more than the bet, plays one of the machine's random sounds
    /// ("random_0", "random_1", ... in the sounds scene), picked at random. With waitForSound the
    /// spin's end waits until the sound has played.
    /// </summary>
    public class RandomSlotSoundsComponent : SlotComponent, IRunnerComponent
    {
        private readonly bool _waitForSound;
        private readonly Random _random = new Random();
        private readonly List<ISoundPlayerWrapper> _sounds = new List<ISoundPlayerWrapper>();

        public RandomSlotSoundsComponent(bool waitForSound = false)
        {
            _waitForSound = waitForSound;
        }

        /// <summary>
        /// The sounds are numbered from 0 up to the first number with no sound.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            _sounds.Clear();
            _sounds.AddRange(MachineEnvironment.SoundsScene.FindAllByPattern<AbstractNode>(DefaultSoundIds.RandomPattern)
                .Select(Utils.GetSoundWrapper));
        }

        public void Run(Awaiter<bool> awaiter)
        {
            var result = MachineEnvironment.ResponseWrapper.SpinResult;
            if (_sounds.Count == 0 || result == null || !IsCanRun(result))
                return;

            PlayRandomSound(_sounds[_random.Next(_sounds.Count)], awaiter);
        }

        protected virtual bool IsCanRun(SpinResult response)
        {
            return response.winAmount > MachineEnvironment.BetManager.TotalFeatureValue;
        }

        protected virtual void PlayRandomSound(ISoundPlayerWrapper sound, Awaiter<bool> awaiter)
        {
            if (_waitForSound)
            {
                awaiter.AddRef();
                Action onPlayingFinished = null;
                onPlayingFinished = () =>
                {
                    sound.Player.PlayingFinished -= onPlayingFinished;
                    awaiter.Release();
                };
                sound.Player.PlayingFinished += onPlayingFinished;
            }

            sound.Play();
        }
    }
}
