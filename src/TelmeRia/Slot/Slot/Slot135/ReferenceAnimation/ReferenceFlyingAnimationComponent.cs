/*
 * Sets up the flying reference animation and forwards start and stop calls to an injected
 * activator. Initialize creates a movable render node under the holder container and attaches it
 * to the machine's tickable. It then hands the activator the flying object, the render node and
 * the holder's position. Start and Stop pass positions straight through. Deinitialize releases the
 * activator before the base teardown.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using ReelsEngine.V2ToV3Migration;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using TelmeRia.Shared.Slot.Common.ReferenceObjects;

namespace TelmeRia.Slot.Slot.Slot135.ReferenceAnimation
{
    internal class ReferenceFlyingAnimationComponent : SlotComponent
    {
        private const string FlyingAnimationObjectId = "exp_fly";
        private const string FlyingAnimationContainerId = "exp_fly_holder";

        private TickableObject _tickable;
        private GameComponent _slotScene;

        private readonly IReferenceObjectActivator _activator;

        public ReferenceFlyingAnimationComponent(IReferenceObjectActivator activator)
        {
            _activator = activator;
        }

        public override void Initialize()
        {
            base.Initialize();

            _tickable = MachineEnvironment.Tickable;
            _slotScene = MachineEnvironment.SlotScene;

            var render = new MovableReferenceRenderNode(MachineEnvironment.Game);

            var flyingAnimationObject = _slotScene.FindById<AbstractNode>(FlyingAnimationObjectId);

            var parent = _slotScene.BfSearch<ContainerNode>(FlyingAnimationContainerId);
            
            // The holder's position becomes the offset that the activator subtracts from incoming
            // positions, which turns them into holder-local coordinates.
            var offset = parent.TransformModel.Position;

            parent.AddChild(render);
            // The render node is placed in the holder's scene tree and is also added to the
            // tickable.
            _tickable.AddChild(render);

            // Initialize must run before StartAnimation or StopAnimation, because the activator
            // receives its object, render node and offset only here.
            _activator.Initialize(flyingAnimationObject, render, offset);
        }

        public virtual void StartAnimation(Vector2D startPos, Vector2D endPos, int duration)
        {
            _activator.Start(startPos, endPos, duration);
        }

        public virtual void StopAnimation(Vector2D startPos)
        {
            _activator.Stop(startPos);
        }

        public override void Deinitialize()
        {
            _activator.Deinitialize();
            base.Deinitialize();
        }
    }
}
