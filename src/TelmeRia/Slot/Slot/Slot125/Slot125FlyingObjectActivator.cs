/*
 * Shoots pooled fly objects from a reel cell to a shared target node. The base class keeps a stack
 * of hidden instances under a holder node and grows it one at a time when it is empty. It builds
 * one action per flight: place and rotate the object, then run its show animation, the move and a
 * midpoint blink all at once. The derived class turns the blink into a one-time start of a jackpot
 * flare animation. Hooks are virtual, so subclasses can change the path, the duration and the
 * effects.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Actions;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot125
{
    /// <summary>
    /// Uses the default holder and target node names and adds only the blink behaviour.
    /// </summary>
    class Slot125FlyingObjectActivator : 
        Slot125FlyingObjectActivatorBase
    {
        private readonly ActionActivator _flareActivator;

        public Slot125FlyingObjectActivator(GameComponent scene, Game game, IResourceFactory resourceFactory, ReadOnlyCollection<ReelEngine> reelEngines, string flyObjectName)
            : base(scene, game, resourceFactory, reelEngines, flyObjectName, "fly_holder", "fly_target")
        {
            var jackpotBlick = scene.FindById<ControlNode>("jackpot_blick");
            // One activator is shared by all flights, so the flare plays at most once until it is
            // restarted elsewhere.
            _flareActivator = new ActionActivator(game.FramePulse, jackpotBlick.GetAnimation("show"));
        }

        protected override AbstractIntervalAction GetBlinkAction()
        {
            return new FuncIntervalAction(() =>
            {
                // Flights that overlap during a running flare do not restart it.
                if (_flareActivator.Started == false)
                {
                    _flareActivator.Start();
                }
            });
        }
    }
    
    class Slot125FlyingObjectActivatorBase
    {
        private readonly Slot125ActionActivatorProvider _actionActivatorProvider;
        private readonly ReadOnlyCollection<ReelEngine> _reelEngines;
        private readonly IResourceFactory _resourceFactory;
        /// <summary>
        /// Free instances are kept hidden. A flight pops one and pushes it back when its action is
        /// done.
        /// </summary>
        private readonly Stack<ControlNode> _availableFlyObjects = new Stack<ControlNode>();

        private readonly string _flyObjectName;
        protected readonly ContainerNode FlyHolder;
        protected readonly AbstractNode FlyTarget;
        /// <summary>
        /// Time taken from the end of the show animation, during which the object stays still at
        /// the target. In this class it is 0.
        /// </summary>
        protected virtual int DurationAnimationInTargetPosition => 0;

        public Slot125FlyingObjectActivatorBase(GameComponent scene, Game game, IResourceFactory resourceFactory, ReadOnlyCollection<ReelEngine> reelEngines, string flyObjectName, string flyHolderName = "fly_holder", string flyTargetName = "fly_target")
        {
            _reelEngines = reelEngines;
            _resourceFactory = resourceFactory;
            FlyHolder = scene.FindById<ContainerNode>(flyHolderName);
            FlyTarget = scene.FindById<AbstractNode>(flyTargetName);
            _flyObjectName = flyObjectName;
            _actionActivatorProvider = new Slot125ActionActivatorProvider(game.FramePulse);
            // Three instances are created ahead of time, and later demand adds one at a time.
            CreateFlyObjects(3);
        }

        public void Stop()
        {
            _actionActivatorProvider.Stop();
        }

        public void Pause(bool paused)
        {
            _actionActivatorProvider.Pause(paused);
        }

        /// <summary>
        /// Flights run through the shared activator provider, so Stop and Pause act on all of them
        /// together.
        /// </summary>
        public void StartFlying(int engineIndex, int reelIndex, int lineIndex, Action<ControlNode> onFlyStarted = null, Action onFlyEnded = null)
        {
            var flyObject = GetFlyObject();
            var action = GetFlyAction(flyObject, engineIndex, reelIndex, lineIndex);

            action.Beginning += () =>
            {
                onFlyStarted?.Invoke(flyObject);
            };

            // The object is back in the pool before onFlyEnded runs, so a flight started from that
            // callback can reuse it.
            action.Done += () =>
            {
                ReturnFlyObject(flyObject);
                onFlyEnded?.Invoke();
            };

            _actionActivatorProvider.StartAction(action);
        }

        protected ControlNode GetFlyObject()
        {
            if (_availableFlyObjects.Count == 0)
            {
                CreateFlyObjects(1);
            }

            return _availableFlyObjects.Pop();
        }

        /// <summary>
        /// Each new instance is added under FlyHolder and hidden, so positions set later are
        /// relative to the holder.
        /// </summary>
        private void CreateFlyObjects(int count)
        {
            for (var i = 0; i < count; i++)
            {
                var flyObject = _resourceFactory.Load<AbstractNode>(_flyObjectName);
                _availableFlyObjects.Push((ControlNode)flyObject);
                FlyHolder.AddChild(flyObject);
                flyObject.Hidden = true;
            }
        }

        protected void ReturnFlyObject(ControlNode flyObject)
        {
            flyObject.Hidden = true;
            _availableFlyObjects.Push(flyObject);
        }
        
        protected virtual AbstractIntervalAction GetBlinkAction()
        {
            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// The first step shows the object and places it when the series runs, not when it is
        /// built. The blink starts halfway through the move.
        /// </summary>
        protected virtual AbstractIntervalAction GetFlyAction(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
        {
            var animAction = GetFlyAnimation(flyObject, engineIndex, reelIndex, lineIndex);
            var animDuration = GetFlyDuration(animAction, flyObject, engineIndex, reelIndex, lineIndex);
            var actMoveToNode = GetMoveAnim(flyObject, animDuration, engineIndex, reelIndex, lineIndex);

            return new SeriesAction(
                new FuncIntervalAction(() =>
                {
                    flyObject.Hidden = false;
                    flyObject.TransformModel.Position = GetPosition(flyObject, engineIndex, reelIndex, lineIndex);
                    flyObject.TransformModel.Angle = GetRotation(flyObject, engineIndex, reelIndex, lineIndex);
                }),
                new ParallelInterval(animAction, actMoveToNode, new SequenceInterval(new DelayAction(animDuration / 2), GetBlinkAction())));
        }
        
        /// <summary>
        /// Example: an 800 show animation with 200 in the target position gives a 600 move.
        /// </summary>
        protected virtual int GetFlyDuration(AbstractIntervalAction animation, ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
        {
            return (int)(animation.DurationInMilliseconds - DurationAnimationInTargetPosition);
        }

        protected virtual AbstractIntervalAction GetFlyAnimation(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
        {
            return flyObject.GetAnimation("show");
        }

        protected virtual AbstractIntervalAction GetMoveAnim(ControlNode flyObject, int animDuration, int engineIndex, int reelIndex, int lineIndex)
        {
            return new MoveToObjectV3(flyObject, FlyTarget)
            {
                DurationInMilliseconds = animDuration
            }.WithInterpolateFunction(Vector2D.LinearInterpolation);
        }

        protected virtual Vector2D GetPosition(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
        {
            var size = _reelEngines[engineIndex].ReelConfig.SymbolSize;
            return new Vector2D(size.X * reelIndex, size.Y * lineIndex);
        }

        protected virtual float GetRotation(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
        {
            // The object's world position and the target's are both converted into FlyHolder space
            // before they are subtracted. The 90 added to the result turns the direction angle
            // into the object's angle.
            var transform = flyObject.CalculateTransformModel();
            var sourcePosition = FlyHolder.TransformModel.InvertTransformVector(transform.WorldTransform.Position);
            var dir = FlyHolder.TransformModel.InvertTransformVector(FlyTarget.TransformModel.WorldTransform.Position) - sourcePosition;

            return (float)GetAngleTrig(dir) + 90;
        }
        
        /// <summary>
        /// Gives the direction angle in degrees in the range 0–360, quadrant by quadrant. For
        /// example (-1,1) gives 180−45=135 and (1,-1) gives 360−45=315. Vectors on an axis hit the
        /// early cases, and a zero vector gives 90.
        /// </summary>
        protected double GetAngleTrig(Vector2D vec)
        {
            if (vec.X == 0)
            {
                return vec.Y < 0 ? 270 : 90;
            }
            else if (vec.Y == 0)
            {
                return vec.X < 0 ? 180 : 0;
            }
            else
            {
                if (vec.Y > 0)
                {
                    if (vec.X > 0)
                    {
                        return Monosyne.Utils.MathHelper.ToDegrees((float)Math.Atan(vec.Y / vec.X));
                    }
                    else
                    {
                        return 180 - Monosyne.Utils.MathHelper.ToDegrees((float)Math.Atan(vec.Y / (- vec.X)));
                    }
                }
                else
                {
                    if (vec.X > 0)
                    {
                        return 360 - Monosyne.Utils.MathHelper.ToDegrees((float)Math.Atan((-vec.Y) / vec.X));
                    }
                    else
                    {
                        return 180 + Monosyne.Utils.MathHelper.ToDegrees((float)Math.Atan((-vec.Y)/ (-vec.X)));
                    }
                }

            }
        }
    }
}
