/*
 * Animates the scene node named "crab" along a curve from its starting spot to the "flyto" node,
 * passing near "flymiddle". Initialize looks up all three nodes and records the start position, so
 * it must run before GetFairyAnim. Slot135SubstituteWildComponent plays this animation before
 * icons are substituted.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Actions;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot135.WildAnimations
{
    internal class Slot135FairyAnimationComponent : SlotComponent
    {
        /// <summary>
        /// Flight time in milliseconds for the curved move.
        /// </summary>
        private const int FlyDelay = 2000;
        private ControlNode _fairy;
        private AbstractNode _target;
        private AbstractNode _middlePosition;
        private Vector2D _startPosition;

        public override void Initialize()
        {
            base.Initialize();
            var env = MachineEnvironment.SlotScene;
            _fairy = env.BfSearch<ControlNode>("crab");
            _target = env.BfSearch<AbstractNode>("flyto");
            _middlePosition = env.BfSearch<AbstractNode>("flymiddle");
            // The start position is captured once, so every later play starts from the same spot
            // wherever the node last stopped.
            _startPosition = _fairy.TransformModel.Position;
        }

        public AbstractIntervalAction GetFairyAnim()
        {
            // Each play snaps the node back to the start and posts "appear", moves it over
            // FlyDelay using the middle node as the curve's control point, then posts "hide". The
            // middle and target positions are read when this method is called, so moving those
            // nodes later does not change an action that is already built.
            return new SequenceInterval(
                    new FuncIntervalAction(() =>
                        {
                            _fairy.TransformModel.Position = _startPosition;
                            _fairy.PostStateMachineEvent("appear");
                        }, true),
                    new QuadraticBezierMoveActionV3(_fairy, FlyDelay, _startPosition, _middlePosition.TransformModel.Position,
                        _target.TransformModel.Position),
                    new FuncIntervalAction(() => _fairy.PostStateMachineEvent("hide"), true)
                );
        }
    }
}
