/*
 * During free spins, when the stopped reels show icon id 33, animates flights from that icon to
 * every random-wild position, plays a static animation on each, then swaps them for their
 * replacement icons. Run builds three timed interval actions from the same wild list and launches
 * them in parallel on a launcher driven by the game frame pulse. It holds the runner awaiter until
 * all three finish. Substitute entities made by the swap are removed when the swap finishes and
 * again when the MakeRequest state exits, which also makes every reel entity visible.
 */
namespace TelmeRia.Slot.Slot.Slot178.Animation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using TelmeRia.Core;
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Slot.Components;
    using ReelsEngine.Components;
    using TelmeRia.Slot.Slot.Slot142.RandomWild;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors;
    using TelmeRia.Slot.Slot.Slot178.Animation.Reference;
    using TelmeRia.Shared.Slot.MultiEngine;
    using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Entities;
    using Index = Monosyne.Entities.Index;
    using Monosyne;
    using Slots.Common.Utils;
    using TelmeRia.Shared.Slot.ReelEngineInfra;

    internal class Slot178ReferenceFrespinWildReplacerComponent : SlotComponent, IRunnerComponent
    {
        private readonly IIconReplaceRule _iconReplaceRule;
        private readonly IActivityEngineDetector _freeSpinDetector;
        private readonly Slot178SoundComponent _soundsComponent;
        private readonly Slot178ReferenceFliyngAnimationComponent _fliyngAnimationComponent;
        private readonly Slot178StaticReferenceAnimationComponent _staticAnimationComponent;
        /// <summary>
        /// Degrees per radian, used only by GetAngleTrig.
        /// </summary>
        private const double RadToDeg = 57.2957763671875;
        /// <summary>
        /// All durations and delays are in the same units as EmptyIntervalAction. Measured from
        /// launch: flights stop near 1292, static animations run from 810 to about 1810, and icons
        /// transform at 1310, during the static animation.
        /// </summary>
        private const int StaticIconsAnimDuration = 1000;
        private const int MovingObjectsAnimDuration = 1292;
        private const int StaticIconsAnimationDelay = 810;
        private const int TransformIconsDelay = 1310;

        private Index _drawableIndex;
        private ReelEngine _reelEngine;
        private ActionLauncher _actionLauncher;
        /// <summary>
        /// Half a symbol's size, added to a top-left reel position to get the symbol centre that
        /// flights start and end at.
        /// </summary>
        private Vector2D _symbolOffset;

        public Slot178ReferenceFrespinWildReplacerComponent(
            IIconReplaceRule iconReplaceRule,
            IActivityEngineDetector freeSpinDetector,
            Slot178SoundComponent soundsComponent,
            Slot178ReferenceFliyngAnimationComponent fliyngAnimationComponent,
            Slot178StaticReferenceAnimationComponent staticAnimationComponent)
        {
            _iconReplaceRule = iconReplaceRule;
            _freeSpinDetector = freeSpinDetector;
            _soundsComponent = soundsComponent;
            _fliyngAnimationComponent = fliyngAnimationComponent;
            _staticAnimationComponent = staticAnimationComponent;
        }

        public override void Initialize()
        {
            // Runs first; the cast below requires a multi-engine machine environment.
            base.Initialize();
            var multieEngine = (MultiEngineMachineEnvironment) MachineEnvironment;
            // Only the first reel engine is animated and updated.
            _reelEngine = multieEngine.MultiReelEngines.ReelEngines[0];
            var size = multieEngine.MultiReelEngines.ReelEngines.First().ReelConfig.SymbolSize;
            // Example: a symbol size of 200x160 gives an offset of (100,80).
            _symbolOffset = new Vector2D(size.X / 2, size.Y / 2);
            _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
        }

          public override void Subscribe()
        {
            base.Subscribe();
            // Paired with the removal in Unsubscribe, so the handler is attached at most once per
            // subscribe cycle.
            GameStateMachine.MakeRequest.Exited += ShowAllEntities;
        }

        public override void Unsubscribe()
        {
            // Guards the case where the state machine was never assigned.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Exited -= ShowAllEntities;
            }

            base.Unsubscribe();
        }

        private void ShowAllEntities()
        {
            // The handler can fire before Initialize has set the engine; then it does nothing.
            if (_reelEngine == null)
            {
                return;
            }

            // Removes leftover substitution entities before unhiding everything, so only the real
            // entities are shown.
            _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
            foreach (var entity in _reelEngine.EntitiesEngine.GetAllEntities().Array)
            {
                _reelEngine.SetVisible(entity, true);
            }
        }

        /// <summary>
        /// Returns without touching the awaiter when nothing qualifies, so the runner is never held
        /// in that case.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            var current = GameStateMachine.Stop.CurrentResponse;
            var previous = GameStateMachine.Stop.PreviousResponse;
            // Both the free-spin state and the presence of icon 33 are required; the second check
            // also guarantees that GetFeatureIconPosition finds a position.
            if (!_freeSpinDetector.IsActive(current.ViewReels, current, previous)
                || !WildIconDetected(current))
            {
                return;
            }

            var wildIcons = GetWildIcons(current);
            if (!wildIcons.Any())
            {
                return;
            }

            // Taken only after every early return, and released only after all three animations
            // complete.
            awaiter.AddRef();
            var featureIconPos = GetFeatureIconPosition(current);

            // All three actions are built now, so their positions and stopped icon ids are fixed
            // before any delay runs.
            var movingTask = GetMovingAction(wildIcons, featureIconPos);
            var staticTask = GetStaticAnimIconsAction(wildIcons);
            var transformTask = GetTransformIconsAnimation(wildIcons);

            await _actionLauncher.StartActionAsync(
                new ParallelInterval(
                    movingTask,
                    new SequenceInterval(new EmptyIntervalAction(StaticIconsAnimationDelay), staticTask),
                    new SequenceInterval(new EmptyIntervalAction(TransformIconsDelay), transformTask)));
            awaiter.Release();
        }

        private bool WildIconDetected(SpinResponse current) =>
            current.ViewReels.SelectMany(i => i).Contains(33);

        /// <summary>
        /// Scans reel by reel, then line by line, so the list is ordered by reel and then by line.
        /// </summary>
        private List<IconIndex> GetWildIcons(SpinResponse current)
        {
            var wildIconsPositions = new List<IconIndex>();
            var viewReels = current.ViewReels;
            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    var iconIndex = viewReels[i][j];
                    if (_iconReplaceRule.IsRandomWildIcon(iconIndex))
                    {
                        wildIconsPositions.Add(new IconIndex(i, j, iconIndex, true));
                    }
                }
            }

            return wildIconsPositions;
        }

        /// <summary>
        /// If icon 33 appears more than once, the last match in scan order wins; if it is absent,
        /// null is returned.
        /// </summary>
        private IconIndex GetFeatureIconPosition(SpinResponse current)
        {
            IconIndex featureIconIndex = null;
            var viewReels = current.ViewReels;
            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    if (viewReels[i][j] == 33)
                    {
                        featureIconIndex = new IconIndex(i, j, 33, true);
                    }
                }
            }

            return featureIconIndex;
        }

        private AbstractIntervalAction GetTransformIconsAnimation(
            List<IconIndex> icons)
        {
            var tasks = new List<AbstractIntervalAction>();
            foreach (var icon in icons)
            {
                var reel = icon.Reel;
                var line = icon.Line;
                // Read while the action is built, so the replacement uses the icon that was
                // stopped before the transform delay.
                var drawId = _reelEngine.GetStopedIconIndex(reel, line);
                var animAction = new FuncIntervalAction(() =>
                {
                    var newIconId = _iconReplaceRule.GetReplacedWildIcon(drawId);
                    // Substitutes the entity on screen, then writes the new id into the stopped
                    // entity's drawable component so later reads see the replaced icon.
                    _reelEngine.SubstituteEntity(reel, line, drawId, newIconId, false);
                    _reelEngine.GetForceStopedEntity(reel, line).Set(_drawableIndex, newIconId);
                });
                tasks.Add(animAction);
            }

            // Marker entities are removed only after every substitution in the parallel group has
            // run.
            return new SequenceInterval(
                new ParallelInterval(tasks),
                new FuncIntervalAction(
                    () => _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker)));
        }


        private AbstractIntervalAction GetStaticAnimIconsAction(List<IconIndex> icons)
        {
            List<AbstractIntervalAction> stratAnim = new List<AbstractIntervalAction>();
            List<AbstractIntervalAction> stopAnim = new List<AbstractIntervalAction>();
            foreach (var transfromFeatureIcon in icons)
            {
                var reel = transfromFeatureIcon.Reel;
                var line = transfromFeatureIcon.Line;
                stratAnim.Add(new FuncIntervalAction(
                    () => _staticAnimationComponent.StartAnimation(PositionInReels(reel, line))));
                stopAnim.Add(new FuncIntervalAction(
                    () => _staticAnimationComponent.StopAnimation(PositionInReels(reel, line))));
            }

            // Every start runs together, then a fixed wait, then every stop, so all icons animate
            // in step whatever their count.
            return new SequenceInterval(
                new ParallelInterval(stratAnim),
                new EmptyIntervalAction(StaticIconsAnimDuration),
                new ParallelInterval(stopAnim)
            );
        }

        private AbstractIntervalAction GetMovingAction(List<IconIndex> icons, IconIndex featureIcon)
        {
            var increaseMultiplierTasks = new List<AbstractIntervalAction>();
            // The sound is queued as the first task of the start group, so it plays once at
            // launch, not once per icon.
            increaseMultiplierTasks.Add(new FuncIntervalAction(
                 () => _soundsComponent.PlaySound(Slot178SoundType.BurstWildTransiton)));

            var flyingTasks = new List<AbstractIntervalAction>();
            // Computed once and shared by every flight; the null-check in Run makes featureIcon
            // safe to read here.
            var featureIconPosition = PositionInReels(featureIcon.Reel, featureIcon.Line);
            foreach (var transfromFeatureIcon in icons)
            {
                var reel = transfromFeatureIcon.Reel;
                var line = transfromFeatureIcon.Line;
                var currentIconPosition = PositionInReels(reel, line);

                // Each flight goes from the centre of icon 33 to the centre of one wild, and its
                // angle is computed from those same centres.
                increaseMultiplierTasks.Add(new FuncIntervalAction(
                () => _fliyngAnimationComponent.StartAnimation(
                featureIconPosition + _symbolOffset,
                currentIconPosition + _symbolOffset,
                GetFlyingAngle(featureIconPosition + _symbolOffset, currentIconPosition + _symbolOffset))));

                // The stop call receives the same start and end points, which presumably lets it
                // identify the flight to stop.
                flyingTasks.Add(new FuncIntervalAction(
                () => _fliyngAnimationComponent.StopAnimation(featureIconPosition + _symbolOffset, currentIconPosition + _symbolOffset)));
            }

            return new SequenceInterval(
                new ParallelInterval(increaseMultiplierTasks),
                new EmptyIntervalAction(MovingObjectsAnimDuration),
                new ParallelInterval(flyingTasks));
        }

        private float GetFlyingAngle(Vector2D startPosition, Vector2D endPosition)
        {
            var vector = endPosition - startPosition;
            // The +90 offset is not wrapped, so results run from 90 to just under 450; for
            // example, a (3,-3) vector gives 315 + 90 = 405.
            return (float)GetAngleTrig(vector) + 90;
        }

        /// <summary>
        /// Returns the direction of the vector in degrees in [0, 360), with axis-aligned vectors
        /// handled before any division. Each quadrant applies atan to positive ratios and offsets
        /// the result.
        /// </summary>
        private double GetAngleTrig(Vector2D vec)
        {
            if (vec.X == 0)
            {
                // Straight along Y: 90 when Y is positive, and 270 when it is negative. A zero
                // vector also lands here and yields 90.
                return vec.Y < 0 ? 270 : 90;
            }

            if (vec.Y == 0)
            {
                return vec.X < 0 ? 180 : 0;
            }

            // Positive Y with negative X: for example, (-3,3) gives 180 - 45 = 135.
            if (vec.Y > 0)
            {
                if (vec.X > 0)
                {
                    return Math.Atan(vec.Y / vec.X) * RadToDeg;
                }

                return 180 - Math.Atan(vec.Y / -vec.X) * RadToDeg;
            }

            // Negative Y with positive X: for example, (3,-3) gives 360 - 45 = 315.
            if (vec.X > 0)
            {
                return 360 - Math.Atan(-vec.Y / vec.X) * RadToDeg;
            }

            // Both components negative: for example, (-3,-3) gives 180 + 45 = 225.
            return 180 + Math.Atan(-vec.Y / -vec.X) * RadToDeg;
        }

        private Vector2D PositionInReels(int reelIndex, int lineIndex)
        {
            return new Vector2D(
                MachineEnvironment.ReelConfig.SymbolSize.X * reelIndex,
                MachineEnvironment.ReelConfig.SymbolSize.Y * lineIndex);
        }
    }
}
