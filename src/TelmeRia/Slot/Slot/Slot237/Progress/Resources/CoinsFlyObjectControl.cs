/*
 * Wraps the coin scene object that flies from a reel cell to a target node, exposing its node,
 * position, angle, state-machine events and a combined fly animation.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress.Resources {
    using Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Slots.Common.Screen;
    using Slots.Common.Scene.Resources.Slot;
    using Monosyne;

    [SlotResource("slot/coins.object")]
    public class CoinsFlyObjectControl : UiControl, IFlyObjectControl {
        public CoinsFlyObjectControl(AbstractNode rootNode) : base(rootNode) {
        }

        public AbstractNode Node => this;

        /// <summary>
        /// Three actions run in parallel: the show state animation, a move to flyTarget lasting the
        /// same number of milliseconds, and a delay of that length. The move therefore ends with
        /// the show animation. The duration is cast to int for the move, which drops any fraction.
        /// </summary>
        public AbstractIntervalAction GetFlyAction(AbstractNode flyTarget) {
            var showAnimation = _sceneObject.GetStateMachineAction("show");
            var animationDuration = showAnimation.DurationInMilliseconds;
            var moveAction = _sceneObject.GetMoveAction(flyTarget, (int) animationDuration);
            return new ParallelInterval(
                showAnimation,
                moveAction,
                new DelayAction(animationDuration)
            );
        }

        public void SetPosition(Vector2D position) {
            TransformModel.Position = position;
        }

        public void SetAngle(float angle) {
            TransformModel.Angle = angle;
        }

        public void PostEvent(string eventName) {
            _sceneObject.PostStateMachineEvent(eventName);
        }
    }
}
