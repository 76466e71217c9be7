/*
 * Builds the free-spin devil animation by posting the fs_fire event to the devil_panel scene
 * node's state machine and waiting on it.
 */
using System;
using TelmeRia.Slot.Scene;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot260.FreeSpinAnimation
{
    public class Slot260FreeSpinAnimationController
    {
        private readonly Lazy<AbstractNode> _devilPanel;

        public Slot260FreeSpinAnimationController(ISlotSceneProvider sceneProvider)
        {
            // Lazy defers the scene lookup until the first animation request and reuses the found
            // node after that.
            _devilPanel = new Lazy<AbstractNode>(() => sceneProvider.SlotScene.FindById<AbstractNode>("devil_panel"));
        }

        public AbstractIntervalAction GetFreeSpinDevilAnimation()
        {
            return _devilPanel.Value.PostStateMachineEventAndWait("fs_fire", 0f);
        }
    }
}
