using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Utils;
using Monosyne.Utils.Tweeners;
using ReelsEngine;
using ReelsEngine.Components;
using Slots.Common.Utils;
using Math = System.Math;

namespace TelmeRia.Slot.Slot.Slot124
{
    /// <summary>
    /// Nudges reels: starts them at a fixed speed, then replaces their braking so each stops a
    /// whole number of symbols away, with its visible rows filled by the nudging icon.
    /// </summary>
    public class Slot124IconOperationsComponent : IIconOperationsComponent
    {
        private const float Precision = 0.0001f;

        /// <summary>
        /// The nudge speed; it is negated for negative directions.
        /// </summary>
        private readonly Vector2D _velocity = new Vector2D(0f, 360f);

        protected MachineEnvironment _machineEnvironment;
        protected ReelEngine _reelEngine;
        protected IIconMovingEnumerator _iconEnumerator;
        protected ActionLauncher _actionLauncher;

        private InternalReelsConfig _config;
        private IArrayHolder<Entity> _movables;
        private Index _enumerationIndex;
        private Index _positionIndex;
        private Index _reelIndex;
        private Index _maxVelocityIndex;
        private IntegrationHelper _integrationHelper;
        private float[] _integratedDest;
        private float[] _integratedTime;

        public void Initialize(MachineEnvironment machineEnvironment)
        {
            _machineEnvironment = machineEnvironment;
            _integrationHelper = new IntegrationHelper();
            _actionLauncher = new ActionLauncher(machineEnvironment.Game.FramePulse, machineEnvironment.CancellationTokenSource);
            InitReelEngine();
            InitIconEnumerator();
            _config = _reelEngine.InternalConfig;
            InitializeEntitiesIndexes(_reelEngine.EntitiesEngine);

            _integratedTime = new float[_config.ReelCount];
            _integratedDest = new float[_config.ReelCount];
            for (var i = 0; i < _config.ReelCount; i++)
            {
                // Distance covered by the unit Back.EaseIn braking curve; CorrectReel scales the
                // braking time from it.
                var interpolation = new VelocityInterpolation()
                    .WithParameters(1f, Vector2D.One, Vector2D.Zero, Vector2D.LinearInterpolation)
                    .WithTimeFunction(Back.EaseIn);
                _integratedDest[i] = _integrationHelper.Integrate(interpolation, Precision);
            }
        }

        protected virtual void InitReelEngine()
        {
            _reelEngine = _machineEnvironment.ReelEngine;
        }

        protected virtual void InitIconEnumerator()
        {
            _iconEnumerator = (IIconMovingEnumerator)_machineEnvironment.IconEnumerator;
        }

        protected virtual void InitializeEntitiesIndexes(Engine entitiesEngine)
        {
            _enumerationIndex = entitiesEngine.GetComponentIndex(ComponentNames.EnumerationIndex);
            var velocityIndex = entitiesEngine.GetComponentIndex(ComponentNames.Velocity);
            _positionIndex = entitiesEngine.GetComponentIndex(ComponentNames.Position);
            _reelIndex = entitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            _maxVelocityIndex = entitiesEngine.GetComponentIndex(ComponentNames.MaxVelocity);
            _movables = entitiesEngine.GetEntities(entitiesEngine.GetFilterByIndex(velocityIndex, _positionIndex, _reelIndex));
        }

        public void Deinitialize()
        {
            _actionLauncher?.Dispose();
            _actionLauncher = null;
            _machineEnvironment = null;
        }

        public void StartMovingProcess(IEnumerable<Slot124NudgingData> movableItems)
        {
            foreach (var item in movableItems)
            {
                var velocity = new Vector2D(_velocity.X, _velocity.Y);
                if (item.Direction < 0)
                {
                    _iconEnumerator.SetNudgingActive(item.Reel, true);
                    velocity *= -1f;
                }

                _reelEngine.Start(item.Reel, velocity, Slot124Constants.AccelerationTime);
            }
        }

        /// <summary>
        /// Each nudged reel is corrected once, on its first acceleration: its win tapes become the
        /// nudging icon and its braking is replaced. The handler removes itself once every reel is
        /// corrected or a reel without a nudge accelerates.
        /// </summary>
        public void SubscribeCorrectAction(IEnumerable<Slot124NudgingData> movableItems)
        {
            Action<int> onReelAccelerated = null;
            onReelAccelerated = reel =>
            {
                var item = movableItems.FirstOrDefault(d => d.Reel == reel);
                if (item == null || movableItems.All(d => d.Corrected))
                {
                    _reelEngine.ReelAccelerated -= onReelAccelerated;
                    return;
                }

                if (item.Corrected)
                {
                    return;
                }

                item.Corrected = true;
                _iconEnumerator.SetWinTapes(item.Reel, Enumerable.Repeat(item.IconIndex, _config.LineCount));
                CorrectReel(item);
            };
            _reelEngine.ReelAccelerated += onReelAccelerated;
        }

