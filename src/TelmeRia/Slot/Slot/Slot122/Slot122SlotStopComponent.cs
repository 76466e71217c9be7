/*
 * Builds the stop sequence for the regular engine when its wild feature triggers.
 * GetSlotStopAction scans engine 0's view reels for wilds and, for each triggering reel, queues
 * callback actions into per-phase lists. GetFeatureAction pads those lists with delays and sounds
 * and chains them into timed phases. The result is then spliced between the first and last base
 * stop actions. Initialize must run before GetSlotStopAction, because it caches the engines, the
 * response holder, the parameters and the sound nodes that the queued actions use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot122.ReferenceObjects;
using TelmeRia.Slot.SlotCommon.Slot122;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using MultiEngineSlotParams = TelmeRia.Slot.MultiEngine.MultiEngineSlotParams;
using ReelsEvents = TelmeRia.Slot.Events.ReelsEvents;

namespace TelmeRia.Slot.Slot.Slot122
{
    internal class Slot122SlotStopComponent : SlotComponent
    {
        /// <summary>
        /// The same pattern name starts and stops the highlight on each wild cell.
        /// </summary>
        private const string ANTICIPATION_PATTERN = "anticipation";
        
        /// <summary>
        /// Cached in Initialize from the multi-engine environment; this class only uses index 0 of
        /// it.
        /// </summary>
        private ReadOnlyCollection<ReelEngine> _reelEngines;
        private MultiEngineResponseHolder _responseHolder;
        private ReadOnlyCollection<IGameConfig> _gameConfigs;
        private MultiEngineSlotParams _slotParams;
        private ReadOnlyCollection<IReelsLinesObject> _linesRenderObjects;
        
        private readonly Slot122FliyngAnimationComponent _fliyngAnimationComponent;
        private readonly Slot122ReferenceFeatureActivator _featureActivator;
        private SoundPlayerNode _wildNudgingSound;
        private SoundPlayerNode _wildTransferPreSound;
        private SoundPlayerNode _wildTransferPostSound;
        private SoundPlayerNode _wildFlySound;
        private SoundPlayerNode _expandWildSound;

        /// <summary>
        /// Per-spin buckets of callback actions. They are cleared at the start of each
        /// GetSlotStopAction and filled per triggering reel. GetFeatureAction pads and combines
        /// them, except _stopFlyings, which GetSlotStopAction combines itself.
        /// </summary>
        private readonly List<AbstractIntervalAction> _expand;
        private readonly List<AbstractIntervalAction> _stopExpanding;
        private readonly List<AbstractIntervalAction> _transformIcons;
        private readonly List<AbstractIntervalAction> _startFlyings;
        private readonly List<AbstractIntervalAction> _stopFlyings;
        private readonly List<AbstractIntervalAction> _iconsLanding;
        private readonly List<AbstractIntervalAction> _stopLanding; 
        
        public Slot122SlotStopComponent(
            Slot122ReferenceFeatureActivator featureActivator,
            Slot122FliyngAnimationComponent fliyngAnimationComponent)
        {
            _featureActivator = featureActivator;
            _fliyngAnimationComponent = fliyngAnimationComponent;
            _expand = new List<AbstractIntervalAction>();
            _stopExpanding = new List<AbstractIntervalAction>();
            _transformIcons = new List<AbstractIntervalAction>();
            _startFlyings = new List<AbstractIntervalAction>();
            _stopFlyings = new List<AbstractIntervalAction>();
            _iconsLanding = new List<AbstractIntervalAction>();
            _stopLanding = new List<AbstractIntervalAction>();
        }
        
        public override void Initialize()
        {
            base.Initialize();
            // The cast throws if the environment is not multi-engine.
            var machineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
            _reelEngines = machineEnvironment.MultiReelEngines.ReelEngines;
            _responseHolder = machineEnvironment.MultiResponseHolder;
            _gameConfigs = machineEnvironment.MultiGameConfigs;
            _slotParams = machineEnvironment.MultiSlotParams;
            _linesRenderObjects = machineEnvironment.MultiLinesRenderObjects;
            
            InitSounds();
        }
        
        private void InitSounds()
        {
            // Each sound is the first child of a node found by name with a breadth-first search.
            // The as-cast leaves the field null when that child is missing or is not a
            // SoundPlayerNode.
            _wildNudgingSound = MachineEnvironment.SoundsScene.BfSearch<ControlNode>("anticipationSound_2").GetChildren().FirstOrDefault() as SoundPlayerNode;
            _wildTransferPreSound = MachineEnvironment.SoundsScene.BfSearch<ControlNode>("wild_transfer_pre").GetChildren().FirstOrDefault() as SoundPlayerNode;
            _wildTransferPostSound = MachineEnvironment.SoundsScene.BfSearch<ControlNode>("wild_transfer_post").GetChildren().FirstOrDefault() as SoundPlayerNode;
            _wildFlySound = MachineEnvironment.SoundsScene.BfSearch<ControlNode>("wild_transfer").GetChildren().FirstOrDefault() as SoundPlayerNode;
            _expandWildSound = MachineEnvironment.SoundsScene.BfSearch<ControlNode>("nudging_wild").GetChildren().FirstOrDefault() as SoundPlayerNode;
        }

        public AbstractIntervalAction GetSlotStopAction(ReadOnlyCollection<AbstractIntervalAction> baseActions, SpinResponse r)
        {
            // Feature detection reads only engine 0 (the regular reels) and the wild ids of
            // Params[0].
            var viewReels = _responseHolder.SubViewReels[0];
            var wildIcons = _slotParams.Params[0].WildIcons;
            var isRegularFreespins = MachineEnvironment.SlotState.IsRegularFreespins;
            
            // The lists persist between spins, so they must be emptied before this spin's actions
            // are collected.
            _expand.Clear();
            _stopExpanding.Clear();
            _transformIcons.Clear();
            _startFlyings.Clear();
            _stopFlyings.Clear();
            _iconsLanding.Clear();
            _stopLanding.Clear();
            
            for (var i = 0; i < viewReels.Count; i++)
            {
                var reelId = i;
                if (Slot122Helper.CheckFeatureForReel(viewReels[reelId], wildIcons))
                {
                    InitActionsSequences(viewReels, reelId, wildIcons, isRegularFreespins);
                }
            }

            // Built before GetFeatureAction runs; that method never touches _stopFlyings.
            AbstractIntervalAction flyingActions;
            if (_stopFlyings.Count > 0)
            {
                flyingActions = new ParallelInterval(_stopFlyings);
            }
            else
            {
                flyingActions = new EmptyIntervalAction(0);
            }
            
            // Every queued reel also adds a flying start, so a non-empty list means the feature
            // path; otherwise the base actions run unchanged.
            if (_startFlyings.Count > 0)
            {
                var actionsList = new List<AbstractIntervalAction>();
                // Order: popup-open event, first base action, wait until engine 0 stops, then the
                // feature phases in parallel with the last base action (delayed 1400 ms in regular
                // free spins, otherwise 933 ms), then the flying stops. Only the first and last
                // base actions are included here.
                actionsList.Add(new FuncIntervalAction(() =>
                {
                    MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.PopupIsOpened());
                }));
                actionsList.Add(baseActions.First());
                actionsList.Add(new WaitForSlotStop(_reelEngines[0]));
                actionsList.Add(
                    new ParallelInterval(
                        new SeriesAction(
                            new EmptyIntervalAction(isRegularFreespins ? 1400 : 933),
                            baseActions.Last()),
                    GetFeatureAction()));
                actionsList.Add(flyingActions);
                
                return new SeriesAction(actionsList);
            }
            
            return new SeriesAction(baseActions);
        }
        
        /// <summary>
        /// Handles two cases per triggering reel. In free spins with a known direction (animationId
        /// not -1), it queues highlight on/off for every wild cell, expand, transform of the other
        /// cells, and flying. Otherwise it queues only expand and flying, and only when every cell
        /// of the reel holds the wild.
        /// </summary>
        private void InitActionsSequences(List<List<int>> viewReels, int index, List<IconDescr> wildIcons, bool isFreeSpins)
        {
            var iconId = GetIconId(viewReels[index], wildIcons);
            var animationId = Slot122Helper.GetAnimationDirection(viewReels[index], iconId);
            
            if (animationId != -1 && isFreeSpins)
            {
                // The closures read viewReels and index when they run, not when they are queued.
                _iconsLanding.Add(new FuncIntervalAction(() =>
                {
                    for (var i = 0; i < viewReels[index].Count; i++)
                    {
                        if (viewReels[index][i] == iconId)
                        {
                            _reelEngines[0].StartAnimation(GetEntity(index, i), ANTICIPATION_PATTERN);
                        }
                    }
                }));
                
                _stopLanding.Add(new FuncIntervalAction(() =>
                {
                    for (var i = 0; i < viewReels[index].Count; i++)
                    {
                        if (viewReels[index][i] == iconId)
                        {
                            _reelEngines[0].StopAnimation(GetEntity(index, i), ANTICIPATION_PATTERN);
                        }
                    }
                }));
                
                AddExpandingActions(index, animationId);
                _transformIcons.Add(GetTransformIconsAction(viewReels[index], index, iconId));
                AddFlyingActions(index);
            }
            else
            {
                // Example: with wild 25, the reel [25,25,25,25] counts 4, which equals Count, so
                // it qualifies; [25,7,25,25] counts 3 and queues nothing.
                var result = viewReels[index].Count(item => item == iconId);
                if (result == viewReels[index].Count)
                {
                    AddExpandingActions(index, animationId);
                    AddFlyingActions(index);
                }
            }
        }

        /// <summary>
        /// Must be called once per spin after the lists are filled, because it appends padding and
        /// sound actions to them and a second call would append them again. Phases run in series:
        /// highlight on, expand, transform, highlight off, flying, expand off, then a Decelerate
        /// event.
        /// </summary>
        private SeriesAction GetFeatureAction()
        {
            AbstractIntervalAction anticipation;
            if (_iconsLanding.Count > 0)
            {
                // The empty 333 ms action and the nudging sound run in parallel with the highlight
                // starts.
                _iconsLanding.Add(new EmptyIntervalAction(333));
                _iconsLanding.Add(new FuncIntervalAction(() =>
                {
                    _wildNudgingSound.Play();
                }));

                anticipation = new ParallelInterval(_iconsLanding);
            }
            else
            {
                anticipation = new EmptyIntervalAction(0);
            }
            
            AbstractIntervalAction stopAnticipation;
            if (_stopLanding.Count > 0)
            {
                // The nudging sound started in the anticipation phase is stopped together with the
                // highlights.
                _stopLanding.Add(new FuncIntervalAction(() =>
                {
                    _wildNudgingSound.Stop();
                }));
                
                stopAnticipation = new ParallelInterval(_stopLanding);
            }
            else
            {
                stopAnticipation = new EmptyIntervalAction(0);
            }

            AbstractIntervalAction expandActions;
            if (_expand.Count > 0)
            {
                // A 500 ms empty action and the expand sound run in parallel with the feature
                // animation starts.
                _expand.Add(new EmptyIntervalAction(500));
                _expand.Add(new FuncIntervalAction(() =>
                {
                    _expandWildSound.Play();
                }));
                
                expandActions = new ParallelInterval(_expand);
            }
            else
            {
                expandActions = new EmptyIntervalAction(0);
            }
            
            AbstractIntervalAction transformIconsAction;
            if (_transformIcons.Count > 0)
            {
                _transformIcons.Add(new FuncIntervalAction(() =>
                {
                    _wildTransferPreSound.Play();
                }));
                transformIconsAction = new ParallelInterval(_transformIcons);
            }
            else
            {
                transformIconsAction = new EmptyIntervalAction(0);
            }
            
            AbstractIntervalAction stopExpandActions;
            if (_stopExpanding.Count > 0)
            {
                // Expand animations are stopped only after a 950 ms delay within this phase.
                stopExpandActions = new SequenceInterval(
                    new EmptyIntervalAction(950),
                    new ParallelInterval(_stopExpanding));
            }
            else
            {
                stopExpandActions = new EmptyIntervalAction(0);
            }
            
            AbstractIntervalAction flyingActions;
            if (_startFlyings.Count > 0)
            {
                _startFlyings.Add(new EmptyIntervalAction(400));
                _startFlyings.Add(new FuncIntervalAction(() =>
                {
                    _wildFlySound.Play();
                }));
                _startFlyings.Add(new SequenceInterval(
                    new EmptyIntervalAction(400),
                    new FuncIntervalAction(() =>
                    {
                        _wildTransferPostSound.Play();
                    })));
                
                // The flights start after 500 ms. The fly sound and an empty 400 ms action start
                // with them, and the post-transfer sound plays 400 ms later.
                flyingActions = new SequenceInterval(
                    new EmptyIntervalAction(500),
                    new ParallelInterval(_startFlyings));
            }
            else
            {
                flyingActions = new EmptyIntervalAction(0);
            }
            
            return new SeriesAction(new List<AbstractIntervalAction>
            {
                anticipation,
                expandActions,
                transformIconsAction,
                stopAnticipation,
                flyingActions,
                stopExpandActions,
                new FuncIntervalAction(() =>
                {
                    // Sent last, after every feature phase has run.
                    MachineEnvironment.EventAggregator.SendMessage<ReelsEvents.Decelerate>();
                })
            });
        }
        
        /// <summary>
        /// Queues a matched start/stop pair for the feature activator on this reel, using the same
        /// direction id.
        /// </summary>
        private void AddExpandingActions(int reelId, int animationId)
        {
            _expand.Add(new FuncIntervalAction(() =>
            {
                _featureActivator.StartFeatureAnimation(reelId, animationId);
            }));

            _stopExpanding.Add(new FuncIntervalAction(() =>
            {
                _featureActivator.StopFeatureAnimation(reelId, animationId);
            }));
        }
        
        private void AddFlyingActions(int reelId)
        {
            _startFlyings.Add(new FuncIntervalAction(() =>
            {
                // The same reel index is passed as both arguments.
                _fliyngAnimationComponent.StartAnimation(reelId, reelId);
            }));
            
            _stopFlyings.Add(new FuncIntervalAction(() =>
            {
                _fliyngAnimationComponent.StopAnimation(reelId, reelId);
            }));
        }

        /// <summary>
        /// Returns the first wild, in wildIcons order, that appears anywhere in the reel, or 0 if
        /// none does. Example: wildIcons [2, 25] and reel [7, 25, 3, 25]; 2 is absent, 25 is found
        /// at index 1, so the result is 25.
        /// </summary>
        private int GetIconId(List<int> reel, List<IconDescr> wildIcons)
        {
            var iconId = 0;
            
            foreach (var icon in wildIcons)
            {
                var finding = reel.IndexOf(icon.IconIndex);
                if (finding != -1)
                {
                    iconId = reel[finding];
                    break;
                }
            }

            return iconId;
        }

        private AbstractIntervalAction GetTransformIconsAction(
            List<int> reel,
            int reelId,
            int resultIcon)
        {
            // The component index and line count are read when the action is built; the loop
            // itself runs when the action plays.
            var drawableIndex = _reelEngines[0].EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            var linesCount = _reelEngines[0].ReelConfig.LineCount;
            
            return new FuncIntervalAction(() =>
            {
                for (var i = 0; i < linesCount; i++)
                {
                    var lineId = i;
                    if (reel[lineId] != resultIcon)
                    {
                        var entity = GetEntity(reelId, lineId);
                        entity.Set(drawableIndex, resultIcon);
                    }
                }
            });
        }
        
        private Entity GetEntity(int reel, int line)
        {
            // Returns engine 0's force-stopped entity at this reel and line, which the highlight
            // and transform actions change.
            return _reelEngines[0].GetForceStopedEntity(reel, line);
        }
    }
}
