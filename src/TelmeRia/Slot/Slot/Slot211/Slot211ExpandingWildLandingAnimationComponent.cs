/*
 * During free spins, each landing of a watched icon places an arrow node over that cell, redraws
 * the cell with the configured ExpandingWild.CavemanIconId and plays the arrow's show animation.
 * When Run is called, the response's spread-icon items drive each arrow's animation, then hide and
 * substitute the target cells. The spin awaiter is held until the animation finishes. Afterwards,
 * entity visibility is restored, substitutes are removed and arrows are hidden for reuse. Arrow
 * nodes live in a grid indexed [line][reel] that is filled lazily and shared by landing and Run.
 * All actions go through one activator provider, which pauses with the game scene. Initialize must
 * run before any landing or Run, since it builds the grid and looks up the reel engine and nodes.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.SlotCommon.Slot211;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;
using TelmeRia.Core.ReelNetAPI;
using SpreadIconsItem = Slots.Common.API.Model.Machine.Features.SpreadIconsItem;
using SpreadIcon = Slots.Common.API.Model.Machine.Features.SpreadIcon;

namespace TelmeRia.Slot.Slot.Slot211
{
    class Slot211ExpandingWildLandingAnimationComponent : BaseLandingAnimationComponent<BaseLandingAnimator>
    {
        /// <summary>
        /// Gates both the landing reaction and Run, so outside free spins this component adds
        /// nothing beyond its base behaviour.
        /// </summary>
        private readonly IActivityFreeSpinsDetector _freeSpinsDetector = new FreeSpinsActivityEngineDetector();
        private readonly Slot211Config _slotConfig;
        
        /// <summary>
        /// LineCount by ReelCount grid of arrow nodes indexed [line][reel]. Slots start null, are
        /// filled on first landing and are hidden rather than removed.
        /// </summary>
        private List<List<AbstractNode>> _arrowObjects;
        private ReelEngine _reelEngine;
        private AbstractNode _wildHolder;
        private Monosyne.Vector2D _symbolSize;
        private Monosyne.Entities.Index _drawableIndex;
        private SoundPlayerNode _arrowSound;
        private Slot125ActionActivatorProvider _actionActivatorProvider;

        private const string ArrowObjectName = "slot/wildArrow.object";

        public Slot211ExpandingWildLandingAnimationComponent(int engineIndex,
            bool playLandingAfterStopPressed,
            int[] iconsIds,
            Slot211Config slotConfig)
            : base(engineIndex.GetArray(),
                playLandingAfterStopPressed,
                iconsIds)
        {
            _slotConfig = slotConfig;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Mirrored by the unsubscription in Deinitialize, so handlers are not left attached to
            // the animators.
            _landingAnimators.ForEach(x => { x.OnLandingEnded += OnLandingEnded; });
            
            var multiEngineMachineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;

            // All reel lookups, substitutions and visibility changes go through the first engine's
            // ReelEngine.
            _reelEngine = multiEngineMachineEnvironment.MultiReelEngines.ReelEngines[0];
            _wildHolder = MachineEnvironment.SlotScene.FindById<AbstractNode>("arrow_wilds_holder");
            _symbolSize = _reelEngine.ReelConfig.SymbolSize;
            _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
            _arrowSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("arrow_anim_sound").GetSound();
            // Builds 3 rows of 5 null entries each, matching the [line][reel] indexing used
            // everywhere else.
            _arrowObjects = Enumerable.Range(0, Slot211Constants.LineCount)
                .Select(x => new List<AbstractNode>(Enumerable.Range(0, Slot211Constants.ReelCount).Select(y => (AbstractNode)null))).ToList();
            // Runs actions on the game's frame pulse, which lets OnActiveChanged pause them and
            // Deinitialize stop them.
            _actionActivatorProvider = new Slot125ActionActivatorProvider(MachineEnvironment.Game.FramePulse);
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            
            base.Unsubscribe();
        }

        public override void Deinitialize()
        {
            _landingAnimators.ForEach(x =>
            {
                x.OnLandingEnded -= OnLandingEnded;
            });

            _actionActivatorProvider?.Stop();
            
            base.Deinitialize();
        }

        /// <summary>
        /// Pauses running arrow and spread actions while the game scene is inactive and resumes
        /// them when it becomes active again.
        /// </summary>
        private void OnActiveChanged(Monosyne.Components.GameComponent pulser)
        {
            _actionActivatorProvider?.Pause(!pulser.Active);
        }

        /// <summary>
        /// Creates a new node on every call; OnLandingEnded caches the result so each cell loads at
        /// most one arrow.
        /// </summary>
        private AbstractNode LoadWildObject()
        {
            var wild = MachineEnvironment.ResourceFactory.Load<AbstractNode>(ArrowObjectName);
            _wildHolder.AddChild(wild);
            return wild;
        }

        private void OnLandingEnded(int engineIndex, int reelIndex, int lineIndex, int iconId)
        {
            if (!_freeSpinsDetector.IsActive(null, CurrentResponse, PreviousResponse))
            {
                return;
            }

            // Reuses a cell's arrow from an earlier landing or spin, loading it only the first
            // time.
            var arrowObject = _arrowObjects[lineIndex][reelIndex];
            if (arrowObject == null)
            {
                arrowObject = LoadWildObject();
                _arrowObjects[lineIndex][reelIndex] = arrowObject;
            }
            
            arrowObject.Hidden = false;
            arrowObject.GetTransformModel().Position = new Monosyne.Vector2D(reelIndex * _symbolSize.X, lineIndex * _symbolSize.Y);
            
            // The icon swap comes first, then the arrow animation named after the landed icon; for
            // example, iconId 7 plays "show_7".
            var spineAction = new SequenceInterval(
                GetIconReplaceAction(reelIndex,lineIndex, _slotConfig.ExpandingWild.CavemanIconId),
                arrowObject.GetAnimation($"show_{iconId}"));
            
            _actionActivatorProvider.StartAction(spineAction);
        }

        /// <summary>
        /// The entity is looked up when the action runs, not when it is built, so it sees the reel
        /// state at that moment. A missing entity is skipped.
        /// </summary>
        private AbstractIntervalAction GetIconReplaceAction(int reel, int line, int id)
        {
            return new FuncIntervalAction(() =>
            {
                var entity = _reelEngine.GetForceStopedEntity(reel, line);
                entity?.Set(_drawableIndex, id);
            });
        }

        /// <summary>
        /// Reads the stopped icon index now, at build time, before any substitution runs, and
        /// passes it to SubstituteEntity when the action fires.
        /// </summary>
        private AbstractIntervalAction GetSubstituteAction(int reel, int line, int id)
        {
            int drawId = _reelEngine.GetStopedIconIndex(reel, line);
            return new FuncIntervalAction(() =>
            {
                _reelEngine.SubstituteEntity(reel, line, drawId, id, true);
                var entity = _reelEngine.GetForceStopedEntity(reel, line);
                entity?.Set(_drawableIndex, id);
            });
        }
        
        /// <summary>
        /// Runs after the spread animation. It stops reel animations, deletes every entity carrying
        /// the substitute marker and hides all loaded arrows so the next landing can reuse them.
        /// </summary>
        private void RemoveSubstitutedIcons()
        {
            _reelEngine.StopAllAnimations();
            _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
            _arrowObjects.ForEach(x =>
            {
                x.Where(y => y != null).ForEach(z =>
                {
                    z.Hidden = true;
                });
            });
        }

        private void HideEntity(int reel, int line)
        {
            var entity = _reelEngine.GetForceStopedEntity(reel, line);
            if (entity != null)
            {
                _reelEngine.SetVisible(entity, false);
            }
        }

        /// <summary>
        /// Reverses every HideEntity call by making all entities in the engine visible.
        /// </summary>
        private void ShowAllEntities()
        {
            var entities = _reelEngine.EntitiesEngine.GetAllEntities();
            foreach (var entity in entities.Array)
            {
                _reelEngine.SetVisible(entity, true);
            }
        }
        
        /// <summary>
        /// Combines the arrow animations, the arrow sound and the timed hide-and-substitute steps
        /// for all spread targets into one action.
        /// </summary>
        private AbstractIntervalAction CreateAnimationActions(IList<SpreadIconsItem> icons)
        {
            var iconIds = new List<int>();
            var arrowAnimations = new List<AbstractIntervalAction>();
            var iconActions = new List<AbstractIntervalAction>();
            
            foreach (var icon in icons)
            {
                var reel = icon.spreadIcon.position % Slot211Constants.ReelCount;
                var line = icon.spreadIcon.position / Slot211Constants.ReelCount;

                var arrowObject = _arrowObjects[line][reel];
                // The arrow plays the animation named after the spreading icon's id, for example
                // "anim_3".
                arrowAnimations.Add(arrowObject.GetAnimation($"anim_{icon.spreadIcon.id}"));

                foreach (SpreadIcon spreadIcon in icon.iconsToSpread)
                {
                    var spreadReel = spreadIcon.position % Slot211Constants.ReelCount;
                    var spreadLine = spreadIcon.position / Slot211Constants.ReelCount;
                    var id = spreadIcon.id;

                    // Each target cell gets a hide step followed by a substitute step. All of them
                    // later run in parallel.
                    iconActions.Add(new FuncIntervalAction(() => HideEntity(spreadReel, spreadLine)));
                    iconActions.Add(GetSubstituteAction(spreadReel, spreadLine, id));
                
                    iconIds.Add(id);
                }
            }
            
            
            // The sound joins the arrow animations, so it starts together with them.
            arrowAnimations.Add(Utils.GetPlaySoundAnimation(SoundPlayerWrapperBuilder.ToSoundWrapper(_arrowSound)));

            var arrowAction = new ParallelInterval(arrowAnimations);

            if (iconIds.Count > 0)
            {
                iconIds = iconIds.Distinct().ToList();
                // Holds for the longest action duration among the distinct substituted icons, so
                // the slowest replacement icon can finish its animation.
                var spreadIconsDelay = iconIds.Max(x => _reelEngine.IconModel.Icon(x).GetActions()[string.Empty].DurationInMilliseconds);

                // The three branches run in parallel, so the whole action lasts as long as the
                // longest one. Substitution starts after two thirds of the arrow duration; for
                // example, 900 ms gives 900 - 300 = 600 ms. The last branch keeps the action alive
                // for the icon delay plus DelayAfterIconReplace.
                return new ParallelInterval(
                    new AbstractIntervalAction[]
                    {
                        new ParallelInterval(arrowAnimations),
                        new SequenceInterval(
                            new DelayAction(arrowAction.DurationInMilliseconds - arrowAction.DurationInMilliseconds/3),
                            new ParallelInterval(iconActions)),
                        new DelayAction(spreadIconsDelay + _slotConfig.ExpandingWild.DelayAfterIconReplace)
                    });
            }
            // With no cells to spread into, only the arrow animations and sound play.
            return arrowAction;
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            base.Run(awaiter);

            if (!_freeSpinsDetector.IsActive(null, CurrentResponse, PreviousResponse))
            {
                return;
            }
            
            // With no spread items, the method returns before touching the awaiter, so the spin is
            // not held.
            var arrows = CurrentResponse.GetSpreadIconsFeature();
            if (arrows.IsNullOrEmpty())
            {
                return;
            }
            
            var animation = CreateAnimationActions(arrows);

            // On completion, the spin is released, then entities are restored and the substitutes
            // and arrows are cleared.
            animation.Done += () =>
            {
                awaiter.Release();
                ShowAllEntities();
                RemoveSubstitutedIcons();
            };
            
            // Adds a reference before the action starts, so the awaiter cannot complete until Done
            // releases it.
            awaiter.AddRef();

            _actionActivatorProvider.StartAction(animation);
        }
    }
}
