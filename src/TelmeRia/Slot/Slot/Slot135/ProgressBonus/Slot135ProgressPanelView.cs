/*
 * Animates slot 135's progress panel. Icons on the stopped reels are highlighted and flown to a
 * scene target. Then the progress numeric updates while a ship node slides along a track between a
 * start point and an end point, followed by the value-icon and prize animations. Initialize must
 * run before InitProgress, which works out the ship's step per point. IncrementProgress and
 * BonusFinished both reuse that step.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Slot.Slot135.ReferenceAnimation;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot129.ProgressPanel;
using ReelsEngine;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Entities;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Slots.Common;
using Slots.Common.Utils.AnimatePropertyActions;
using Monosyne.Content;

namespace TelmeRia.Slot.Slot.Slot135.ProgressBonus
{
    class Slot135ProgressPanelView : Slot129ProgressPanelView
    {
        private const string TargetName = "progressiveTarget";
        private const string ShipName = "ship";
        private const string StartPointName = "start_point";
        private const string EndPointName = "end_point";

        /// <summary>
        /// This is the gap between the flights starting and stopping, and it is also passed as the
        /// flight duration.
        /// </summary>
        private const int AnimDelay = 333;
        /// <summary>
        /// The ship's travel time for each collected icon. With 3 icons, the move takes 114.
        /// </summary>
        private const int ShipOnePointMoveTime = 38;
        private const int DelayToStartProgress = 350;

        private readonly List<AbstractIntervalAction> _startFlights;
        private readonly List<AbstractIntervalAction> _stopFlights;

        private AbstractNode _target;
        private AbstractNode _ship;
        private AbstractNode _startPoint;
        private AbstractNode _endPoint;
        /// <summary>
        /// The track width divided by the progress size, set in InitProgress.
        /// </summary>
        private float _shipOnePoint;

        private readonly ReferenceFlyingAnimationComponent _flyingAnimationComponent;

        protected override GameComponent TargetToFly
        {
            get
            {
                return _target;
            }
        }

        protected override bool IsNeedIndicatorAnimation
        {
            get
            {
                return false;
            }
        }

        public Slot135ProgressPanelView(IEventAggregator eventAggregator, int progressionIconId, int progressionSubstituteIconId, ReferenceFlyingAnimationComponent flyingAnimationComponent)
            : base(eventAggregator, progressionIconId, progressionSubstituteIconId)
        {
            _flyingAnimationComponent = flyingAnimationComponent;
            _startFlights = new List<AbstractIntervalAction>();
            _stopFlights = new List<AbstractIntervalAction>();
        }

        public override void Initialize(ProgressPanelViewParameters parameters)
        {
            base.Initialize(parameters);

            _target = parameters.GameScene.FindById<AbstractNode>(TargetName);
            _ship = Panel.FindById<AbstractNode>(ShipName);
            _startPoint = Panel.FindById<AbstractNode>(StartPointName);
            _endPoint = Panel.FindById<AbstractNode>(EndPointName);
        }

        public override void InitProgress(int value, int size, double coins)
        {
            base.InitProgress(value, size, coins);
            // For example, a track from x 100 to x 600 with size 50 gives a step of 10.
            _shipOnePoint = (_endPoint.TransformModel.Position.X - _startPoint.TransformModel.Position.X) / size;
            // Moves the ship by value steps from its current x. With value 3 and a step of 10, it
            // moves 30 units.
            _ship.TransformModel.Position = new Monosyne.Vector2D(_ship.TransformModel.Position.X + _shipOnePoint * value, _ship.TransformModel.Position.Y);
        }

        public override Task IncrementProgress(int value, int size, double coins, List<IconIndex> icons)
        {
            // Clears the entities and flights left from the previous call before rebuilding them
            // for these icons.
            _animEntities.Clear();
            _startFlights.Clear();
            _stopFlights.Clear();

            var list = new List<AbstractIntervalAction>();

            // With no icons, only a zero-length action runs, so neither the numeric nor the ship
            // changes.
            if (icons.Count == 0)
            {
                list.Add(new EmptyIntervalAction(0.0F));             
            }
            else
            {
                foreach (var icon in icons)
                {
                    _startFlights.Add(StartAnim(icon));
                    _stopFlights.Add(StopAnim(icon));
                }

                int step = value;

                // All flights start together, and after AnimDelay all of them stop together.
                list.Add(new ParallelInterval(_startFlights));
                list.Add(new SequenceInterval(new DelayAction(AnimDelay), new ParallelInterval(_stopFlights)));

                // The numeric update waits DelayToStartProgress while the ship moves at the same
                // time. Below full, the ship moves one step per icon. When value equals size, it
                // goes straight to the end point.
                list.Add(new ParallelInterval(
                    new SequenceInterval(
                        new EmptyIntervalAction(DelayToStartProgress),
                        new FuncIntervalAction(() =>
                        {
                            Progress.GetNumeric().SetValues(0, step, size + 1);
                        })),
                    new MoveToPositionAction(_ship, new Monosyne.Vector2D(value < size ? _ship.TransformModel.Position.X + _shipOnePoint * icons.Count : _endPoint.TransformModel.Position.X, _ship.TransformModel.Position.Y), ShipOnePointMoveTime * icons.Count)
                       .WithInterpolateFunction(Vector2D.LinearInterpolation)
                ));

                // The value icon is optional and animates only when present.
                if (ValueIcon != null) list.Add(new FuncIntervalAction(() => ValueIcon.PostStateMachineEvent("anim")));

                list.Add(new FuncIntervalAction(() =>
                {
                    Prize.PostStateMachineEvent("default");
                    Prize.PostStateMachineEvent("win");
                }));

                // This is always false in this class, so the indicator steps are skipped.
                if (IsNeedIndicatorAnimation)
                {
                    list.Add(Indicator.PostStateMachineEventAndWait(step != size ? "anim" : "big_win"));
                }

                // Sets the numeric to the final value again after the prize animation has started.
                list.Add(new FuncIntervalAction(() => Progress.GetNumeric().SetValues(0, value, size + 1)));

                // A full bar adds a big_win prize animation, and the sequence waits for it to
                // finish.
                if (value == size)
                {
                    list.Add(Prize.PostStateMachineEventAndWait("big_win"));
                }
                else if (IsNeedIndicatorAnimation)
                {
                    list.Add(new FuncIntervalAction(() => Indicator.PostStateMachineEvent("default")));
                }

                list.Add(GetAdditionalAnimation(value, size, icons));
            }

            return ActionLauncher.StartActionsAsync(list);
        }

        private AbstractIntervalAction StartAnim(IconIndex icon)
        {
            // An icon with no stopped entity gets an empty action, so each parallel group still
            // has one entry per icon.
            Entity entity = MachineEnvironment.ReelEngine.GetStopedEntity(icon.Reel, icon.Line);
            
            if (entity != null)
            {
                // The entity is kept in _animEntities, which is cleared at the start of each
                // IncrementProgress.
                _animEntities.Add(entity);
                return new SequenceInterval(
                        GetIconAction(entity),
                        new FuncIntervalAction(() => _flyingAnimationComponent.StartAnimation(MachineEnvironment.ReelEngine.GetIconMiddlePosition(entity), _target.TransformModel.Position, AnimDelay)));
            }
            else
            {
                return new EmptyIntervalAction(0);
            }
        }

        private AbstractIntervalAction StopAnim(IconIndex icon)
        {
            Entity entity = MachineEnvironment.ReelEngine.GetStopedEntity(icon.Reel, icon.Line);

            if (entity != null)
            {
                return new FuncIntervalAction(() => _flyingAnimationComponent.StopAnimation(MachineEnvironment.ReelEngine.GetIconMiddlePosition(entity)));
            }
            else
            {
                return new EmptyIntervalAction(0);
            }
        }

        public override void BonusFinished(int value, int size, double coins, List<IconIndex> icons)
        {
            // Resets the prize, the numeric and the ship in one action. The ship is placed from
            // the start point, not from where it currently stands.
            var r = new FuncIntervalAction(() =>
            {
                Prize.PostStateMachineEvent("default");
                Progress.GetNumeric().SetValues(0, value, size + 1);
                _ship.TransformModel.Position = new Monosyne.Vector2D(_startPoint.TransformModel.Position.X + _shipOnePoint * value, _ship.TransformModel.Position.Y);
            });
            // The returned task is not awaited, so the method returns before the reset runs.
            ActionLauncher.StartActionAsync(r);
        }
    }
}
