/*
 * Plays a fly animation of the scene object with id exp_fly. Initialize sets that object's blend
 * state and creates a reference render node. It parents the node under the exp_fly_holder
 * container and the tickable root, then hands the object and the node to the activator.
 * StartAnimation builds a wait-then-move chain on the activator's reference model and starts it,
 * and StopAnimation stops the chain by its start position. The container's position is read once
 * at Initialize and subtracted from every incoming position.
 */
using System.Linq;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Components.ReferenceAnimation
{
    internal class ReferenceFliyngAnimationComponent : SlotComponent
    {
        private const string FlyingAnimationObjectId = "exp_fly";
        private const string FlyingAnimationContainerId = "exp_fly_holder";

        private readonly IReferenceObjectActivator _activator;
        /// <summary>
        /// Container position captured at Initialize, so later moves of the container are not
        /// reflected.
        /// </summary>
        private Vector2D _offset;
        
        public ReferenceFliyngAnimationComponent(IReferenceObjectActivator activator)
        {
            _activator = activator;
        }

        public override void Initialize()
        {
            base.Initialize();
            
            var scene = MachineEnvironment.SlotScene;

            var referenceObject = scene.FindById(FlyingAnimationObjectId);
            SetBlendState(referenceObject);
            
            var referenceSceneObject = BaseReferenceRenderFactory.CreateBaseReferenceRenderObject(MachineEnvironment.Game);
            
            var container = scene.FindById(FlyingAnimationContainerId);
            _offset = GetOffset(container);
            container.AddChild(referenceSceneObject.RendererComponent);
            MachineEnvironment.Tickable.AddChild(referenceSceneObject.RendererComponent);
            
            _activator.Initialize(referenceObject, referenceSceneObject);
        }

        private void SetBlendState(GameComponent animObject)
        {
            // Uses the first RenderStatesNode found under the object; First throws if there is
            // none.
            animObject.FindByType<RenderStatesNode>().First().RenderStatesComponent.BlendState =
                MachineEnvironment.Game.RenderSupport.BlendStatesManager.NonPremultAlphaBlend;
        }

        protected virtual Vector2D GetOffset(GameComponent featureContainer)
        {
            return featureContainer.GetTransformModel().Position;
        }

        /// <summary>
        /// Example: with the container at (100, 50), a start of (300, 200) is stored as (200, 150).
        /// The object waits waitDuration milliseconds there, then moves for duration milliseconds.
        /// </summary>
        public virtual void StartAnimation(Vector2D startPosition, Vector2D endPosition, int duration, int waitDuration)
        {
            var successor = new MovableReferenceSceneObject(_activator.ReferenceModelObject, startPosition - _offset,
                endPosition - _offset, duration);
            var waitAnim = new DelayedReferenceSceneObject(_activator.ReferenceModelObject, startPosition - _offset,
                waitDuration, successor);
            _activator.Start(waitAnim);
        }

        public virtual void StopAnimation(Vector2D startPos)
        {
            // Must receive the same startPosition given to StartAnimation, so that the offset
            // result equals the stored start exactly.
            _activator.Stop(startPos - _offset);
        }
    }
}
