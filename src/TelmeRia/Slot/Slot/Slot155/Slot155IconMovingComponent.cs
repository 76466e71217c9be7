/*
 * Drives a nudge on the first reel engine. StartMovingProcess spins the listed reels up at a fixed
 * speed. When a reel reports ReelAccelerated, the handler from SubscribeCorrectAction swaps that
 * reel's win tape and calls CorrectReel, which replaces the entities' acceleration with a braking
 * curve timed to stop after the requested number of symbols. SubscribeSlotStopAction waits for the
 * slots to stop, rewrites the nudged reels in the stop response to icon 2, plays that icon's cycle
 * state and releases the awaiter. Initialize must run first, because it caches the engine, its
 * config and the entity component indexes the other methods use.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Minigame.Minigame;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using static TelmeRia.Shared.Utils;
using ContentSystem.Bets;
using Monosyne;
using Monosyne.Components;
using Monosyne.Content;
using Monosyne.Core;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext;
using Monosyne.SceneManager;
using Monosyne.SceneManager.HL;
using Monosyne.Scene.V2;
using Monosyne.Scene.Common;
using Monosyne.Utils;
using Monosyne.Tools;
using Monosyne.Utils.Tweeners;
using Monosyne.Input;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using ReelsEngine;
using Slots.Common.API.Model.Machine;
using Slots.Common;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using Monosyne.Audio;
using XLog;

namespace TelmeRia.Slot.Slot.Slot155
{
    internal class Slot155IconMovingComponent : IIconOperationsComponent
    {
        /// <summary>
        /// This is the step handed to IntegrationHelper.Integrate when _integratedDest is filled.
        /// </summary>
        private const float Precision = 0.0001f;
        private const int AccelerationTime = 30;

        /// <summary>
        /// The nudge speed along Y. StartMovingProcess negates it for reels with a negative
        /// direction.
        /// </summary>
        private readonly Vector2D _velocity = new Vector2D(0f, 360f);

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
        /// For each reel, this holds the value IntegrationHelper.Integrate returns for a unit
        /// braking curve. Each entry is built from identical parameters, so all entries are equal.
        /// </summary>
        private float[] _integratedDest;
        /// <summary>
        /// Braking duration per reel. Zero means it has not yet been computed in the current
        /// CorrectReel call.
        /// </summary>
        private float[] _integratedTime;

        private ReelEngine _reelEngine;
        private IIconMovingEnumerator _iconEnumerator;
        private IGameStateMachine<SpinResponse> _stateMachine;
        private MultiEngineMachineEnvironment _machineEnvironment;
        
        public void Initialize(MachineEnvironment environment)
        {
            _integrationHelper = new IntegrationHelper();

            _machineEnvironment = (MultiEngineMachineEnvironment) environment;
            _stateMachine = environment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
            
            // Only engine 0 is used, which is the same index as Slot155Helper.RegularEngineIndex.
            _reelEngine = _machineEnvironment.MultiReelEngines.ReelEngines[0];

            if (_reelEngine != null)
            {
                _config = _reelEngine.InternalConfig;

                _iconEnumerator = (IIconMovingEnumerator) _reelEngine.IconEnumerator;

                _enumerationIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.EnumerationIndex);

                _velocityIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Velocity);
                _positionIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
                _reelIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);

                _maxVelocityIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.MaxVelocity);

                // Entities that carry velocity, position and reel index are the moving icons.
                // Every CorrectReel call reads _movables again to get the current set.
                _movedFilter = _reelEngine.EntitiesEngine.GetFilterByIndex(_velocityIndex, _positionIndex,
                    _reelIndex);

                _movables = _reelEngine.EntitiesEngine.GetEntities(_movedFilter);
            }

            // Both arrays are sized by ReelCount, so the reel indexes in the nudging data must
            // stay below it.
            _integratedTime = new float[_config.ReelCount];
            _integratedDest = new float[_config.ReelCount];

            for (int i = 0; i < _config.ReelCount; i++)
            {
                VelocityInterpolation velocityInterpolation = new VelocityInterpolation()
                    .WithParameters(1f, Vector2D.One, Vector2D.Zero, Vector2D.LinearInterpolation)
                    .WithTimeFunction(Back.EaseIn);

                _integratedDest[i] = _integrationHelper.Integrate(velocityInterpolation, Precision);
            }
        }

        public void Deinitialize()
        {
            _machineEnvironment = null;
        }
        
        public event Action StopPreNudging;
        
        public void SubscribeCorrectAction(IEnumerable<Slot124NudgingData> movingData)
        {
            // Declared before it is assigned so that the lambda can remove itself from
            // ReelAccelerated.
            Action<int> correct = null;
            
            correct = reel =>
            {
                Slot124NudgingData nudgingData = movingData.FirstOrDefault(d => d.Reel == reel);

                // The handler detaches on the first acceleration of a reel that has no nudging
                // data, or once every entry is already corrected. Right after the last reel is
                // corrected it is still attached, and it leaves on the next event.
                if (nudgingData == null || movingData.All(item => item.Corrected))
                {
                    _reelEngine.ReelAccelerated -= correct;
                    return;
                }

                // Stops a second acceleration of the same reel from applying the correction twice.
                if (nudgingData.Corrected)
                    return;
          
                nudgingData.Corrected = true;

                // One entry per row, each holding the value 2, which is the same number as
                // Slot155Helper.WildIconId.
                IEnumerable<int> enumeratedIconsIndices =
                    Enumerable.Repeat(2, _machineEnvironment.ReelConfig.LineCount);
                
                _iconEnumerator.SetWinTapes(nudgingData.Reel, enumeratedIconsIndices);

                CorrectReel(nudgingData.Reel, movingData);  
                
                // Clears the nudging flag that StartMovingProcess sets on reels with a negative
                // direction.
                _iconEnumerator.SetNudgingActive(nudgingData.Reel, false);
            };
            
            _reelEngine.ReelAccelerated += correct;
        }

        public void SubscribeSlotStopAction(Awaiter<bool> awaiter, IEnumerable<Slot124NudgingData> movingData, Task task, Func<Awaiter<bool>, IEnumerable<Slot124NudgingData>, Task> callBack)
        {
            Action stop = null;
            
            Action<int> reset = null;  

            stop = () =>
            {
                // Removed first, so each subscription runs this handler only once.
                _reelEngine.SlotsStoped -= stop;

                List<List<int>> viewReels = _stateMachine.Stop.CurrentResponse.ViewReels;

                foreach (Slot124NudgingData nudgingData in movingData)
                {
                    int iconIndex = nudgingData.Reel;

                    // Every row of each nudged reel in the stop response is overwritten with 2.
                    // Later readers of ViewReels see that icon instead of what the response held.
                    for (int j = 0; j < _machineEnvironment.ReelConfig.LineCount; j++)
                    {
                        viewReels[iconIndex][j] = 2;
                    }
                }
                
                _reelEngine.IconModel.Icon(2, true).GetChildren()[0].PostStateMachineEvent("cycle");
                   
                StopPreNudging.Invoke();
                
                // reset is attached only here. The icon therefore goes back to its default state
                // on the first reel acceleration after the stop, and not earlier.
                _reelEngine.ReelAccelerated += reset;
                
                // Released last, after the view reels, the icon state and the StopPreNudging
                // listeners have been handled.
                awaiter.Release();
            };
            
            reset = reel =>
            {
                _reelEngine.ReelAccelerated -= reset;
                _reelEngine.IconModel.Icon(2, true).GetChildren().First().PostStateMachineEvent("default");
            };
            
            _reelEngine.SlotsStoped += stop;
        }

        /// <summary>
        /// For every entity on the given reel, this drops the acceleration and braking-calculation
        /// components. It then adds a braking curve, a target row, a final position and a final
        /// enumeration index.
        /// </summary>
        public void CorrectReel(int reel, IEnumerable<Slot124NudgingData> movingData)
        {
            Entity[] entities = _movables.Array;

            for (int i = 0; i < entities.Length; i++)
            {
                Entity entity = entities[i];

                if (entity.Get<int>(_reelIndex) == reel)
                {
                    entity.RemoveComponent(ComponentNames.AccelerationInterpolate);
                    entity.RemoveComponent(ComponentNames.BrakingCalculationInfo);

                    Vector2D currentPosition = entity.Get<Vector2D>(_positionIndex);
                    Vector2D velocitySign = entity.Get<Vector2D>(_maxVelocityIndex);

                    Slot124NudgingData nudgingData =
                        movingData.First(item => item.Reel == reel);

                    // Only the first entity on the reel computes the time, and the rest reuse it,
                    // so every icon on the reel brakes over the same duration.
                    if (_integratedTime[reel] == 0f)
                    {
                        float normalizedY = currentPosition.Y;
                        // yShift is the offset inside the current symbol. With SymbolSize.Y 100
                        // and Y 250, yShift = 250 - 2 * 100 = 50.
                        float yShift = normalizedY - (float)Math.Floor(normalizedY / _config.SymbolSize.Y) * _config.SymbolSize.Y;

                        // Moving down (Y speed 360) with Direction 2 gives (2 * 100 - 50) / 360 ≈
                        // 0.42. Moving up (-360) with Direction -2 gives ((2 - 1) * 100 + 50) /
                        // 360 ≈ 0.42, because a negative velocity counts one symbol less.
                        float distance =
                            ((velocitySign.Y < 0 ? Math.Abs(nudgingData.Direction) - 1 : Math.Abs(nudgingData.Direction)) * _config.SymbolSize.Y - Math.Sign(velocitySign.Y) * yShift) / Math.Abs(velocitySign.Y);

                        // The first estimate divides by the precomputed value. The curve is then
                        // integrated again with step 1 / time, and the final duration is distance
                        // divided by that result.
                        _integratedTime[reel] = distance / _integratedDest[reel];
                        
                        VelocityInterpolation velocityInterpolation = new VelocityInterpolation()
                            .WithParameters(1f, Vector2D.One, Vector2D.Zero, Vector2D.LinearInterpolation)
                            .WithTimeFunction(Back.EaseIn);
                        
                        float speed = _integrationHelper.Integrate(velocityInterpolation, 1f / _integratedTime[reel]);

                        _integratedTime[reel] = distance / speed;
                    }

                    VelocityInterpolation newVelocityInterpolation = new VelocityInterpolation()
                        .WithParameters(_integratedTime[reel], new Vector2D(0, velocitySign.Y), Vector2D.Zero,
                            Vector2D.LinearInterpolation).WithTimeFunction(Back.EaseIn);

                    // dest is the symbol row that holds the entity, for example floor(250 / 100) =
                    // 2. FinalPosition then places it at Y = 2 * 100 = 200.
                    int dest = (int) Math.Floor(currentPosition.Y / _config.SymbolSize.Y);
                    int signedDir = velocitySign.Y < 0 ? Math.Abs(nudgingData.Direction) - 1 : Math.Abs(nudgingData.Direction);
                    // With Direction 2 and a downward speed the step is +2. With Direction -2 and
                    // an upward speed it is -1 * (2 - 1) = -1.
                    int enumerationStep = Math.Sign(nudgingData.Direction) * signedDir;

                    uint currentEnumeration = entity.Get<uint>(_enumerationIndex);
                    
                    // Only rows 0 to 2 update the mapped win index. Entities outside those rows
                    // still get a final enumeration index.
                    if (dest >= 0 && dest < 3)
                    {
                        _iconEnumerator.SetMappedWinIndex(reel, dest, (uint) (currentEnumeration + enumerationStep));
                    }

                    entity.AddComponent(ComponentNames.PositionInReel, dest);
                    entity.AddComponent(ComponentNames.CalculationReadyFlag, true);
                    
                    entity.AddComponent(ComponentNames.BrakingInterpolate, newVelocityInterpolation);
                    entity.AddComponent(ComponentNames.FinalPosition, new Vector2D(currentPosition.X, dest * _config.SymbolSize.Y));
                    entity.AddComponent(ComponentNames.FinalEnumerationIndex, (uint) (currentEnumeration + enumerationStep));
                }
            }

            // Cleared after the loop so the next call recomputes the time for each reel. It is
            // left as is when there are no entities.
            if (entities.Length > 0)
            {
                _integratedTime = new float[_config.ReelCount];
            }
        }

        /// <summary>
        /// Each listed reel starts with AccelerationTime 30. A reel with a negative Direction is
        /// flagged as nudging and spins at (0, -360).
        /// </summary>
        public void StartMovingProcess(IEnumerable<Slot124NudgingData> movingData)
        {
            foreach (Slot124NudgingData nudgingData in movingData)
            {
                Vector2D velocity = new Vector2D(_velocity.X, _velocity.Y);

                if (nudgingData.Direction < 0)
                {
                    _iconEnumerator.SetNudgingActive(nudgingData.Reel, true); 
                    velocity *= -1f;
                }

                _reelEngine.Start(nudgingData.Reel, velocity, AccelerationTime);
            }
        }
    }
}
