/*
 * Runs chest step animations through the step scene's state machine: each animation posts the
 * named state event and waits for it, while SetDefaultState posts "static" without waiting.
 */
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.Slot.Slot237.ProgressiveChests;

namespace TelmeRia.Slot.Slot.Slot266.ProgressiveChests
{
    internal class Slot266ChestStep : Slot237ChestStep
    {
        public Slot266ChestStep(AbstractNode scene, int stepIndex) : base(scene, stepIndex)
        {
        }

        protected override AbstractIntervalAction GetAnimation(AbstractNode stepScene, string state)
        {
            return stepScene.PostStateMachineEventAndWait(state);
        }

        public void SetDefaultState()
        {
            _stepScene.PostStateMachineEvent("static");
        }
    }
}
