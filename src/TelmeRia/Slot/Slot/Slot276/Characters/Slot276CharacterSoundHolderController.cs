/*
 * Drives one character's background sound by posting the "sound" or "stop_sound" state machine
 * event to a scene node. The node's id is "feature_spin_bg_" followed by the character id, so id 3
 * resolves "feature_spin_bg_3". The node is looked up lazily, on the first play or stop.
 */
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using System;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276CharacterSoundHolderController
    {
        private readonly Lazy<AbstractNode> _soundHolder;

        public Slot276CharacterSoundHolderController(int characterId, ISlotSceneProvider slotSceneProvider)
        {
            _soundHolder = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>($"feature_spin_bg_{characterId}"));
        }

        public void PlaySound()
        {
            _soundHolder.Value.PostStateMachineEvent("sound");
        }

        public void StopSound()
        {
            _soundHolder.Value.PostStateMachineEvent("stop_sound");
        }
    }
}
