/*
 * Keeps wild icons fixed on the reels during the sticky kind of free spins. Two StickyWildSystem
 * instances are made in Initialize and registered once, when the feature starts from a scatter
 * trigger or is restored at game init. They stay registered until EndOfFreeSpins exits, which
 * unregisters them and clears all sticky positions and entities. On each spin, CheckIconForWild
 * records each new wild cell, creates a hidden sticky entity for it and queues the long-icon head
 * under it; FeatureAnimation then turns the queued heads into wilds, reveals the sticky entities
 * and stops all animations. Load and Initialize must run before either registration path fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.LongIcons;
using TelmeRia.Slot.Slot.Slot92.BeerFestFreespins;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Events;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot92.Wilds
{
    internal class Slot92StickyWildsComponent : Slot92BaseWildsComponent
    {
        /// <summary>
        /// Both systems are built in Initialize over different component names with UpdateOrder
        /// 101, and are registered and unregistered together.
        /// </summary>
        private StickyWildSystem _antiAccelerationSystem;
        private StickyWildSystem _antiBreakingSystem;
        
        /// <summary>
        /// Long-icon head entities found by CheckIconForWild; switched to the wild drawable by the
        /// next FeatureAnimation and cleared at its end.
        /// </summary>
        private readonly List<Entity> _entitiesToTransform = new List<Entity>();
        /// <summary>
        /// (reel, row) cells already made sticky, used to avoid a second sticky entity on one cell;
        /// emptied by RemoveStickyWilds.
        /// </summary>
        private readonly List<Tuple<int, int>> _stickyPositions = new List<Tuple<int, int>>();
        
        private ResponseWrapper _responseWrapper;
        private Index _visibleIdx;
        private int _stickyTransformationDuration;

        /// <summary>
        /// Makes RegisterStickyWilds and RemoveStickyWilds idempotent, since both the start path
        /// and the restore path may register.
        /// </summary>
        private bool _isRegistered;
        
        protected override int WildIndex => Slot92Constants.StickyWildIcons.Item2;
        protected override int OrdinaryIconIndex => Slot92Constants.StickyWildIcons.Item1;
        protected override BeerFestFreeSpinsType FreeSpinsType => BeerFestFreeSpinsType.Sticky;

        
        public override void Load(LoadContext context)
        {
            base.Load(context);
            _responseWrapper = context.ResponseWrapper;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.EndOfFreeSpins.Exited += RemoveStickyWilds;
            GameStateMachine.InitGame.ParamedEntering += RestoreStickyWilds;
            GameStateMachine.ScatterToFreeSpin.Triggered += FreeSpinToMakeRequestOnTriggered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.EndOfFreeSpins.Exited -= RemoveStickyWilds;
                GameStateMachine.InitGame.ParamedEntering -= RestoreStickyWilds;
                GameStateMachine.ScatterToFreeSpin.Triggered -= FreeSpinToMakeRequestOnTriggered;
            }

            base.Unsubscribe();
        }

        protected override async Task FeatureAnimation(List<Entity> entities, SpinResponse response)
        {
            // Queued heads show the long wild drawable and animate first; after Duration the
            // sticky entities are made visible for the length of icon 29's animation, then
            // everything stops. A cancellation seen at either check returns early, skipping the
            // stop and clear steps.
            foreach (var entityToTransform in _entitiesToTransform)
            {
                entityToTransform.Set(DrawIdx, LongIconLineUtils.GetLongIconIndex(WildIndex));
                ReelEngine.StartAnimation(entityToTransform, string.Empty);
            }
            
            if (CancellationTokenSource.Token.IsCancellationRequested)
            {
                return;
            }
            
            await GameTimer.Wait(Duration);

            foreach (var entity in entities)
            {
                entity.Set(_visibleIdx, true);
                ReelEngine.StartAnimation(entity, string.Empty);
            }

            if (CancellationTokenSource.Token.IsCancellationRequested)
            {
                return;
            }
            
            // Measured once in Initialize from icon 29's default action.
            await GameTimer.Wait(_stickyTransformationDuration);

            foreach (var entity in entities)
            {
                ReelEngine.StopAnimation(entity, string.Empty);
            }
            foreach (var entityToTransform in _entitiesToTransform)
            {
                ReelEngine.StopAnimation(entityToTransform, string.Empty);
            }

            _entitiesToTransform.Clear();
        }

        /// <summary>
        /// Acts only on a wild cell not yet in _stickyPositions; the position is recorded even if
        /// no entity could be created.
        /// </summary>
        protected override void CheckIconForWild(IReadOnlyList<List<int>> viewReels, int i, int j, List<Entity> entities)
        {
            if (viewReels[i][j] == WildIndex &&
                _stickyPositions.Any(position => position.Item1 == i && position.Item2 == j) == false)
            {
                var position = new Tuple<int, int>(i, j);
                _stickyPositions.Add(position);

                var entity = ReelEngine.CreateStickyWildIconEntity(position.Item1, position.Item2, 29);
                if (entity != null)
                {
                    // Hidden until FeatureAnimation makes it visible after the transform delay.
                    entity.Set(_visibleIdx, false);
                    entities.Add(entity);
                }
                
                var roboticIcon = ReelEngine.GetStopedEntity(i, j);
                if (roboticIcon == null)
                {
                    return;
                }
                
                var index = roboticIcon.Get(DrawIdx);
                // A drawable of the long wild index plus one is the lower part, so the check moves
                // up one row to the head; with head index L, a cell showing L + 1 leads to row j -
                // 1 being tested for L.
                if (index == LongIconLineUtils.GetLongIconIndex(WildIndex) + 1)
                {
                    roboticIcon = ReelEngine.GetStopedEntity(i, j - 1);
                    if (roboticIcon == null)
                    {
                        return;
                    }
                    
                    index = roboticIcon.Get(DrawIdx);
                }
                
                // Only entities showing the head index L are queued for the transform.
                if (index == LongIconLineUtils.GetLongIconIndex(WildIndex))
                {
                    _entitiesToTransform.Add(roboticIcon);
                }
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            _stickyTransformationDuration =
                (int) GameEnvironment.IconModel.Icon(29).GetActions()[string.Empty].DurationInMilliseconds;
            _antiAccelerationSystem = new StickyWildSystem(GameEnvironment.ReelEngine.EntitiesEngine, ReelsEngine.Components.ComponentNames.AccelerationInterpolate)
            {
                UpdateOrder = 101
            };
            _antiBreakingSystem = new StickyWildSystem(GameEnvironment.ReelEngine.EntitiesEngine, ReelsEngine.Components.ComponentNames.BrakingCalculationInfo)
            {
                UpdateOrder = 101
            };
            _visibleIdx = ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Visible);
        }

        /// <summary>
        /// On entering InitGame in a sticky free-spin round, registers the systems and rebuilds
        /// sticky cells from the last spin result. Restored indexes are row-major: with ReelCount
        /// 5, index 7 gives row 1 and reel 2, stored as (2, 1) to match the (reel, row) order of
        /// CheckIconForWild. Entities made here are not hidden and are not checked against existing
        /// positions.
        /// </summary>
        private void RestoreStickyWilds(SpinResponse current, SpinResponse previous)
        {
            if (Slot92Utils.GetFreeSpinsType(current) != FreeSpinsType)
            {
                return;
            }
            
            RegisterStickyWilds();
            
            var restoredIndexes = _responseWrapper.GameResponse.lastSpinResult.restoredIconsIndexes;
            if (restoredIndexes != null)
            {
                foreach (var restoredIconIndex in restoredIndexes.Select(Convert.ToInt32).ToList())
                {
                    var i = restoredIconIndex / SlotParams.ReelCount;
                    var j = restoredIconIndex % SlotParams.ReelCount;
                    _stickyPositions.Add(new Tuple<int, int>(j, i));
                    ReelEngine.CreateStickyWildIconEntity(j, i, 29);
                }
            }
        }

        protected override void EndOfFreeSpinsOnParamedExited(SpinResponse current, SpinResponse previous)
        {
            base.EndOfFreeSpinsOnParamedExited(current, previous);

            // Fixes the drawables of long icons left in the final view after the base handling.
            var viewReels = current.ViewReels;
            var longIconIndexes = SlotParams.LongIcons.Select(icon => icon.IconIndex).ToList();
            for (var i = 0; i < viewReels.Count; i++)
            {
                // Rows start at 1 and stop one short of the end so both neighbours exist.
                for (var j = 1; j < viewReels[i].Count - 1; j++)
                {
                    int iconIndex = viewReels[i][j];
                    if (!longIconIndexes.Contains(iconIndex))
                    {
                        continue;
                    }
                    
                    var iconIndexPrev = viewReels[i][j - 1];
                    var iconIndexNext = viewReels[i][j + 1];
                    // Only a long icon standing alone, with neither neighbour equal to it, is
                    // adjusted.
                    if (iconIndex == iconIndexNext || iconIndex == iconIndexPrev)
                    {
                        continue;
                    }
                    
                    var entity = ReelEngine.GetStopedEntity(i, j);
                    if (entity == null)
                    {
                        continue;
                    }
                    
                    // With a wild above, this cell is hidden and the cell above shows this long
                    // icon; for column [x, W, L, y] with L at row 2, row 2 is hidden and row 1
                    // draws L's long icon. Here iconIndexPrev is the wild, so realIconIndex is
                    // always OrdinaryIconIndex, and when the wild counts as a long icon, row j - 2
                    // is hidden and row j - 3 gets that long drawable.
                    if (iconIndexPrev == WildIndex)
                    {
                        var upDelta = -1;
                        var predWildEntity = ReelEngine.GetStopedEntity(i, j + upDelta);
                        
                        entity.Set(DrawIdx, -1);
                        predWildEntity.Set(DrawIdx, LongIconLineUtils.GetLongIconIndex(iconIndex));

                        if (longIconIndexes.Contains(iconIndexPrev))
                        {
                            ReelEngine.GetStopedEntity(i, j + upDelta - 1)?.Set(DrawIdx, -1);
                            var realIconIndex = iconIndexPrev == WildIndex ? OrdinaryIconIndex : iconIndexPrev;
                            ReelEngine.GetStopedEntity(i, j + upDelta - 2)?.Set(DrawIdx, LongIconLineUtils.GetLongIconIndex(realIconIndex));
                        }
                    }
                    else
                    {
                        // Otherwise the cell below is hidden, and when it holds a long icon the
                        // cell two below gets that icon's long drawable, with the wild mapped to
                        // its ordinary icon.
                        ReelEngine.GetStopedEntity(i, j + 1).Set(DrawIdx, -1);
                        
                        if (longIconIndexes.Contains(iconIndexNext))
                        {
                            var realIconIndex = iconIndexNext == WildIndex ? OrdinaryIconIndex : iconIndexNext;
                            ReelEngine.GetStopedEntity(i, j + 2)?.Set(DrawIdx, LongIconLineUtils.GetLongIconIndex(realIconIndex));
                        }
                    }
                }
            }
        }

        private void RegisterStickyWilds()
        {
            if (_isRegistered)
            {
                return;
            }
            _isRegistered = true;
            
            _antiAccelerationSystem.Register();
            _antiBreakingSystem.Register();
        }

        /// <summary>
        /// The engine is taken before unregistering; the sticky entities are then removed through
        /// it and the positions cleared.
        /// </summary>
        private void RemoveStickyWilds()
        {
            if (!_isRegistered)
            {
                return;
            }
            
            var engine = _antiAccelerationSystem.Engine;
            _antiAccelerationSystem.Unregister();
            _antiBreakingSystem.Unregister();
            
            engine.RemoveAllStickyIconEntities();
            _stickyPositions.Clear();
            _isRegistered = false;
        }

        private void FreeSpinToMakeRequestOnTriggered(Event @event)
        {
            // Reads the free-spin type from the Stop state's current response, since the event
            // carries no response.
            if (Slot92Utils.GetFreeSpinsType(GameStateMachine.Stop.CurrentResponse) != FreeSpinsType)
            {
                return;
            }

            RegisterStickyWilds();
        }
    }
}
