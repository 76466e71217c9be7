/*
 * Supplies a reel effect that plays a dust animation on a scene container found by name during
 * Initialize. The action posts hide, anim and hide to the container's state machine in turn,
 * waiting for each, so the effect starts and ends in the hidden state.
 */
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Components.ReelsEffects
{
    public class DustEffectComponent : SlotComponent, IReelsEffect
    {
        private readonly string _dustEffectContainerName;
        private GameComponent _dustContainer; 

        public DustEffectComponent(string dustEffectContainerName)
        {
            _dustEffectContainerName = dustEffectContainerName;
        }

        public override void Initialize()
        {
            base.Initialize();

            _dustContainer = MachineEnvironment.SlotScene.FindById(_dustEffectContainerName);
        }

        public AbstractIntervalAction GetEffectAction()
        {
            return new SequenceInterval(
                _dustContainer.PostStateMachineEventAndWait("hide"),
                _dustContainer.PostStateMachineEventAndWait("anim"),
                _dustContainer.PostStateMachineEventAndWait("hide")
            );
        }
    }
}
