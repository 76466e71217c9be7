/*
 * Builds this slot's win-line animation. When the slot starts, one star-splash node per reel is
 * placed under the lines holder. CreateLineAnimation then returns an action that sends a flame
 * along the winning line while a timed chain of star explosions runs beside it. The flame's path
 * comes from the line's mesh vertices, which are collapsed into centre points. Each splash sits on
 * a reel cell, taken from a win icon or, on other reels, from the row the line crosses there.
 * Load, ProcessEnvironment and OnSlotStarted must run before CreateLineAnimation, and each spin
 * start posts "anim" to every splash.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Graphics;
using Monosyne.Scene.V3;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Lines;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using Slots.Common.Machines;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot74
{
    public class Slot74LineAnimationComponent : EnvironmentComponent
    {
        /// <summary>
        /// Indexed by reel: entry i is the splash for reel i, filled with ReelCount nodes by
        /// LoadStarSplash.
        /// </summary>
        private List<ControlNode> _starSplash = new List<ControlNode>();

        private const string LinesFlameNodeName = "lines_flame";
        private const string StarSplashScenePath = "slot/starsplash.object";
        private const string FinalFlyingPositionNodeName = "final_flying_position";
        /// <summary>
        /// Milliseconds per flame hop and per explosion step; both timelines are built from
        /// multiples of this value.
        /// </summary>
        private const int LinesFlameDuration = 200;


        private IResourceFactory _resourceFactory;
        private IReelsConfig _reelConfig;
        private BaseReelsGame _reelsGame;

        private ContainerNode _linesHolder;

        private ControlNode _linesFlame;
        private AbstractNode _finalFlyingPosition;
        private GameComponent _gameScene;

        public override void ProcessEnvironment()
        {
            _reelConfig = MachineEnvironment.ReelEngine.ReelConfig;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _reelsGame = context.ReelsGame;
            _gameScene = context.GameScene;
            _resourceFactory = context.ResourceFactory;
        }

        public override void Initialize()
        {
            base.Initialize();

            if (_reelsGame?.GameLogic != null)
            {
                _reelsGame.GameLogic.MakeRequest.Entering += OnSpin;
            }
        }

        public override void Unload(LoadContext context)
        {
            if (_reelsGame?.GameLogic?.MakeRequest != null)
            {
                _reelsGame.GameLogic.MakeRequest.Entering -= OnSpin;
            }

            // A later LoadStarSplash then starts from an empty list instead of appending after old
            // entries.
            _starSplash.Clear();
            
            base.Unload(context);
        }

        private void OnSpin()
        {
            foreach (var spash in _starSplash)
            {
                spash.PostStateMachineEventAsync("anim");
            }
        }

        public override void OnSlotStarted()
        {
            _linesFlame = _gameScene.FindById<ControlNode>(LinesFlameNodeName);
            _finalFlyingPosition = _gameScene.FindById<AbstractNode>(FinalFlyingPositionNodeName);
            // Splash positions and the line's polyline points are both treated as this node's
            // local coordinates.
            _linesHolder = _gameScene.FindById<ContainerNode>(MachineEnvironment.SlotParams.ResourceConvention.LinesHolderName);
            
            LoadStarSplash();
        }

        private void LoadStarSplash()
        {
            for (int i = 0; i < _reelConfig.ReelCount; i++)
            {
                var splash = _resourceFactory.Load<AbstractNode>(StarSplashScenePath) as ControlNode;
                _linesHolder.AddChild(splash);
                _starSplash.Add(splash);
            }
        }

        /// <summary>
        /// Fixed value, whatever the reel count; e.g. with five reels the flame chain is six 200 ms
        /// moves, totalling 1200 ms.
        /// </summary>
        public static float GetLineActionDuration()
        {
            return 1200f;
        }

        /// <summary>
        /// Runs two timelines in parallel: the flame sequence (setup, one 200 ms hop per reel, one
        /// hop to the final position) and the explosions (a 200 ms lead-in, then 200 ms per win
        /// icon). winIcons must hold at least one entry, since winIcons[0] sets the direction. Five
        /// reels and three win icons give 1200 ms against 800 ms.
        /// </summary>
        public AbstractIntervalAction CreateLineAnimation(List<IconIndex> winIcons, ColoringLine winLine)
        {
            var sequenceList = new List<AbstractIntervalAction>();

            // Setup runs when the sequence starts, before the first hop, so each splash the flame
            // moves toward already sits on its reel cell.
            sequenceList.Add(new FuncIntervalAction(() =>
            {
                SetStarsPositions(winIcons);

                List<Vector2D> models = GetPolylinePoints(winLine);

                Vector2D firstPoint = _linesHolder.CalculateLocalToWorld(models.FirstOrDefault());
                Vector2D lastPoint = _linesHolder.CalculateLocalToWorld(models.LastOrDefault());

                // If the first win icon is on reel 0, the flame runs from the first polyline point
                // to the last; otherwise the ends swap, matching the reversed hop order below.
                if (winIcons[0].Reel == 0)
                {
                    _linesFlame.TransformModel.Position = _linesFlame.Parent.CalculateWorldToLocal(firstPoint);
                    _finalFlyingPosition.TransformModel.Position = _finalFlyingPosition.Parent.CalculateWorldToLocal(lastPoint);
                }
                else
                {
                    _linesFlame.TransformModel.Position = _linesFlame.Parent.CalculateWorldToLocal(lastPoint);
                    _finalFlyingPosition.TransformModel.Position = _finalFlyingPosition.Parent.CalculateWorldToLocal(firstPoint);
                }

                // Win reels were already placed at their icon's cell; each other reel gets the row
                // where the line crosses that reel's column.
                for (int i = 0; i < _reelConfig.ReelCount; i++)
                {
                    if (winIcons.Exists(icon => icon.Reel == i)) continue;
                    var splashPositionIndex = GetNearestPosition(models, i);
                    SetStarPosition(i, splashPositionIndex);
                }

                _linesFlame.PostStateMachineEventAsync("anim");
            }));

            // Hops visit every reel's splash in order, including reels with no win icon: left to
            // right from reel 0, or right to left from the last reel.
            if (winIcons[0].Reel == 0)
            {
                for (int i = 0; i < _reelConfig.ReelCount; i++)
                {
                    sequenceList.Add(new MoveToObjectV3(_linesFlame, _starSplash[i])
                    {
                        DurationInMilliseconds = LinesFlameDuration
                    }.WithInterpolateFunction(Vector2D.LinearInterpolationDelegate));
                }
            }
            else
            {
                for (int i = _reelConfig.ReelCount - 1; i >= 0; i--)
                {
                    sequenceList.Add(new MoveToObjectV3(_linesFlame, _starSplash[i])
                    {
                        DurationInMilliseconds = LinesFlameDuration
                    }.WithInterpolateFunction(Vector2D.LinearInterpolationDelegate));
                }
            }

            var finalMove = new MoveToObjectV3(_linesFlame, _finalFlyingPosition)
            {
                DurationInMilliseconds = LinesFlameDuration
            }.WithInterpolateFunction(Vector2D.LinearInterpolationDelegate);

            // Returns the flame to "default" once it reaches the final position, ending the "anim"
            // state posted in setup.
            finalMove.Done += () =>
            {
                _linesFlame.PostStateMachineEventAsync("default");
            };

            sequenceList.Add(finalMove);

            return new ParallelInterval(
                new SequenceInterval(sequenceList),
                MakeExplosionsAction(winIcons)
            );
        }

        private AbstractIntervalAction MakeExplosionsAction(List<IconIndex> winIcons)
        {
            var explosionList = new List<AbstractIntervalAction>();

            // This branch runs in parallel with the flame sequence and does not wait for its
            // setup, so it places the win splashes itself.
            explosionList.Add(new FuncIntervalAction(() =>
            {
                SetStarsPositions(winIcons);
            }));

            // Lasts one flame hop, so the first explosion fires as the first hop ends.
            explosionList.Add(ActionPlans.Delay(LinesFlameDuration));

            // Explosions follow winIcons order: one "play" per icon, 200 ms apart, on the splash
            // of that icon's reel.
            foreach (var icon in winIcons)
            {
                explosionList.Add(new FuncIntervalAction(
                    () =>
                    {
                        SetStarState(icon.Reel, "play");
                    }
                ));

                explosionList.Add(ActionPlans.Delay(LinesFlameDuration));
            }

            return new SequenceInterval(explosionList);
        }

        private void SetStarsPositions(List<IconIndex> winIcons)
        {
            foreach (var ind in winIcons)
            {
                SetStarPosition(ind.Reel, ind.Line);
            }
        }

        private void SetStarPosition(int reel, int line)
        {
            if (reel >= _starSplash.Count) return;
            _starSplash[reel].TransformModel.Position = new Vector2D(_reelConfig.SymbolSize.X * reel + (_reelConfig.SymbolSize.X * 0.5f),
                                                                                      _reelConfig.SymbolSize.Y * line + (_reelConfig.SymbolSize.Y * 0.5f));
        }

        private void SetStarState(int reel, string state)
        {
            if (reel >= _starSplash.Count) return;
            _starSplash[reel].PostStateMachineEvent(state);
        }

        /// <summary>
        /// Walks the vertices in adjacent pairs. If a vertex and the next lie within twice the line
        /// width on both axes, their midpoint is kept and the next vertex is skipped; a vertex far
        /// from its neighbour adds nothing.
        /// </summary>
        private List<Vector2D> GetPolylinePoints(ColoringLine winLine)
        {
            var initialList = new List<Vector2D>();

            float lineWidth = winLine.Line.Width;

            for (int i = 0; i < winLine.Line.Vertices.Length; i++)
            {
                if (i + 1 >= winLine.Line.Vertices.Length) break;
                if (CompareVertices(winLine.Line.Vertices[i].Position, winLine.Line.Vertices[i + 1].Position, lineWidth))
                {
                    initialList.Add(GetMiddlePosition(new List<Vector2D>()
                    {
                        winLine.Line.Vertices[i].Position,
                        winLine.Line.Vertices[i + 1].Position
                    }));
                    // Together with the loop's own increment this moves ahead by two, so each
                    // vertex joins at most one pair.
                    i++;
                }
            }

            return OptimizeResults(initialList, lineWidth);
        }

        /// <summary>
        /// Second pass over the centre points: close neighbours merge into their midpoint, any
        /// other point is kept, and a last unpaired point is always kept.
        /// </summary>
        private List<Vector2D> OptimizeResults(List<Vector2D> points, float lineWidth)
        {
            var resultList = new List<Vector2D>();
            for (int i = 0; i < points.Count; i++)
            {
                if (i + 1 >= points.Count)
                {
                    resultList.Add(points[i]);
                    break;
                }
                if (CompareVertices(points[i], points[i + 1], lineWidth))
                {
                    resultList.Add(GetMiddlePosition(new List<Vector2D>()
                    {
                        points[i],
                        points[i + 1]
                    }));
                    i++;
                }
                else
                {
                    resultList.Add(points[i]);
                }
            }

            return resultList;
        }

        /// <summary>
        /// True when both axis gaps are at most 2 * lineWidth; e.g. width 10 with (100,50) and
        /// (115,62) gives gaps 15 and 12, within 20, so they merge to (107.5, 56).
        /// </summary>
        private bool CompareVertices(Vector2D first, Vector2D second, float lineWidth)
        {
            if (GetDifference(first.X, second.X) > lineWidth * 2 || GetDifference(first.Y, second.Y) > lineWidth * 2)
            {
                return false;
            }

            return true;
        }

        private float GetDifference(float first, float second)
        {
            if (first > second)
            {
                return (first - second);
            }
            else
            {
                return (second - first);
            }
        }

        /// <summary>
        /// Component-wise average; callers always pass exactly two points.
        /// </summary>
        private Vector2D GetMiddlePosition(List<Vector2D> vectors)
        {
            var fullX = 0.0f;
            var fullY = 0.0f;
            foreach (var vector in vectors)
            {
                fullX += vector.X;
                fullY += vector.Y;
            }

            return new Vector2D(fullX / vectors.Count, fullY / vectors.Count);
        }

        /// <summary>
        /// Finds the first point from index 1 whose X lies strictly inside the reel's column and
        /// turns its Y into a row by truncating division (symbol height 180, Y 400 gives row 2). If
        /// no point matches, point 0's row is used.
        /// </summary>
        private int GetNearestPosition(List<Vector2D> winLinePoints, int reel)
        {
            var minX = _reelConfig.SymbolSize.X * reel;
            var maxX = minX + _reelConfig.SymbolSize.X;
            var pointIndex = winLinePoints.FindIndex(1, point => (point.X > minX && point.X < maxX));

            if (pointIndex == -1)
            {
                return (int)(winLinePoints[0].Y / _reelConfig.SymbolSize.Y);
            }

            return (int)(winLinePoints[pointIndex].Y / _reelConfig.SymbolSize.Y);
        }
    }
}
