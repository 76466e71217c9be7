/*
 * Switches the reel sounds for the mega symbol feature and plays its stop and win sounds. Every
 * node is looked up lazily by id in the sound scene on first use. The auto spin flag is read on
 * each call, and it decides whether the auto spin loop or the normal start spin sound is silenced
 * while the feature's background loop plays.
 */
using System;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Sound
{
    internal class Slot272MegaSymbolSoundProvider
    {
        private readonly IReelSoundModel _reelSoundModel;
        private readonly Lazy<GraphicsSlotGame> _currentSlot;
        private readonly Lazy<AbstractNode> _autoSpinSound;
        private readonly Lazy<AbstractNode> _bgSound;
        private readonly Lazy<SoundPlayerNode> _stopSound;
        private readonly Lazy<SoundPlayerNode> _winSound;

        public Slot272MegaSymbolSoundProvider(ISlotSceneProvider slotSceneProvider, IReelSoundModel reelSoundModel)
        {
            _reelSoundModel = reelSoundModel;
            _currentSlot = new Lazy<GraphicsSlotGame>(() => (GraphicsSlotGame) slotSceneProvider.GameScene);
            _autoSpinSound = new Lazy<AbstractNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("autospin_sound"));
            _bgSound = new Lazy<AbstractNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("reels_spin_megasymbols"));
            _stopSound = new Lazy<SoundPlayerNode>(() => UtilsV3.GetSound(slotSceneProvider.SoundScene.FindById<AbstractNode>("icon_megasymbol_stop")));
            _winSound = new Lazy<SoundPlayerNode>(() => UtilsV3.GetSound(slotSceneProvider.SoundScene.FindById<AbstractNode>("icon_megasymbol_anim")));
        }

        public void StartMegaSymbolBgSound()
        {
            if (_currentSlot.Value.SlotStateListener.IsAutoSpins)
                _autoSpinSound.Value.PostStateMachineEvent("stop_sound");
            else
                _reelSoundModel.GetStartSpinSound().Stop();
            // Posting stop_sound before sound sends the background node through its stop event
            // first, so each start begins from a stop.
            _bgSound.Value.PostStateMachineEvent("stop_sound");
            _bgSound.Value.PostStateMachineEvent("sound");
        }

        public void StopMegaSymbolBgSound()
        {
            _bgSound.Value.PostStateMachineEvent("stop_sound");
            // Only the auto spin loop is restored here; the start spin sound stopped in
            // StartMegaSymbolBgSound is not restarted.
            if (_currentSlot.Value.SlotStateListener.IsAutoSpins)
                _autoSpinSound.Value.PostStateMachineEvent("sound");
        }

        public void PlayMegaSymbolStopSound()
        {
            _stopSound.Value.PlaySound();
        }

        public void PlayMegaSymbolWinSound()
        {
            _winSound.Value.PlaySound();
        }
    }
}
