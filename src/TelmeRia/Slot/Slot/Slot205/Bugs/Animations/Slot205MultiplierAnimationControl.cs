/*
 * Plays a multiplier animation on its scene object by posting a state-machine event named after
 * the multiplier value. Show returns an interval action that waits for that state, and Hide posts
 * the default event without waiting.
 */
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using MigrationExtensions = ReelsEngine.V2ToV3Migration.GameComponentExtensions;

namespace TelmeRia.Slot.Slot.Slot205.Bugs.Animations
{
    [NotUniquePerMoment(5)]
    [SlotResource("slot/animations/multipliers/scene.object")]
    public class Slot205MultiplierAnimationControl : UiControl
    {
        /// <summary>
        /// Show(3) formats this to x3_anim, with the integer written in plain decimal form.
        /// </summary>
        private const string AnimationStatePatternId = "x{0}_anim";
        
        public Slot205MultiplierAnimationControl(AbstractNode rootNode) 
            : base(rootNode)
        {
        }

        public AbstractIntervalAction Show(int multiplier)
        {            
            return MigrationExtensions.PostStateMachineEventAndWait(_sceneObject, string.Format(AnimationStatePatternId, multiplier));
        }

        public void Hide()
        {
            _sceneObject.PostStateMachineEvent("default");            
        }
    }
}