        /// <summary>
        /// On the first stop of the slots the nudging flags are cleared; then the callback gets the
        /// awaiter and items once the given task has completed, or the awaiter is released when
        /// there is no callback.
        /// </summary>
        public void SubscribeSlotStopAction(
            Awaiter<bool> awaiter,
            IEnumerable<Slot124NudgingData> movableItems,
            Task task,
            Func<Awaiter<bool>, IEnumerable<Slot124NudgingData>, Task> callBack)
        {
            Action onSlotsStopped = null;
            onSlotsStopped = async () =>
            {
                _reelEngine.SlotsStoped -= onSlotsStopped;
                foreach (var item in movableItems)
                {
                    _iconEnumerator.SetNudgingActive(item.Reel, false);
                }

                if (callBack == null)
                {
                    awaiter.Release();
                    return;
                }

                if (task != null)
                {
                    await task;
                }

                await callBack(awaiter, movableItems);
            };
            _reelEngine.SlotsStoped += onSlotsStopped;
        }

        /// <summary>
        /// Swaps the acceleration and braking of every entity of the reel for an ease-in braking
        /// sized to cover the nudge distance, then pins the final position and enumeration id.
        /// </summary>
        private void CorrectReel(Slot124NudgingData item)
        {
            var reel = item.Reel;
            var entities = _movables.Array;
            foreach (var entity in entities)
            {
                if (entity.Get<int>(_reelIndex) != reel)
                {
                    continue;
                }

                entity.RemoveComponent(ComponentNames.AccelerationInterpolate);
                entity.RemoveComponent(ComponentNames.BrakingCalculationInfo);
                var position = entity.Get<Vector2D>(_positionIndex);
                var maxVelocity = entity.Get<Vector2D>(_maxVelocityIndex);
                // Moving in negative Y the partial symbol already counts as one step.
                var steps = maxVelocity.Y < 0 ? Math.Abs(item.Direction) - 1 : Math.Abs(item.Direction);

                // The braking time is worked out on the reel's first entity and reused for the
                // others, so they all brake together.
                if (_integratedTime[reel] == 0f)
                {
                    var offset = position.Y - (float)Math.Floor(position.Y / _config.SymbolSize.Y) * _config.SymbolSize.Y;
                    var time = (steps * _config.SymbolSize.Y - Math.Sign(maxVelocity.Y) * offset) / Math.Abs(maxVelocity.Y);
                    _integratedTime[reel] = time / _integratedDest[reel];
                    var interpolation = new VelocityInterpolation()
                        .WithParameters(1f, Vector2D.One, Vector2D.Zero, Vector2D.LinearInterpolation)
                        .WithTimeFunction(Back.EaseIn);
                    _integratedTime[reel] = time / _integrationHelper.Integrate(interpolation, 1f / _integratedTime[reel]);
                }

                var braking = new VelocityInterpolation()
                    .WithParameters(_integratedTime[reel], new Vector2D(0f, maxVelocity.Y), Vector2D.Zero, Vector2D.LinearInterpolation)
                    .WithTimeFunction(Back.EaseIn);
                var row = (int)Math.Floor(position.Y / _config.SymbolSize.Y);
                var enumerationId = (uint)((long)entity.Get<uint>(_enumerationIndex) + Math.Sign(item.Direction) * steps);

                // Only visible rows are mapped.
                if (row >= 0 && row < _config.LineCount)
                {
                    _iconEnumerator.SetMappedWinIndex(reel, row, enumerationId);
                }

                entity.AddComponent(ComponentNames.PositionInReel, row);
                entity.AddComponent(ComponentNames.CalculationReadyFlag, true);
                entity.AddComponent(ComponentNames.BrakingInterpolate, braking);
                entity.AddComponent(ComponentNames.FinalPosition, new Vector2D(position.X, row * _config.SymbolSize.Y));
                entity.AddComponent(ComponentNames.FinalEnumerationIndex, enumerationId);
            }

            if (entities.Length > 0)
            {
                _integratedTime = new float[_config.ReelCount];
            }
        }
    }
}
