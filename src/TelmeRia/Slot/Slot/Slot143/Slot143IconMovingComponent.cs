/*
 * Moves the nudged reels of the second reel engine by a given number of symbols.
 * StartMovingProcess spins each listed reel at a fixed speed whose sign follows the nudge
 * direction. When a reel reports acceleration, the handler from SubscribeCorrectAction gives it a
 * win tape, and CorrectReel then swaps its acceleration for a braking curve timed to stop
 * |Direction| symbols on, with a matching final enumeration id. When the slots stop, the handler
 * from SubscribeSlotStopAction clears the nudge flags and releases the awaiter. Initialize must
 * run first, and both subscriptions must be made before StartMovingProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot124;
using Monosyne;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Utils;
using Monosyne.Utils.Tweeners;
using ReelsEngine;
using ReelsEngine.Components;
using Math = System.Math;

namespace TelmeRia.Slot.Slot.Slot143
{
    internal class Slot143IconMovingComponent : IIconOperationsComponent
    {
        /// <summary>
        /// Step passed to the integration helper when computing the reference areas below.
        /// </summary>
        private const float Precision = 0.0001f;
        private MultiEngineMachineEnvironment _machineEnvironment;
        private IArrayHolder<Entity> _movables;
        private InternalReelsConfig _config;
        private IIconMovingEnumerator _iconEnumerator;
        /// <summary>
        /// Scroll speed for nudges; StartMovingProcess negates it for negative directions.
        /// </summary>
        private readonly Vector2D _velocity = new Vector2D(0, 360);
        private IntegrationHelper _integrationHelper;
        private ReelEngine _reelEngine;
        private Index _enumerationIndex;
        private Index _velocityIndex;
        private Index _positionIndex;
        private Index _reelIndex;
        private Index _maxVelocityIndex;
        private Filter _movedFilter;
        /// <summary>
        /// Area under a unit-length Back.EaseIn velocity curve, kept per reel and used to scale
        /// braking durations.
        /// </summary>
        private float[] _integratedDest;
        /// <summary>
        /// Braking duration per reel, where 0 means not yet computed; CorrectReel resets the array
        /// after each call.
        /// </summary>
        private float[] _integratedTime;
        public void Initialize(MachineEnvironment environment)
        {
            _integrationHelper = new IntegrationHelper();
            _machineEnvironment = (MultiEngineMachineEnvironment) environment;
            _reelEngine = _machineEnvironment.MultiReelEngines.ReelEngines[1];
            if (_reelEngine != null)
            {
                _config = _reelEngine.InternalConfig;
                _iconEnumerator = (IIconMovingEnumerator) _reelEngine.IconEnumerator;
                _enumerationIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.EnumerationIndex);
                _velocityIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Velocity);
                _positionIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
                _reelIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
                _maxVelocityIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.MaxVelocity);
                _movedFilter = _reelEngine.EntitiesEngine.GetFilterByIndex(_velocityIndex, _positionIndex, _reelIndex);
                _movables = _reelEngine.EntitiesEngine.GetEntities(_movedFilter);
            }
            _integratedTime = new float[_config.ReelCount];
            _integratedDest = new float[_config.ReelCount];
            
            for (var i = 0; i < _config.ReelCount; i++)
            {
                var interpolation = new VelocityInterpolation().WithParameters(1, new Vector2D(1, 1), Vector2D.Zero, Vector2D.LinearInterpolation).WithTimeFunction(Back.EaseIn);
                // Every reel gets the same value, because the curve does not depend on the reel.
                _integratedDest[i] = _integrationHelper.Integrate(interpolation, Precision);
            }
        }

        public void Deinitialize()
        {
            _machineEnvironment = null;
        }

        public void SubscribeCorrectAction(IEnumerable<Slot124NudgingData> movingData)
        {
            Action<int> onReelAccelerated = null;
            onReelAccelerated = reel =>
            {
                var firstOrDefault = movingData.FirstOrDefault(d => d.Reel == reel);
                // The handler removes itself once an event arrives for a reel not in the data, or
                // after every entry has been corrected.
                if (firstOrDefault == null || movingData.All(item => item.Corrected))
                {
                    _reelEngine.ReelAccelerated -= onReelAccelerated;
                    return;
                }

                // Each reel is corrected only once, even if it reports acceleration again.
                if(firstOrDefault.Corrected)
                {
                    return;
                }

                firstOrDefault.Corrected = true;
                var lastIcon = firstOrDefault.Direction > 0
                    ? 13
                    : 17; 
                // The seven-entry tape matches the seven rows CorrectReel maps below, and only its
                // first entry depends on the direction.
                _iconEnumerator.SetWinTapes(firstOrDefault.Reel, new List<int>{lastIcon, 13, 13, 13, 13, 13, 18});
                CorrectReel(firstOrDefault.Reel, movingData);
            };
            _reelEngine.ReelAccelerated += onReelAccelerated;
        }

        public void SubscribeSlotStopAction(Awaiter<bool> awaiter,
                                            IEnumerable<Slot124NudgingData> movingData,
                                            System.Threading.Tasks.Task task,
                                            Func<Awaiter<bool>, IEnumerable<Slot124NudgingData>, System.Threading.Tasks.Task> callBack)
        {
            Action onSlotsStopped = null;
            onSlotsStopped = () =>
            {                
                // Unsubscribes first so the handler runs once per subscription; task and callBack
                // are not used.
                _reelEngine.SlotsStoped -= onSlotsStopped;
                foreach (var item in movingData)
                {
                    // This clears every reel's range and direction in the enumerator, which ends
                    // the icon override.
                    _iconEnumerator.SetNudgingActive(item.Reel, false);
                }
                awaiter.Release();
            };
            _reelEngine.SlotsStoped += onSlotsStopped;
        }

        public void CorrectReel(int reel, IEnumerable<Slot124NudgingData> movingData)
        {
            var entities = _movables.Array;
            for (var i = 0; i < entities.Length; i++)
            {
                if (entities[i].Get<int>(_reelIndex) == reel)
                {
                    entities[i].RemoveComponent(ComponentNames.AccelerationInterpolate);
                    entities[i].RemoveComponent(ComponentNames.BrakingCalculationInfo);

                    var currentPosition = entities[i].Get<Vector2D>(_positionIndex);
                    Vector2D maxVelocity = entities[i].Get<Vector2D>(_maxVelocityIndex);

                    var movementInfo = movingData.First(item => item.Reel == reel);

                    VelocityInterpolation accel;
                    // The duration is computed once per reel in each call, and all entities of
                    // that reel share it.
                    if (_integratedTime[reel] == 0.0)
                    {
                        var positionY = currentPosition.Y;
                        // This is the offset inside the current symbol. For Y=250 and a symbol
                        // height of 100 it is 50.
                        var offsetInSymbol = positionY - (float) Math.Floor(positionY / _config.SymbolSize.Y) * _config.SymbolSize.Y;

                        // Time to cover the remaining distance at full speed. Example: symbol
                        // height 100, Y=250, velocity +360, Direction 2: offset 50, distance
                        // 2*100-50=150, time 150/360≈0.417. With negative velocity one symbol
                        // fewer is used and the offset is added instead.
                        var segment = ((maxVelocity.Y < 0 ? Math.Abs(movementInfo.Direction) - 1 : Math.Abs(movementInfo.Direction)) * _config.SymbolSize.Y - Math.Sign(maxVelocity.Y) * offsetInSymbol) / Math.Abs(maxVelocity.Y);
                        // This first guess divides by the reference area; it is then refined by
                        // integrating the curve again with a step based on the guess, and dividing
                        // the segment by the new area.
                        _integratedTime[reel] = segment / _integratedDest[reel];
                        var interpolation = new VelocityInterpolation().WithParameters(1, new Vector2D(1, 1), Vector2D.Zero, Vector2D.LinearInterpolation).WithTimeFunction(Back.EaseIn);
                        var integrate = _integrationHelper.Integrate(interpolation, 1 / _integratedTime[reel]);
                        _integratedTime[reel] = segment / integrate;
                    }

                    accel = new VelocityInterpolation().WithParameters(_integratedTime[reel],
                                                                       new Vector2D(0, maxVelocity.Y),
                                                                       Vector2D.Zero,
                                                                       Vector2D.LinearInterpolation).WithTimeFunction(Back.EaseIn);
                    // The row the entity is in now. Its final position snaps to the start of that
                    // row (row times symbol height), and its enumeration id moves by the signed
                    // step.
                    var iterations = (int) Math.Floor(currentPosition.Y / _config.SymbolSize.Y);
                    var step = maxVelocity.Y < 0 ? Math.Abs(movementInfo.Direction) - 1 : Math.Abs(movementInfo.Direction);
                    var endOffset = Math.Sign(movementInfo.Direction) * step;

                    var currentEnumerationId = entities[i].Get<uint>(_enumerationIndex);

                    // Only rows 0 to 6 are mapped, matching the seven-entry win tape; the mapping
                    // also makes the enumerator compute the nudge range for the reel.
                    if (iterations >= 0 && iterations < 7)
                    {
                        _iconEnumerator.SetMappedWinIndex(reel, iterations, (uint)(currentEnumerationId + endOffset));
                    }

                    entities[i].AddComponent(ComponentNames.PositionInReel, iterations);
                    entities[i].AddComponent(ComponentNames.CalculationReadyFlag, true);
                    entities[i].AddComponent(ComponentNames.BrakingInterpolate, accel);
                    entities[i].AddComponent(ComponentNames.FinalPosition, new Vector2D(currentPosition.X, iterations * _config.SymbolSize.Y));
                    entities[i].AddComponent(ComponentNames.FinalEnumerationIndex, (uint) (currentEnumerationId + endOffset));
                }
            }

            if (entities.Length > 0)
            {
                // Resets the durations of all reels so the next correction recomputes them.
                _integratedTime = new float[_config.ReelCount];
            }
        }

        public void StartMovingProcess(IEnumerable<Slot124NudgingData> movingData)
        {
            foreach (var item in movingData)
            {
                var velocity = new Vector2D(_velocity.X, _velocity.Y);
                if (item.Direction < 0) 
                {
                    velocity *= -1;
                }
                _reelEngine.Start(item.Reel, velocity, 30f);
            }
        }
    }
}
