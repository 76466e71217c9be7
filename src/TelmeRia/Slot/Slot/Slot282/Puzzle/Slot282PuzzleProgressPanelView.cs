/*
 * Progress panel view that animates a progress ball flying from a reel icon to OpenMapButton. The
 * ball is placed at the icon's reel position plus the position of a configured watermark offset
 * node. Its "show" state is then posted and awaited, and the "fly" state runs in parallel with a
 * linear move lasting FlyAnimationDuration milliseconds. Finally the ball is returned to
 * "default".
 */
using System;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.SlotCommon.Slot282.Puzzle;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Models;
using Monosyne.Scene.V3;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot282.Puzzle
{
    internal class Slot282PuzzleProgressPanelView : PuzzleProgressPanelView
    {
        #region Fields

        private readonly IStageHolder _stageHolder;

        private readonly Slot282PuzzleConfig _puzzleConfig;
        private readonly Lazy<AbstractNode> _puzzleOffsetNodeLazy;

        #endregion

        public Slot282PuzzleProgressPanelView(IStageHolder stageHolder, ISlotSceneProvider slotSceneProvider, Slot282PuzzleConfig puzzleConfig)
        {
            _stageHolder = stageHolder;
            _puzzleConfig = puzzleConfig;
            // Lazy postpones the scene lookup until the first fly animation, so the slot scene
            // does not have to exist at construction. The found node is then cached for every
            // later call.
            _puzzleOffsetNodeLazy = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>(_puzzleConfig.WatermarkOffsetNodeName));
        }

        #region Overrides

        protected override AbstractIntervalAction GetFlyBallAction(IconIndex icon, ControlNode progressBall)
        {
            // The token is captured when the action is built, so the task steps are tied to the
            // stage that was current then, not when they run.
            var token = _stageHolder.CurrentStage.StageCancellationToken;

            // In the series, the move step starts only after "show" completes. The "fly" state
            // event and the movement then run in parallel, and the move uses linear interpolation.
            return new SeriesAction(
                new FuncIntervalAction(() =>
                {
                    // For example, an icon at (100, 200) with an offset node at (10, -5) places
                    // the ball at (110, 195).
                    progressBall.TransformModel.Position = ReelEngine.GetIconPositionOnReels(icon) + GetWatermarkOffset();
                }, true),
                new LazyTaskAction(t => progressBall.PostStateMachineEventAsync("show", t), token),
                new ParallelInterval(
                    new LazyTaskAction(t => progressBall.PostStateMachineEventAsync("fly", t), token),
                    new MoveToObjectV3(progressBall, OpenMapButton) { DurationInMilliseconds = _puzzleConfig.FlyAnimationDuration }.WithInterpolateFunction(Vector2D.LinearInterpolation)),
                new FuncIntervalAction(() =>
                {
                    // The state is reset only after the parallel fly step ends, and the event is
                    // posted without waiting.
                    progressBall.PostStateMachineEvent("default");
                }, true));
        }

        #endregion

        private Vector2D GetWatermarkOffset()
        {
            // Only the X and Y of the node's calculated transform are used as the offset.
            var model = _puzzleOffsetNodeLazy.Value.CalculateTransformModel();

            return new Vector2D(model.PositionX, model.PositionY);
        }
    }
}
