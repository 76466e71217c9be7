/*
 * Stacked animation that maps the stack's icon id through Slot115Utils.CorrectIconId before the
 * base class builds the scene object.
 */
using ContentSystem.Scenes;
using Monosyne;
using Monosyne.Components;
using TelmeRia.Slot.Components.Stack;
using Slots.Common.Machines;
using Monosyne.Graphics;

namespace TelmeRia.Slot.Slot.Slot115.Components
{
    class Slot115StackedAnimation : StackedAnimation
    {
        public Slot115StackedAnimation(IResourceFactory resourceFactory, GameComponent placeholder,
            Vector2D iconBounds, SceneVersion version) : base(resourceFactory, placeholder, iconBounds, version)
        {
        }

        protected override GameComponent CreateStackedSceneObject(Stack stack)
        {
            // Writes into the caller's Stack, so the stack keeps the corrected id afterwards.
            stack.IconId = Slot115Utils.CorrectIconId(stack.IconId);
            return base.CreateStackedSceneObject(stack);
        }
    }
}
