/*
 * Plays the fall sound once per iteration in which any icon moved; there is no sound when nothing
 * moved.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors
{
    public class Slot245PlayFallSoundProcessor : ISlot245FallenIconsIterationProcessor
    {
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly Lazy<ControlNode> _fallSound;

        public Slot245PlayFallSoundProcessor(ISlotSceneProvider sceneProvider)
        {
            _sceneProvider = sceneProvider;
            // The sound node is resolved on first use, so the scene must be loaded by the first
            // moved-icon iteration.
            _fallSound = new Lazy<ControlNode>(() => _sceneProvider.SlotScene.FindById<ControlNode>("respin_fallen_sound"));
        }

        public Task ProcessAsync(Slot245FallenIconsItemModel iteration, CancellationToken token)
        {
            if (iteration.FallenIcons.HasMovedIcons) _fallSound.Value.PostStateMachineEvent("play");
            return Task.CompletedTask;
        }
    }
}
