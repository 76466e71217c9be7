/*
 * Drives the nudged reels. StartMovingProcess spins each listed reel up to a fixed speed. When the
 * reel engine reports that a reel has accelerated, the correction handler loads that reel's result
 * icons. CorrectReel then replaces the reel's braking with a Back.EaseIn deceleration timed to
 * stop a whole number of symbols away. Initialize must run first: it caches the component indexes
 * and, for each reel, the area under a unit ease curve, which is used to time the braking. The
 * moving-data list belongs to the caller and is read by both event handlers; the stop handler
 * clears it and releases the awaiter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot109;
using TelmeRia.Slot.Slot.Slot124;
using Monosyne;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Monosyne.Utils.Tweeners;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot175
{
    internal class Slot175IconMovingComponent
    {
        /// <summary>
        /// Precision argument for integrating the unit curve in Initialize; CorrectReel passes 1/T
        /// instead, where T is the reel's own braking time.
        /// </summary>
        private const float Precision = 0.0001f;
        
        private IArrayHolder<Entity> _movables;
        private InternalReelsConfig _config;
        private Index _enumerationIndex;
        private Index _velocityIndex;
        private Index _positionIndex;
        private Index _reelIndex;
        private Index _maxVelocityIndex;
        private Filter _movedFilter;
        private IntegrationHelper _integrationHelper;
        /// <summary>
        /// Per reel, the integral of the unit braking curve (velocity 1 easing to 0 over time 1).
        /// CorrectReel divides a constant-speed time by it to get a braking duration.
        /// </summary>
        private float[] _integratedDest;
        /// <summary>
        /// Per reel braking duration. Zero means it is not yet computed in the current CorrectReel
        /// call, so the first entity of a reel computes it and that reel's other entities reuse it.
        /// </summary>
        private float[] _integratedTime;
        private ISoundPlayerWrapper _nudgingSound;
        protected const int AccelerationTime = 30;
        protected IIconMovingEnumerator IconEnumerator;
        protected ReelEngine ReelEngine;
        
        /// <summary>
        /// Base nudge velocity. StartMovingProcess copies it and negates it for negative
        /// directions, giving (0, -360).
        /// </summary>
        protected Vector2D Velocity = new Vector2D(0f, 360f);
        
        public void Initialize(MachineEnvironment environment)
        {
            _integrationHelper = new IntegrationHelper();
            _nudgingSound = SoundPlayerWrapperBuilder.ToSoundWrapper(environment.SoundsScene.FindById<GameComponent>("nudging_sound"));
            ReelEngine = environment.ReelEngine;
            if (ReelEngine != null)
            {
                _config = ReelEngine.InternalConfig;
                IconEnumerator = (IIconMovingEnumerator) ReelEngine.IconEnumerator;
                _enumerationIndex = ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.EnumerationIndex);
                _velocityIndex = ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Velocity);
                _positionIndex = ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
                _reelIndex = ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
                _maxVelocityIndex = ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.MaxVelocity);
                _movedFilter = ReelEngine.EntitiesEngine.GetFilterByIndex(_velocityIndex, _positionIndex, _reelIndex);
                _movables = ReelEngine.EntitiesEngine.GetEntities(_movedFilter);
            }

            // Both arrays are sized by reel count, so every reel number used later must lie in [0,
            // ReelCount).
            _integratedTime = new float[_config.ReelCount];
            _integratedDest = new float[_config.ReelCount];
            for (int i = 0; i < _config.ReelCount; i++)
            {
                var interpolation = new VelocityInterpolation()
                    .WithParameters(1, Vector2D.One, Vector2D.Zero, Vector2D.LinearInterpolation)
                    .WithTimeFunction(Back.EaseIn);
                _integratedDest[i] = _integrationHelper.Integrate(interpolation, Precision);
            }
        }

        /// <summary>
        /// Registers a ReelAccelerated handler that corrects each listed reel the first time it
        /// accelerates. The list is read when the event fires, so later additions or a clear are
        /// seen.
        /// </summary>
        public void SubscribeCorrectAction(IEnumerable<Slot175MovingData> movingData)
        {
            Action<int> correctAction = null;
            correctAction = (reel) =>
            {
                var correctionData = movingData.FirstOrDefault(d => d.Reel == reel);
                // The handler removes itself when there is no entry for the reel (for example
                // after the stop handler cleared the list) or when every entry is already
                // corrected. Until such an event arrives it stays subscribed.
                if (correctionData == null || movingData.All(di => di.Corrected))
                {
                    ReelEngine.ReelAccelerated -= correctAction; 
                    return;
                }

                // Further acceleration events for a reel that is already corrected are ignored.
                if (correctionData.Corrected)
                {
                    return;
                }

                correctionData.Corrected = true;
                IconEnumerator.SetWinTapes(correctionData.Reel, correctionData.ReelIcons);
                CorrectReel(correctionData.Reel, correctionData);
            };
            ReelEngine.ReelAccelerated += correctAction;
        }

        /// <summary>
        /// One-shot SlotsStoped handler. It unsubscribes first, turns nudging off for every listed
        /// reel and clears the shared list, so the correction handler unsubscribes on its next
        /// call. It then stops the sound and releases the awaiter that Run referenced.
        /// </summary>
        public void SubscribeSlotStopAction(Awaiter<bool> awaiter, List<Slot175MovingData> movingData, Task task, Func<Awaiter<bool>, IEnumerable<Slot124NudgingData>, Task> callBack)
        {
            Action slotStopAction = null;
            slotStopAction = () =>
            {
                ReelEngine.SlotsStoped -= slotStopAction;

                foreach (var data in movingData)
                {
                    IconEnumerator.SetNudgingActive(data.Reel, false);
                }

                movingData.Clear();
                _nudgingSound?.Stop();
                awaiter.Release();
            };
            ReelEngine.SlotsStoped += slotStopAction;
        }

        /// <summary>
        /// For each movable entity on the reel, removes the acceleration and pending
        /// braking-calculation components. It then installs a braking curve, final row, final
        /// position and final enumeration index.
        /// </summary>
        public void CorrectReel(int reel, Slot175MovingData data)
        {
            var array = _movables.Array;
            foreach (var entity in array)
            {
                if (entity.Get<int>(_reelIndex) != reel)
                {
                    continue;
                }

                entity.RemoveComponent(ComponentNames.AccelerationInterpolate);
                entity.RemoveComponent(ComponentNames.BrakingCalculationInfo);
                var position = entity.Get<Vector2D>(_positionIndex);
                var maxVelocity = entity.Get<Vector2D>(_maxVelocityIndex);
                if (_integratedTime[reel] == 0)
                {
                    var posYBeforeCalculation = position.Y;
                    // Offset inside the current symbol cell; Math.Floor keeps it in [0,
                    // SymbolSize.Y) even for negative Y.
                    var yPosInSizes = posYBeforeCalculation - (float)Math.Floor(posYBeforeCalculation / _config.SymbolSize.Y) * _config.SymbolSize.Y;
                    // Example with SymbolSize.Y 100 and Y 250 (offset 50). Direction 2 at speed
                    // +360 gives 2*100-50 = 150. Direction -2 at speed -360 gives (2-1)*100+50 =
                    // 150.
                    var distanceToSymbol = (maxVelocity.Y < 0
                                               ? Math.Abs(data.Direction) - 1
                                               : Math.Abs(data.Direction)) * _config.SymbolSize.Y -
                                           Math.Sign(maxVelocity.Y) * yPosInSizes;

                    // For the example, 150/360 ≈ 0.417, the time needed at constant top speed.
                    var maxTime = distanceToSymbol / Math.Abs(maxVelocity.Y);
                    // First estimate T = maxTime / integral, because the eased curve covers
                    // speed*T*integral. The integral is then recomputed with precision 1/T, and T
                    // is recomputed from it.
                    _integratedTime[reel] = maxTime / _integratedDest[reel];
                    
                    var interpolation = new VelocityInterpolation()
                        .WithParameters(1, Vector2D.One, Vector2D.Zero, Vector2D.LinearInterpolation)
                        .WithTimeFunction(Back.EaseIn);
                    var newIntegratedDest = _integrationHelper.Integrate(interpolation, 1 / _integratedTime[reel]);
                    _integratedTime[reel] = maxTime / newIntegratedDest;
                }
                
                var velocityInterpolation = new VelocityInterpolation()
                    .WithParameters(_integratedTime[reel],
                        new Vector2D(0f, maxVelocity.Y),
                        Vector2D.Zero
                        , Vector2D.LinearInterpolation)
                    .WithTimeFunction(Back.EaseIn);

                // Current row by floor, so Y 250 gives row 2. The same row sets the final
                // position.
                var lineCount = (int) Math.Floor(position.Y / _config.SymbolSize.Y);
                var howMuch = maxVelocity.Y < 0 ? Math.Abs(data.Direction) - 1 : Math.Abs(data.Direction);
                // Signed row shift of the enumeration. Direction -2 with negative speed gives -1;
                // Direction 3 with positive speed gives 3.
                var correction = Math.Sign(data.Direction) * howMuch;
                var enumerationId = entity.Get<uint>(_enumerationIndex);
                CorrectIndex(reel, lineCount, enumerationId, correction);

                entity.AddComponent(ComponentNames.PositionInReel, lineCount);
                entity.AddComponent(ComponentNames.CalculationReadyFlag, true);
                entity.AddComponent(ComponentNames.BrakingInterpolate, velocityInterpolation);
                entity.AddComponent(ComponentNames.FinalPosition, new Vector2D(position.X, lineCount * _config.SymbolSize.Y));
                entity.AddComponent(ComponentNames.FinalEnumerationIndex, (uint) (enumerationId + correction));
            }

            // The reset happens only when entities were processed, and it clears the cached time
            // of every reel so the next call recomputes.
            if (array.Length != 0)
            {
                _integratedTime = new float[_config.ReelCount];
            }
        }

        /// <summary>
        /// Rows outside the visible window are not remapped.
        /// </summary>
        protected virtual void CorrectIndex(int reel, int posInReel, uint enumerationId, int correction)
        {
            if (posInReel < 0 || posInReel >= _config.LineCount)
            {
                return;
            }

            IconEnumerator.SetMappedWinIndex(reel, posInReel, (uint) (enumerationId + correction));
        }

        /// <summary>
        /// Starts each reel at plus or minus Velocity. Only reels with negative direction are
        /// flagged as nudging here. The sound plays once per call, after all reels are started.
        /// </summary>
        public void StartMovingProcess(IEnumerable<MovingData> movingData)
        {
            foreach (var data in movingData)
            {
                var velocity = new Vector2D(Velocity.X, Velocity.Y);
                if (data.Direction < 0)
                {
                    IconEnumerator.SetNudgingActive(data.Reel, true);
                    velocity *= -1;
                }

                ReelEngine.Start(data.Reel, velocity, AccelerationTime);
            }

            _nudgingSound?.Play();
        }
    }
}
