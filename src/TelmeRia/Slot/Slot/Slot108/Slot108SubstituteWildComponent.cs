/*
 * Turns exploding icons 12 and 13 of a finished spin into timed firework substitutions and redraws
 * the cells each explosion changes. Run copies the view, collects the exploding icons in scan
 * order, and for each one asks Slot108SubstituteIconIdManager which cells change and to what id;
 * each explosion starts from the ids left by the ones before it. It then builds one sequence from
 * these lists, starts it on the frame pulse and holds a reference on the awaiter until the
 * sequence is done or the component unloads. A Triggered message cuts the sequence short. The
 * final changed cells are kept in _transformedIconData, which GetIconId passes to the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.SkipEvents;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot108
{
    internal class Slot108SubstituteWildComponent: SubstituteWildComponent, IRunnerComponent, IListener<Triggered>
    {
        /// <summary>
        /// Milliseconds to wait, once the icon shows its burning form, before the cells are
        /// redrawn; the rest of the firework animation is waited out after that. Example: for a big
        /// firework lasting 1500 ms, the later wait is 1500 - 830 = 670 ms.
        /// </summary>
        private const float BeforeBigPetardMaxCoverDuration = 830f;
        private const float BeforeSmallPetardMaxCoverDuration = 750f;
        private const int ExplodingFinalSoundId = 0;
                
        private const int OverlappedScatterIconCorrection = 3; // 16-->19
        /// <summary>
        /// Gives the burning form of an exploding icon and is applied both in the engine
        /// substitution and in the drawable index.
        /// </summary>
        private const int BurningWildIconCorrection = 10; // 12-->22 (small), 13-->23 (big)
        private float _smallFireworkDuration;
        private float _bigFireworkDuration;
        private float _animationWildDuration;
        
        /// <summary>
        /// Holds the exploding icons of the current spin in scan order; an icon's position in this
        /// list is the transformation number used throughout.
        /// </summary>
        private readonly List<IconData> _explodingIconData = new List<IconData>();
        private readonly Slot108SubstituteIconIdManager _substituteIconIdManager;
        /// <summary>
        /// Holds one list per exploding icon with the cells it changes and their ids before and
        /// after; later lists build on earlier ones.
        /// </summary>
        private readonly List<List<IconData>> _transformations = new List<List<IconData>>();
        private readonly int[] _replaceToAnimatedScatter = new[] { 16, 17, 18 };
        /// <summary>
        /// Exploding ids and their burning forms are left out of the per-cell redraw, because the
        /// exploding step draws them itself.
        /// </summary>
        private readonly int[] _skipIconTransformationList = new[] { 22, 23, 12, 13 };
        
        private ReelEngine _reelEngine;
        private Awaiter<bool> _wildComponentAwaiter;
        private ActionActivator _substituteActionActivator;
        /// <summary>
        /// A copy of the spin's view, read as [line][reel].
        /// </summary>
        private List<List<int>> _transformedViewReels;
        /// <summary>
        /// Holds the final state of each changed cell after all explosions; GetIconId reads it.
        /// </summary>
        private List<IconData> _transformedIconData = new List<IconData>();
        private ISoundPlayerWrapper _explodingFinalSound;
        private Index _drawableIndex;
        private bool _freeSpinsWonInCurrentSpin;
        
        public Slot108SubstituteWildComponent(Slot108SubstituteIconIdManager substituteIconIdManager)
        {
            _substituteIconIdManager = substituteIconIdManager;
        }

        public override void Initialize()
        {
            // Reads animation lengths once: icons 22 and 23 size the small and big firework waits,
            // and icon 0 sizes the step that animates all changed cells.
            _explodingFinalSound = _iconModel.GetIconSound(ExplodingFinalSoundId);
            _reelEngine = _reelsGame.ReelEngine;
            _drawableIndex = _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            _smallFireworkDuration = _iconModel.Icon(22, true).GetActions()[string.Empty].DurationInMilliseconds;
            _bigFireworkDuration = _iconModel.Icon(23, true).GetActions()[string.Empty].DurationInMilliseconds;
            _animationWildDuration = _iconModel.Icon(0, true).GetActions()[string.Empty].DurationInMilliseconds;
        }

        public override void Load(TelmeRia.Slot.SlotCommon.LoadContext context)
        {
            base.Load(context);
            _reelEngine = _reelsGame.ReelEngine;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public override void Unload(TelmeRia.Slot.SlotCommon.LoadContext context)
        {
            _responseWrapper = null;
            _drawableIndex = default;
            _reelEngine = null;
            _reelsGame = null;
            _explodingFinalSound = null;
            // Stops any running sequence and releases the awaiter, so the AddRef from Run is
            // balanced even if the sequence never finished.
            if (_substituteActionActivator != null)
            {
                _substituteActionActivator.Stop();
                _substituteActionActivator = null;            
            }
            if (_wildComponentAwaiter != null)
            {
                _wildComponentAwaiter.Release();
                _wildComponentAwaiter = null;            
            }
            base.Unload(context);    
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // Copies each row, so reads of this view are not affected by later changes to the
            // SpinResult lists.
            _transformedViewReels = SpinResult.viewReels.Select(x => x.ToList()).ToList();
            
            CollectExplodingWildIconData();
            
            _freeSpinsWonInCurrentSpin = SpinResult.winLines.Any(x => x.lineId == 0);
            
            // With no 12 or 13 in view, Run returns before AddRef, so the awaiter is not held.
            if (_explodingIconData.Count == 0)
                return;

            // This must run in index order, because each transformation reads the corrected ids
            // left by the ones before it.
            for (var explodingIndex = 0; explodingIndex < _explodingIconData.Count; explodingIndex++)
                CollectIconDataForTransformation(_explodingIconData[explodingIndex], explodingIndex);
    
            if (_substituteActionActivator != null && _substituteActionActivator.Started)
                return;

            // The reference taken here is released in OnCreateExplodingSequenceActionDone or in
            // Unload.
            _wildComponentAwaiter = awaiter;
            _wildComponentAwaiter.AddRef();
            
            var sequenceActions = new List<AbstractIntervalAction>();
            CreateExplodingWithSubstituteActions(sequenceActions);
            _substituteActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse, CreateSkipAction(new SequenceInterval(sequenceActions)));
            
            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
                return;
            
            _substituteActionActivator.Start();
            _substituteActionActivator.Action.Done += OnCreateExplodingSequenceActionDone;
        }

        private void CreateExplodingWithSubstituteActions(List<AbstractIntervalAction> act)
        {
            for (var substituteActionIndex = 0; substituteActionIndex < _explodingIconData.Count; substituteActionIndex++)
                act.Add(CreateSubstituteAction(_explodingIconData[substituteActionIndex],
                    substituteActionIndex));

            act.Add(new ParallelInterval(new FuncIntervalAction(() =>
                {
                    // Built at this point in the timeline, so GetIconId sees the transformed state
                    // only once the substitutions have played; until then it sees the list cleared
                    // in Run.
                    _transformedIconData = CollectTransformedIconData();
                    foreach (var transformedIconData in _transformedIconData)
                        _reelEngine.StartAnimation(transformedIconData.Entity, "", null);
                }, true),
                new EmptyIntervalAction(_animationWildDuration)));

            act.Add(new FuncIntervalAction(() =>
            {
                _reelEngine.StopAllAnimations();
            }, true));

            if (_freeSpinsWonInCurrentSpin)
            {
                act.Add(new FuncIntervalAction(() =>
                {
                    // For scatters only the drawable index is set; no SubstituteEntity call is
                    // made.
                    foreach (var iconData in _transformedIconData.Where(iconData =>
                                 _replaceToAnimatedScatter.Contains(iconData.CorrectedId)))
                    {
                        iconData.CorrectedId += OverlappedScatterIconCorrection;
                        
                        iconData.Entity.Set(_drawableIndex, iconData.CorrectedId);
                    }
                }, true));    
            }
        }

        /// <summary>
        /// Forgets the activator so a later Run can start a new one, and releases the awaiter
        /// reference taken in Run.
        /// </summary>
        private void OnCreateExplodingSequenceActionDone()
        {
            _substituteActionActivator.Action.Done -= OnCreateExplodingSequenceActionDone;
            _substituteActionActivator = null;
            _wildComponentAwaiter.Release();
            _wildComponentAwaiter = null;
        }

        private AbstractIntervalAction CreateSkipAction(SequenceInterval action)
        {
            return new SequenceInterval(new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(() => MachineEnvironment.EventAggregator.SendMessageAsync<Enabled>(), true),
                action,
                new FuncIntervalAction(() => MachineEnvironment.EventAggregator.SendMessageAsync<Disabled>(), true),
            });
        }
        
        public void Handle(Triggered message)
        {
            // Ends the running sequence early; with no sequence running it does nothing.
            _substituteActionActivator?.End();
        }

        /// <summary>
        /// Builds the timeline for one exploding icon: switch it to its burning form, wait, redraw
        /// the affected cells, wait out the rest of the firework, substitute the icon, stop marked
        /// animations and, for the last icon only, play the final sound. Marked entities are
        /// removed afterwards.
        /// </summary>
        private SequenceInterval CreateSubstituteAction(IconData explodedEntity, int transformationNumber)
        {
            float beforeSubstituteMaxCoverDuration;
            float afterSubstituteMaxCoverDuration;
            // Id 13 uses the big timing and icon 23's length; the other collected id, 12, uses the
            // small timing and icon 22's length.
            if (explodedEntity.Id == 13)
            {
                beforeSubstituteMaxCoverDuration = BeforeBigPetardMaxCoverDuration;
                afterSubstituteMaxCoverDuration = _bigFireworkDuration -
                                                  beforeSubstituteMaxCoverDuration;
            }
            else
            {
                beforeSubstituteMaxCoverDuration = BeforeSmallPetardMaxCoverDuration;
                afterSubstituteMaxCoverDuration = _smallFireworkDuration -
                                                  beforeSubstituteMaxCoverDuration;
            }
            
            var correctBurningIcon = new FuncIntervalAction(() =>
            {
                _reelEngine.SubstituteEntity(
                    reel: explodedEntity.Reel,
                    line: explodedEntity.Line, 
                    matchId: explodedEntity.Id, 
                    newId: explodedEntity.Id + BurningWildIconCorrection,  
                    transformDraw : true);
                explodedEntity.Entity.Set(_drawableIndex, explodedEntity.Id + BurningWildIconCorrection);
            }, true);

            // Rounded to whole milliseconds; with the small timing this is 750 ms.
            var beforeSubstituteAction = new EmptyIntervalAction(0f) { DurationInMilliseconds = (int)(Math.Round(beforeSubstituteMaxCoverDuration)) };
            
            var correctIconsAction = new FuncIntervalAction(() =>
            {
                foreach (var iconData in _transformations[transformationNumber])
                {
                    if (_skipIconTransformationList.Contains(iconData.Id))
                        continue;
                    
                    // Cells are redrawn with their corrected ids here, while the engine
                    // substitution of the exploding icon follows only after the second wait.
                    iconData.Entity.Set(_drawableIndex, iconData.CorrectedId);    
                }
                
                // The exploding icon's CorrectedId is set in CollectIconDataForTransformation only
                // if its own cell is among the changed ones; otherwise it stays 0.
                explodedEntity.Entity.Set(_drawableIndex, explodedEntity.CorrectedId);
            }, true);
            
            var afterSubstituteAction = new EmptyIntervalAction((int)(Math.Round(afterSubstituteMaxCoverDuration)));
            
            var substituteAction = new FuncIntervalAction(() =>
            {
                _reelEngine.SubstituteEntity(explodedEntity.Reel,
                    explodedEntity.Line, 
                    explodedEntity.Id, 
                    explodedEntity.CorrectedId,
                    true);
            }, true);
         
            var stopSubstituteAnimationAction = new FuncIntervalAction(() =>
            {
                // Stops animations only on entities carrying SubstituteMarker, and those entities
                // are removed at the end of this icon's sequence.
                var substituteIndex = _reelEngine.EntitiesEngine.GetComponentIndex(SubstituteSystem.SubstituteMarker);
                var entitiesFilter = _reelEngine.EntitiesEngine.GetFilterByIndex(substituteIndex);
                foreach (var entity in _reelEngine.EntitiesEngine.GetEntities(entitiesFilter).Array)
                {
                    _reelEngine.StopAnimation(entity);
                }
            }, true);
            
            var playFinalSoundAction = new FuncIntervalAction(PlayFinalSound, true);
            
            var singleSubstituteSequenceInterval = new SequenceInterval(
                    new List<AbstractIntervalAction>
                    {
                        beforeSubstituteAction,
                        correctIconsAction,
                        afterSubstituteAction,
                        substituteAction,
                        stopSubstituteAnimationAction,
                        playFinalSoundAction
                    }   
            );

            var allSubstitutesAction = new ParallelInterval(new List<AbstractIntervalAction>
            {
                singleSubstituteSequenceInterval
            });
            
            return new SequenceInterval(
                correctBurningIcon,
                allSubstitutesAction,
                new FuncIntervalAction(() =>
                {
                    _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
                }, true)
            );

            void PlayFinalSound()
            {
                // Only the last exploding icon in scan order plays the final sound, so it plays
                // once per sequence.
                if (transformationNumber == _explodingIconData.Count - 1)
                    _explodingFinalSound.Play();
            }
        }

        private void CollectExplodingWildIconData()
        {
            _explodingIconData.Clear();
            _transformations.Clear();
            _transformedIconData.Clear();

            for (var reel = _transformedViewReels[0].Count - 1; reel >= 0; reel--)
                for (var line = _transformedViewReels.Count - 1; line >= 0; line--)
                    if (_transformedViewReels[line][reel] == 12 ||
                        _transformedViewReels[line][reel] == 13)
                        _explodingIconData.Add(new IconData(
                            id: _transformedViewReels[line][reel],
                            reel: reel,
                            line: line,
                            entity: _reelEngine.GetStopedEntity(reel, line),
                            correctedId: 0
                        ));
        }

        private void CollectIconDataForTransformation(IconData explodingIconData, int transformationIndex)
        {
            var transformation = new List<IconData>();

            for (var line = _transformedViewReels.Count - 1; line >= 0; line--)
                for (var reel = _transformedViewReels[line].Count - 1; reel >= 0; reel--)
                    if (_substituteIconIdManager.IconShouldBeTransformed(line, reel, explodingIconData))
                    {
                        var positionToDefineActualId = GetTransformedIconId(transformationIndex, line, reel);
                        var correctedId = _substituteIconIdManager.CorrectIconId(positionToDefineActualId);

                        var iconData = new IconData(
                            id: positionToDefineActualId,
                            reel: reel,
                            line: line,
                            entity: _reelEngine.GetStopedEntity(reel, line),
                            correctedId: correctedId
                        );

                        transformation.Add(iconData);

                        if (explodingIconData.Line == line && explodingIconData.Reel == reel)
                            explodingIconData.CorrectedId = correctedId;
                    }

            _transformations.Add(transformation);
        }

        private List<IconData> CollectTransformedIconData()
        {
            var buffer = new List<IconData>();
            
            // Walks the transformations from the latest back and keeps the first entry per cell,
            // so each cell appears once with its last state. Example: a cell changed by
            // transformations 0 and 2 is taken from 2.
            for (var iterationIndex = _transformations.Count - 1; iterationIndex >= 0; iterationIndex--)
                for (var iconDataIndex = 0; iconDataIndex < _transformations[iterationIndex].Count; iconDataIndex++)
                    if (CheckTransformationIsNew(iterationIndex, iconDataIndex))
                        buffer.Add(_transformations[iterationIndex][iconDataIndex]);

            return buffer;

            bool CheckTransformationIsNew(int iterationIndex, int iconDataIndex)
            {
                var iconData = _transformations[iterationIndex][iconDataIndex];
                return !buffer.Any(x => x.Line == iconData.Line &&
                                        x.Reel == iconData.Reel);
            }
        }

        public int GetIconId(int id, int reel, int line)
            => _substituteIconIdManager.GetIconId(id, reel, line, _transformedIconData);

        /// <summary>
        /// Returns the corrected id from the nearest earlier transformation that touches the cell,
        /// or else the original view id; transformation 0 always reads the view.
        /// </summary>
        private int GetTransformedIconId(int transformationIndex, int line, int reel)
        {
            if (transformationIndex == 0)
                return _transformedViewReels[line][reel];

            for (var transformationIterator = transformationIndex - 1; transformationIterator >= 0; transformationIterator--)
            {
                var iconData = _transformations[transformationIterator].FirstOrDefault(x => x.Line == line && x.Reel == reel);
                if (iconData != null) return iconData.CorrectedId;
            }

            return _transformedViewReels[line][reel];
        }
    }
}
