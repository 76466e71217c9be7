/*
 * Stacked animation variant that loads a stack's scene object and then switches its child
 * multiplier to the state x<stack.Multiplier> when that state exists.
 */
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Components.Stack
{
    internal class MultiplierStackedAnimation : StackedAnimation
    {
        private const string MULTIPLIER_NAME = "multiplier";
        private const string MULTIPLIER_STATE_FORMAT = "x{0}";

        public MultiplierStackedAnimation(IResourceFactory resourceFactory, GameComponent placeholder,
            Vector2D iconBounds, ContentSystem.Scenes.SceneVersion version)
            : base(resourceFactory, placeholder, iconBounds, version) { }

        /// <summary>
        /// Overview omitted here; the overview for this file is at the using line.
        /// </summary>
        protected override GameComponent CreateStackedSceneObject(Stack stack)
        {
            var baseSceneObj = base.CreateStackedSceneObject(stack);
            if(baseSceneObj == null)
                return baseSceneObj;
            
            var multiplier = baseSceneObj.FindById<GameComponent>(MULTIPLIER_NAME);
            // Without the child or its state machine, the object is returned unchanged.
            if(multiplier == null || multiplier.GetStateMachine() == null)
                return baseSceneObj;
            
            // Example: Multiplier 3 gives x3. Stacks without a multiplier carry 1, so x1 is posted
            // if the object defines it.
            var resName = string.Format(MULTIPLIER_STATE_FORMAT, stack.Multiplier);
            var state = multiplier.GetStateMachine().FindStateById(resName);
            if(state != null)
                multiplier.PostStateMachineEvent(resName);

            return baseSceneObj;
        }
    }
}
