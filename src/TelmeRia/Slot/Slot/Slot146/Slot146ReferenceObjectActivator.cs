/*
 * Reference object activator that always anchors at a zero offset and, on teardown, moves the
 * first child to its stop state and clears the rendered objects before base cleanup.
 */
using TelmeRia.Shared.Slot.Common.ReferenceObjects;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot135.ReferenceAnimation;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot146
{
    internal class Slot146ReferenceObjectActivator : ReferenceObjectActivator
    {
        public Slot146ReferenceObjectActivator(AnimationNameConvention animationConvention) : base(animationConvention)
        {
        }

        public override void Initialize(AbstractNode referencedObject, MovableReferenceRenderNode render, Vector2D offset)
        {
            // The offset argument is ignored and Vector2D.Zero is passed instead.
            base.Initialize(referencedObject, render, Vector2D.Zero);
        }

        public override void Deinitialize()
        {
            var child = ReferencedObject.Children[0];
            // Guards only against a null first child.
            if (child != null)
            {
                child.PostStateMachineEvent(AnimationConvention.GetStopStateName());
            }
            // Clears the render list before base.Deinitialize runs, so the base sees an empty
            // render.
            Render.RenderedObjects.Clear();
            base.Deinitialize();
        }
    }
}
