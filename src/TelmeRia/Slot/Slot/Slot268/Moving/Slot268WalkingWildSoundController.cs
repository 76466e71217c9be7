/*
 * Plays walking-wild sounds by posting events to one scene node that is found on first use. Each
 * sound event is followed immediately by a default event, which returns the node's state machine
 * to its default state after every trigger.
 */
using System;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot268.Moving
{
    public class Slot268WalkingWildSoundController
    {
        private readonly Lazy<AbstractNode> _walkingWildSound;

        public Slot268WalkingWildSoundController(ISlotSceneProvider slotSceneProvider)
        {
            _walkingWildSound = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>("walking_wilds_sounds"));
        }

        public void PlayMoveSound()
        {
            _walkingWildSound.Value.PostStateMachineEvent("move");
            Reset();
        }

        public void PlayMergeSound()
        {
            _walkingWildSound.Value.PostStateMachineEvent("merge");
            Reset();
        }

        public void Reset()
        {
            _walkingWildSound.Value.PostStateMachineEvent("default");
        }
    }
}
