/*
 * Plays random slot sounds. On the spin where free spins have just ended, meaning the previous
 * response had free spins and the current one has none, it holds the awaiter until the sound
 * finishes playing.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.Machine;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot231.DataProvider;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Events;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using ReelNetAPI = TelmeRia.Core.ReelNetAPI;
using ReelNetApiFreeSpinMode = TelmeRia.Core.ReelNetAPI.FreeSpinMode;

namespace TelmeRia.Slot.Slot.Slot231
{
    internal class Slot231RandomSlotSoundsComponent : RandomSlotSoundsComponent
    {
        protected override void PlayRandomSound(ISoundPlayerWrapper sound, Awaiter<bool> awaiter)
        {
            if (PreviousResponse?.FreeSpins.Count > 0 && CurrentResponse.FreeSpins.Count == 0)
            {
                // The handler is declared as null first so the lambda can refer to itself when
                // unsubscribing. It then releases the reference taken here exactly once.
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
