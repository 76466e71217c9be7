/*
 * Sets up the Slot178 burst-wild fly effect. ProcessEnvironment loads the fly object, attaches it
 * and a movable render node to the fly_holder node, registers the render node with the tickable
 * root and builds the activator. StartAnimation and StopAnimation then pass positions, converted
 * into fly_holder space, to that activator. ProcessEnvironment must therefore run before either of
 * them.
 */
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using TelmeRia.Slot.ReferenceAnticipators;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot178.Animation.Reference
{
    internal class Slot178ReferenceFliyngAnimationComponent : EnvironmentComponent
    {
        private const string FlyObjectName = "slot/burstWildFly.object";
        /// <summary>
        /// Flight time, which the render node uses as the move action's duration in milliseconds.
        /// </summary>
        private const int FlyingDuration = 1000;
        private TickableObject _tickable;
        private GameComponent _slotScene;
        private Vector2D _slotPosition;
        private Slot178ReferenceObjectActivator _activator;
        private Vector2D _offset;
        
        public override void ProcessEnvironment()
        {
            _tickable = MachineEnvironment.Tickable;
            _slotScene = MachineEnvironment.SlotScene;
            // The interpolated string resolves to "slot_0".
            _slotPosition = _slotScene.BfSearch<GameComponent>($"slot_{0}").GetTransformModel().Position;
            _activator = CreateFeatureActivator();
        }

        private Slot178ReferenceObjectActivator CreateFeatureActivator()
        {
            var animationConvention = new AnimationNameConvention();
            var floatObject = Utils.Load(this.MachineEnvironment.ResourceFactory, FlyObjectName);

            var render = new Slot178MovableReferenceRenderNode(this.MachineEnvironment.Game);
            var flyHolder = _slotScene.BfSearch<GameComponent>("fly_holder");

            // The holder's position is stored so FixPosition can subtract it, making positions
            // relative to the holder.
            _offset = flyHolder.GetTransformModel().Position;
            
            flyHolder.AddChild(render);
            flyHolder.AddChild(floatObject);

            _tickable.AddChild(render);

            return new Slot178ReferenceObjectActivator(floatObject, animationConvention, render);
        }

        public void StartAnimation(Vector2D startPosition, Vector2D endPosition, float angle)
        {
            this._activator.Start(FixPosition(startPosition), FixPosition(endPosition), FlyingDuration, angle);
        }

        public void StopAnimation(Vector2D startPosition, Vector2D endPosition)
        {
            // Needs the same end position as the matching StartAnimation, because the activator
            // matches entries by exact coordinates.
            this._activator.Stop(FixPosition(startPosition), FixPosition(endPosition));
        }

        /// <summary>
        /// Converts from slot space to holder space; for example, slot at (100,50), holder at
        /// (20,10) and input (300,200) give (380,240).
        /// </summary>
        private Vector2D FixPosition(Vector2D position)
        {
            return new Vector2D(
                _slotPosition.X + position.X - _offset.X,
                _slotPosition.Y + position.Y - _offset.Y
            );
        }
    }
}
