/*
 * Retargets the braking of Zeus reels so they stop on a chosen symbol row, and drives the visual
 * steps around that stop. The constructor looks up entity component indices and integrates a unit
 * Back.EaseIn velocity curve once per reel. The three Subscribe methods attach self-removing
 * handlers to the reel engine's accelerated, reel-stopped and slots-stopped events, and share one
 * list of MovingData whose Corrected and IsAnimStopped flags track progress. CorrectReel rewrites
 * each moving entity's braking components. AddFading attaches a fade node to the super-symbol
 * icon, and the slots-stopped handler removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext.Scene;
using Monosyne.Utils;
using Monosyne.Utils.Tweeners;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Math = System.Math;

namespace TelmeRia.Slot.Slot.Slot109
{
    internal class Slot109IconMovingComponent
    {
        /// <summary>
        /// Used only in the constructor, as the precision argument when integrating the unit
        /// braking curve.
        /// </summary>
        private const float IntegrationPrecision = 1e-4f;
        private readonly IArrayHolder<Entity> _movables;
        private readonly InternalReelsConfig _config;
        private readonly Index _enumerationIndex;
        private readonly Index _positionIndex;
        private readonly Index _reelIndex;
        private readonly Index _maxVelocityIndex;
        private readonly IntegrationHelper _integrationHelper = new IntegrationHelper();
        /// <summary>
        /// Per reel, the distance covered by a curve that falls from velocity 1 to 0 over time 1;
        /// CorrectReel divides by it to scale a braking time.
        /// </summary>
        private readonly float[] _integratedDest;
        private MachineEnvironment _machineEnvironment;
        private Slot109BigVideoComponent _bigVideoComponent;
        private FadeWidgetNode _fadeScene;
        /// <summary>
        /// Per-reel braking duration; 0 means not yet computed for this correction pass, so
        /// entities on one reel share the value found for the first of them.
        /// </summary>
        private float[] _integratedTime;

        /// <summary>
        /// Raised from the reel-stop handler, StopLighting first and then StartSticky.
        /// </summary>
        public event Action<MovingData> StopLighting;
        public event Action<MovingData> StartSticky;

        public Slot109IconMovingComponent(MachineEnvironment environment, Slot109BigVideoComponent bigVideoComponent)
        {
            _machineEnvironment = environment;
            _bigVideoComponent = bigVideoComponent;
            if (environment.ReelEngine != null)
            {
                _config = environment.ReelEngine.InternalConfig;
                var entitiesEngine = environment.ReelEngine.EntitiesEngine;
                _enumerationIndex = entitiesEngine.GetComponentIndex(ComponentNames.EnumerationIndex);
                _positionIndex = entitiesEngine.GetComponentIndex(ComponentNames.Position);
                _reelIndex = entitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
                _maxVelocityIndex = entitiesEngine.GetComponentIndex(ComponentNames.MaxVelocity);
                var velocityIndex = entitiesEngine.GetComponentIndex(ComponentNames.Velocity);
                var movablesFilter = entitiesEngine.GetFilterByIndex(velocityIndex, _positionIndex, _reelIndex);
                _movables = entitiesEngine.GetEntities(movablesFilter);
            }
            // Without a reel engine the config is null and both arrays are empty.
            _integratedTime = new float[_config?.ReelCount ?? 0];
            _integratedDest = new float[_config?.ReelCount ?? 0];
            // Every reel gets the same curve and therefore the same integrated distance.
            for (var i = 0; i < _integratedDest.Length; i++)
            {
                var temVelFunc = new VelocityInterpolation().
                    WithParameters(1, Vector2D.One, Vector2D.Zero, Vector2D.LinearInterpolation).
                    WithTimeFunction(Back.EaseIn);
                _integratedDest[i] = _integrationHelper.Integrate(temVelFunc, IntegrationPrecision);
            }
        }

        /// <summary>
        /// Drops the environment, video component and fade node; the handlers and other methods
        /// dereference the first two, so they fail if they run after this.
        /// </summary>
        public void Deinitialize()
        {
            _bigVideoComponent = null;
            _machineEnvironment = null;
            _fadeScene = null;
        }

        /// <summary>
        /// Handlers unsubscribe themselves once every entry is handled, so one subscription
        /// serves a single spin.
        /// </summary>
        public void SubscribeCorrectAction(List<MovingData> zeusMovingData, Slot109SymbolEnumerator iconEnumerator)
        {
            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            Action<int> onReelAccelerated = null;
            onReelAccelerated = reel =>
            {
                var item = zeusMovingData.Find(d => d.Reel == reel);
                // The all-corrected check runs before the current reel is handled, so the handler
                // only detaches on an acceleration event after the last entry has been corrected.
                if (zeusMovingData.All(d => d.Corrected))
                {
                    _machineEnvironment.ReelEngine.ReelAccelerated -= onReelAccelerated;
                    return;
                }
                if (item == null)
                    return;
                if (item.Corrected)
                    return;
                item.Corrected = true;
                // Chooses the same super symbol as GetIconId: index 2 in regular freespins,
                // otherwise 14.
                var index = _machineEnvironment.SlotState.IsRegularFreespins ? 2 : 14;
                // Marks four positions of this reel's win tape with that symbol before the braking
                // is retargeted.
                iconEnumerator.SetWinTapes(item.Reel, Enumerable.Repeat(index, 4));
                CorrectReel(item.Reel, iconEnumerator, zeusMovingData);
            };
            _machineEnvironment.ReelEngine.ReelAccelerated += onReelAccelerated;
        }

        public void SubscribeReelStopAction(List<MovingData> zeusMovingData)
        {
            Action<int> onReelStopped = null;
            onReelStopped = reel =>
            {
                // As in SubscribeCorrectAction, the handler detaches only on a stop event after
                // every entry is flagged.
                var item = zeusMovingData.Find(f => f.Reel == reel);
                if (zeusMovingData.All(d => d.IsAnimStopped))
                {
                    _machineEnvironment.ReelEngine.ReelStoped -= onReelStopped;
                    return;
                }
                if (item == null)
                    return;

                if (item.IsAnimStopped)
                    return;
                item.IsAnimStopped = true;
                var entity = item.Entity;
                _machineEnvironment.ReelEngine.StopAnimation(entity, "nudging");

                // StopLighting subscribers see the original Direction; StartSticky subscribers see
                // 0.
                StopLighting?.Invoke(item);
                item.Direction = 0;
                StartSticky?.Invoke(item);
            };
            _machineEnvironment.ReelEngine.ReelStoped += onReelStopped;
        }

        public void SubscribeSlotStopAction(List<MovingData> zeusMovingData, Awaiter<bool> animAwaiter)
        {
            Action onSlotsStopped = null;
            onSlotsStopped = () =>
            {
                // Detaches on the first call, so each subscription handles exactly one
                // slots-stopped event.
                _machineEnvironment.ReelEngine.SlotsStoped -= onSlotsStopped;
                if (zeusMovingData.Count == 0)
                {
                    animAwaiter.Release();
                    return;
                }

                _machineEnvironment.ReelEngine.StopAllAnimations();
                RestoreZeusAnimations();
                RemoveFading();
                // With fewer than 3 entries, or no loaded big video, the awaiter is released at
                // once; otherwise this handler does not release it.
                if (zeusMovingData.Count < 3 || !_bigVideoComponent.IsLoaded)
                {
                    animAwaiter.Release();
                    return;
                }

                // Sticky icons are cleared before the big video starts, but only when it is not
                // already running.
                if (!_bigVideoComponent.IsAnimating)
                {
                    _machineEnvironment.ReelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
                    _bigVideoComponent.RunAnimationAsync();
                }
            };
            _machineEnvironment.ReelEngine.SlotsStoped += onSlotsStopped;
        }

        /// <summary>
        /// Runs for every movable entity on the given reel; it needs a MovingData entry for that
        /// reel, because Direction sets how many rows the reel travels before it stops.
        /// </summary>
        public void CorrectReel(int reel, Slot109SymbolEnumerator iconEnumerator, List<MovingData> zeusMovingsData)
        {
            var movingEntities = _movables.Array;
            foreach (var entity in movingEntities)
            {
                if (entity.Get<int>(_reelIndex) != reel)
                    continue;
                entity.RemoveComponent(ComponentNames.AccelerationInterpolate);
                entity.RemoveComponent(ComponentNames.BrakingCalculationInfo);
                var position = entity.Get<Vector2D>(_positionIndex);
                var velocity = entity.Get<Vector2D>(_maxVelocityIndex);
                var movingData = zeusMovingsData.Find(item => item.Reel == reel);
                VelocityInterpolation randVelFunc;
                // For the first entity on this reel, the code works out how far the reel must
                // brake and how long that takes.
                if (_integratedTime[reel] == 0)
                {
                    var dist = position.Y;
                    // The offset is the position modulo the symbol height, and it is nonnegative
                    // because of the floor. Example: height 100 and Y 250 give offset 50.
                    var offset = dist - (float)Math.Floor(dist / _config.SymbolSize.Y) * _config.SymbolSize.Y;
                    // Upward motion (negative Y) covers one row less. Continuing the example with
                    // velocity -20 and Direction 3, realDist is 2, realDest is 2*100+50=250 and
                    // realTime is 12.5.
                    var realDist = velocity.Y < 0
                        ? System.Math.Abs(movingData.Direction) - 1
                        : System.Math.Abs(movingData.Direction);
                    var realDest = realDist * _config.SymbolSize.Y - Math.Sign(velocity.Y) * offset;
                    var realTime = realDest / Math.Abs(velocity.Y);
                    // Dividing by the unit-curve distance gives a duration T for the curve.
                    _integratedTime[reel] = realTime / _integratedDest[reel];

                    var temVelFunc = new VelocityInterpolation().
                        WithParameters(1, Vector2D.One, Vector2D.Zero, Vector2D.LinearInterpolation).
                        WithTimeFunction(Back.EaseIn);
                    // Integrates the unit curve again with 1/T as the precision argument, and the
                    // final duration is realDest divided by that result.
                    var dest = _integrationHelper.Integrate(temVelFunc, 1 / _integratedTime[reel]);
                    _integratedTime[reel] = realDest / dest;
                }

                // The braking curve starts at the entity's max vertical velocity and eases to zero
                // over the shared duration.
                randVelFunc = new VelocityInterpolation().
                    WithParameters(_integratedTime[reel], new Vector2D(0, velocity.Y), Vector2D.Zero, Vector2D.LinearInterpolation).
                    WithTimeFunction(Back.EaseIn);
                // The row the entity is in now; with Y 250 and height 100 it is row 2, and the
                // final position snaps to Y 200.
                var posInReel = (int)Math.Floor(position.Y / _config.SymbolSize.Y);
                var direction = velocity.Y < 0
                    ? System.Math.Abs(movingData.Direction) - 1
                    : System.Math.Abs(movingData.Direction);

                // Same row count as realDist, signed by Direction; Direction -3 with negative
                // velocity gives -2.
                var direct = Math.Sign(movingData.Direction) * direction;

                var firstIndex = entity.Get<uint>(_enumerationIndex);
                // Rows above the reel top (negative) get no mapped win index, but they still
                // receive the braking components.
                if (posInReel >= 0)
                    iconEnumerator.SetMappedWinIndex(reel, posInReel, (uint)(firstIndex + direct));
                entity.AddComponent(ComponentNames.PositionInReel, posInReel);
                entity.AddComponent(ComponentNames.CalculationReadyFlag, true);
                entity.AddComponent(ComponentNames.BrakingInterpolate, randVelFunc);
                entity.AddComponent(ComponentNames.FinalPosition, new Vector2D(position.X, posInReel * _config.SymbolSize.Y));
                entity.AddComponent(ComponentNames.FinalEnumerationIndex, (uint)(firstIndex + direct));
            }

            // The whole cache is cleared after any call that saw movable entities on any reel, so
            // the next correction computes fresh durations.
            if (movingEntities.Length != 0)
                _integratedTime = new float[_config.ReelCount];
        }

        /// <summary>
        /// Attaches a fade node with value 0.3 to the current super-symbol icon; RemoveFading later
        /// detaches and disposes it.
        /// </summary>
        public void AddFading()
        {
            var icon = _machineEnvironment.ReelEngine.IconModel.Icon(GetIconId());
            _fadeScene = new FadeWidgetNode(icon.Game, 0.3f);
            icon.AddChild(_fadeScene);
        }

        /// <summary>
        /// Looks up the icon again through GetIconId, so the freespin mode must not have changed
        /// since AddFading.
        /// </summary>
        private void RemoveFading()
        {
            _machineEnvironment.ReelEngine.IconModel.Icon(GetIconId()).
                RemoveChild(_fadeScene,
                    ComponentRemoveMode.Dispose);
            _fadeScene = null;
        }

        /// <summary>
        /// Returns the complex index of super symbol 2 in regular freespins and of 14 otherwise.
        /// </summary>
        private int GetIconId()
        {
            if (!_machineEnvironment.SlotState.IsRegularFreespins)
                return _machineEnvironment.SlotParams.SuperSymbols.Find(dr => dr.Index == 14).ComplexIndex;
            return _machineEnvironment.SlotParams.SuperSymbols.Find(dr => dr.Index == 2).ComplexIndex;
        }

        /// <summary>
        /// Restarts the looping "repeated" animation on every sticky entity after all animations
        /// have been stopped.
        /// </summary>
        private void RestoreZeusAnimations()
        {
            var stickyEntities = _machineEnvironment.ReelEngine.EntitiesEngine.GetStickyEntities();
            foreach (var entity in stickyEntities.Array)
                _machineEnvironment.ReelEngine.StartAnimation(entity, "repeated");
        }
    }
}
