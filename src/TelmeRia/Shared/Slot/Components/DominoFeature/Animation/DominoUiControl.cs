using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Shared.Slot.Components.DominoFeature.Animation
{
    /// <summary>
    /// One flying domino, of the kind its scene is named by ("common" or "gold"); it shows its dots as the
    /// board's slots do (a state per dot count on each half), appears on a reel cell and flies to the board.
    /// </summary>
    [SlotResource("slot/feature/domino/anims/{0}/scene.object")]
    public class DominoUiControl : UiControl
    {
        private const float FlyDuration = 500;

        private ControlNode _topSlice;
        private ControlNode _bottomSlice;

        public DominoUiControl(AbstractNode rootNode)
            : base(rootNode) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _topSlice = _sceneObject.FindById<ControlNode>("domino_slice_up");
            _bottomSlice = _sceneObject.FindById<ControlNode>("domino_slice_down");
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            Hidden = true;
        }

        public void SetDomino(int topDots, int bottomDots)
        {
            _topSlice.PostStateMachineEvent(topDots.ToString());
            _bottomSlice.PostStateMachineEvent(bottomDots.ToString());
        }

        /// <summary>
        /// Puts the domino, upright, at the position and plays its show state.
        /// </summary>
        public AbstractIntervalAction GetAppearAction(Vector2D position)
        {
            return new SequenceInterval(
                new FuncIntervalAction(() =>
                {
                    TransformModel.Position = position;
                    TransformModel.Angle = 0;
                    Hidden = false;
                }),
                _sceneObject.PostStateMachineEventAndWait("show"));
        }

        /// <summary>
        /// Moves the domino from its cell to the target while it turns to the angle of the board slot it lands in.
        /// </summary>
        public AbstractIntervalAction GetFlyAction(Vector2D start, Vector2D target, float angle)
        {
            var move = new InterpolateIntervalAction<Vector2D>()
                .WithParameters(FlyDuration, start, target, Vector2D.LinearInterpolationDelegate)
                .WithAction(position => TransformModel.Position = position);
            var turn = new InterpolateIntervalAction<float>()
                .WithParameters(FlyDuration, 0f, angle, MathHelper.LinearFloatInterpolationDelegate)
                .WithAction(value => TransformModel.Angle = value);
            return new ParallelInterval(move, turn);
        }

        public AbstractIntervalAction GetHideAction()
        {
            return new SequenceInterval(
                _sceneObject.PostStateMachineEventAndWait("hide"),
                new FuncIntervalAction(() => Hidden = true));
        }
    }
}
