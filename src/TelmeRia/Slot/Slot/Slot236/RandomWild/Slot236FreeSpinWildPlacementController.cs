/*
 * Animates free-spin wilds flying from the wild counter to their reel cells. PlaceAsyncInternal
 * starts one flight per wild, each launched FlightInterval ms after the previous one, while the
 * counter steps through spin counts. Each flight goes to a balanced way point, follows that way
 * point's row-by-row path to its cell, then disappears and writes the wild into the response's
 * view reels. After all flights and the indicator's win animation finish, the way point loads are
 * reset for the next round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Counters;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot236.FlyingWild;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Helpers;
using Slots.Common.Utils.AnimatePropertyActions;
using Point = Monosyne.Point;

namespace TelmeRia.Slot.Slot.Slot236.RandomWild
{
    public class Slot236FreeSpinWildPlacementController : Slot236WildPlacementControllerBase
    {
        /// <summary>
        /// Duration in ms of each flight leg. A flight has one leg to the way point plus one leg
        /// per row, so a wild on row 2 flies 4 legs over 1800 ms.
        /// </summary>
        private const int SinglePointFlightDuration = 450;
        private const int ScaleDuration = 350;
        private const int FlightInterval = 350;

        private readonly ICounter _wildCounter;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IFramePulse _framePulse;
        private readonly SlotUiControlFactory _controlFactory;
        private readonly IReelEngine _reelEngine;
        /// <summary>
        /// These lookups run on first use rather than in the constructor, so the scenes only need
        /// to exist by the first placement.
        /// </summary>
        private readonly Lazy<ControlNode> _wildCounterNode;
        private readonly Lazy<ControlNode> _indicator;
        private readonly Lazy<Slot236WayPointBalanceController> _wayPointController;
        private readonly Vector2D _scaleFactor = new Vector2D(1.3f, 1.3f);
        private readonly Lazy<ISoundPlayerWrapper> _wildSound;

        public Slot236FreeSpinWildPlacementController(
            ICounter wildCounter,
            IResponseProvider<SpinResponse> responseProvider,
            ISlotSceneProvider slotSceneProvider,
            IFramePulse framePulse,
            SlotUiControlFactory controlFactory,
            IReelEngine reelEngine) : base(slotSceneProvider)
        {
            _wildCounter = wildCounter;
            _responseProvider = responseProvider;
            _framePulse = framePulse;
            _controlFactory = controlFactory;
            _reelEngine = reelEngine;

            _wildCounterNode = new Lazy<ControlNode>(() =>
                SceneProvider.SlotScene.FindById<ControlNode>("counter_wilds"));

            _indicator = new Lazy<ControlNode>(() =>
                WildsContainer.Value.FindById<ControlNode>("wild_indicator"));

            _wayPointController = new Lazy<Slot236WayPointBalanceController>(CreateWayPointController);

            _wildSound = new Lazy<ISoundPlayerWrapper>(() =>
                SceneProvider.SoundScene.FindById("fly_wild_sound").ToSoundWrapper());
        }

        private Slot236WayPointBalanceController CreateWayPointController()
        {
            return new Slot236WayPointBalanceController(_reelEngine.ReelConfig.ReelCount,
                WildsContainer.Value, "way_point_{0}");
        }

        protected override async Task PlaceAsyncInternal(IList<IconIndex> wildIndexes, CancellationToken token)
        {
            // Counts run from endSpinsCount - 1 down to startSpinsCount, one per wild. For
            // example, start 3 with two wilds gives end 5, so wild 0 gets count 4 at delay 0 and
            // wild 1 gets count 3 at delay 350.
            var startSpinsCount = _responseProvider.Current.GetProgressiveState().RemainingProgress();
            var endSpinsCount = startSpinsCount + wildIndexes.Count;
            var flightDelay = 0;
            var wildIdx = 0;
            var tasks = new List<Task>();
            // The indicator's win animation is awaited together with the flights.
            tasks.Add(_indicator.Value.PostStateMachineEventAsync("win", token));
            for (var drawableValue = endSpinsCount - 1; drawableValue >= startSpinsCount; drawableValue--)
            {
                // Each SetCount here overwrites the previous one, so after the loop the counter
                // shows startSpinsCount until each flight sets its own count as it launches.
                _wildCounter.SetCount(drawableValue);
                tasks.Add(PlaceSingleWildAsync(flightDelay, drawableValue, wildIndexes[wildIdx++], token));
                flightDelay += FlightInterval;
            }
            _wildSound.Value.Play();
            // The sound is stopped and the loads are reset only after every flight and the
            // indicator task have completed.
            await Task.WhenAll(tasks).WithCancellation(token);
            _wildSound.Value.Stop();
            _wayPointController.Value.Reset();
            _indicator.Value.PostStateMachineEvent("anim");
        }

        /// <summary>
        /// delay is the wait in ms before launch, and count is the value shown on the counter at
        /// launch.
        /// </summary>
        private async Task PlaceSingleWildAsync(int delay, int count, IconIndex position, CancellationToken token)
        {
            var movingObject = await _controlFactory.CreateAndInitializeAsync<Slot236FlyingWild>(token);
            WildsContainer.Value.AddChild(movingObject);
            // Recorded in PlacedWilds so the base Clear can later remove it from the container.
            PlacedWilds.Add(movingObject);
            // Drawn just beneath the counter node and starting at its position, so the wild
            // appears to emerge from the counter.
            movingObject.DrawOrder = _wildCounterNode.Value.DrawOrder - 1;
            movingObject.TransformModel.Position = _wildCounterNode.Value.TransformModel.Position;
            // Scales the counter from 1.3 back to normal size over 350 ms as each wild launches.
            var scaleAction = new ScaleAction(_wildCounterNode.Value, ScaleDuration, _scaleFactor, Vector2D.One)
                .WithInterpolateFunction(Vector2D.LinearInterpolationDelegate);
            await _framePulse.StartActionAsync(new SequenceInterval(
                    new EmptyIntervalAction(delay),
                    new ParallelInterval(
                        scaleAction,
                        new FuncIntervalAction(() => { _wildCounter.SetCount(count); }, true),
                        BuildMoveAction(movingObject, position)
                    ),
                    new ParallelInterval(
                        movingObject.GetDisappearAction(),
                        new FuncIntervalAction(() =>
                        {
                            // Runs after the disappear step and records the wild's icon id in the
                            // current response's view reels at its cell.
                            _responseProvider.Current.ViewReels[position.Reel][position.Line] = position.DrawableIndex;
                        }, true)
                    )),
                token);
        }

        private AbstractIntervalAction BuildMoveAction(AbstractNode movingObject, IconIndex position)
        {
            var actions = new List<AbstractIntervalAction>();
            // GetWayPoint also increments the chosen way point's load, which steers later flights
            // toward neighbouring way points with fewer flights.
            var wayPoint = _wayPointController.Value.GetWayPoint(position.Reel);
            actions.Add(new MoveToObjectV3(movingObject, wayPoint.WayPoint)
                .WithInterpolateFunction(Interpolate)
                .WithDuration(SinglePointFlightDuration));
            var points = wayPoint.CalculatePath(position);
            foreach (var point in points)
            {
                // Path points carry the reel in X and the row in Y.
                var pos = _reelEngine.GetIconMiddlePosition(new IconIndex(point.X, point.Y, 0));
                actions.Add(new MoveToPositionActionV3(movingObject, pos, SinglePointFlightDuration)
                    .WithInterpolateFunction(Interpolate));
            }
            return new SequenceInterval(actions);
        }

        /// <summary>
        /// This is a quadratic Bezier with control point (start.X, end.Y). The curve leaves start
        /// heading vertically toward the target row and arrives moving horizontally.
        /// </summary>
        private Vector2D Interpolate(Vector2D start, Vector2D end, float t)
        {
            return Vector2D.SquaredBezierInterpolation(start, new Vector2D(start.X, end.Y), end, t);
        }
    }
}
