/*
 * Drives the base-game progress meter and a dynamite chain that runs before it. When a detonator
 * icon (13) is on the reels, its animation and sound play and it is substituted. Then every
 * activated icon gets, in parallel, a dynamite dropped into the panel, a sticky exploding wild
 * spawned over it and its own substitution. After that, the sticky and substitute-marker entities
 * are removed. The progress count is then reduced modulo the meter size, a bonus fills the meter,
 * and the view animates the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot156.BaseGame
{
    internal class Slot156BaseGameProgressPanel : Slot156ProgressPanelBase<Slot156BaseGameProgressPanelView>
    {
        /// <summary>
        /// Icon 27 is spawned as a sticky exploding wild over each substituted icon, and icon 13 is
        /// the detonator.
        /// </summary>
        private const int DynamiteStickyIcon = 27;
        private const int SuperDynamiteStickyIcon = 13;
        private const string DynamiteWildAnimationName = "anim";
        private readonly ISubstituteIconsHolder _substituteIconsHolder;
        private Engine _entitiesEngine;
        private Index _drawableIndex;
        private int _detonatorAnimationDuration;
        private ISoundPlayerWrapper _detonatorIconSound;

        public Slot156BaseGameProgressPanel(Slot156BaseGameProgressPanelView view, List<int> progressIcons, IIconsFinder iconsFinder,
            ISubstituteIconsHolder substituteIconsHolder) : base(view, progressIcons, iconsFinder)
        {
            _substituteIconsHolder = substituteIconsHolder;
        }

        public override void Initialize(ProgressiveState progressiveState, MachineEnvironment machineEnvironment)
        {
            base.Initialize(progressiveState, machineEnvironment);
            _entitiesEngine = ReelEngine.EntitiesEngine;
            _drawableIndex = _entitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
            // The unnamed action of icon 27 and the 'anim' action of icon 13 set the waits that
            // FallDynamites builds.
            ExplodingAnimationDuration =
                (int) machineEnvironment.IconModel.Icon(DynamiteStickyIcon)
                .GetActions()[string.Empty].DurationInMilliseconds;
            _detonatorAnimationDuration =
                (int) machineEnvironment.IconModel.Icon(SuperDynamiteStickyIcon)
                .GetActions()[DynamiteWildAnimationName].DurationInMilliseconds;
            _detonatorIconSound = machineEnvironment.IconModel.GetIconSound(SuperDynamiteStickyIcon);
        }

        public override async Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult,
            ProgressiveState progressiveState)
        {
            // Only the first detonator found starts the chain. Awaiting it keeps progress from
            // updating until the chain finishes.
            var detonatorIconIndex =
                IconsFinder.FindIcons(SuperDynamiteStickyIcon).FirstOrDefault();
            if (detonatorIconIndex != null)
            {
                await FallDynamites(detonatorIconIndex);
            }
            
            var progressResult = new ProgressResult();
            var dynamitesOnReels = SpinResultExtensions.FindIcons(spinResult, _progressIcons);
            // For example, currentProgress 12 with progressiveSize 10 gives 2.
            var newCurrentProgress = progressiveState.currentProgress%progressiveState.progressiveSize;
            // When Current equals the size, the meter was left full by the last bonus, so this
            // spin starts over.
            if (Current != progressiveState.progressiveSize)
            {
                // A drop in progress on a bonus spin means the count wrapped. For example, Current
                // 8 and new 2 with bonus set fills the meter to 10 instead.
                if (Current > newCurrentProgress && spinResult.bonus)
                {
                    progressResult.IsBonus = true;
                    if (IsNeedSkipNextIcon)
                    {
                        // Drops the first newCurrentProgress icons from the animated list. For
                        // example, with 2 wrapped, only icons from the third onward animate.
                        dynamitesOnReels = dynamitesOnReels.Skip(newCurrentProgress).ToList();
                    }
                    Current = progressiveState.progressiveSize;
                }
                else
                {
                    Current = newCurrentProgress;
                }
            }
            else
            {
                // Coming from a full meter, only the first newCurrentProgress icons animate. For
                // example, 2 of 5 icons animate when progress restarts at 2.
                dynamitesOnReels = dynamitesOnReels.Take(newCurrentProgress).ToList();
                Current = newCurrentProgress;
            }
            await _view.IncrementProgress(Current, progressiveState.progressiveSize, progressiveState.coinsPrizePool, dynamitesOnReels);
            if (progressResult.IsBonus)
            {
                // Dynamites shine only after the increment animation has finished.
                await _view.ShineDynamites();
            }
            return progressResult;
        }

        /// <summary>
        /// Entities are looked up when the actions are built, while spawning, substitution and
        /// cleanup happen only when the actions play.
        /// </summary>
        public Task FallDynamites(IconIndex detonatorIconIndex)
        {
            IList<IconIndex> substitutedIconsOnReels =
                IconsFinder.FindIcons(_substituteIconsHolder.ActivatedIcons);
            List<AbstractIntervalAction> explodingWildIconsAction = new List<AbstractIntervalAction>();
            for (int i = 0; i < substitutedIconsOnReels.Count; i++)
            {
                List<AbstractIntervalAction> explodingWildIconAction = new List<AbstractIntervalAction>();
                IconIndex iconIndex = substitutedIconsOnReels[i];
                // Copied per iteration so the closures and the panel call use this icon's position
                // in the list.
                int index = i;
                explodingWildIconAction.Add(_view.FallDynamite(index, index, GetIconCenterPosition(iconIndex))); //spawn exploding icons in progress

                explodingWildIconAction.Add(new FuncIntervalAction(() =>
                {
                    // The sticky wild is created when the action runs, not when it is built.
                    var explodingWildEntity = ReelEngineExtensions.CreateStickyWildIconEntity(ReelEngine, iconIndex.Reel, iconIndex.Line, 
                        DynamiteStickyIcon);
                    ReelEngine.StartAnimation(explodingWildEntity, string.Empty); //exploding icons start animations
                })); 

                // Substitution runs alongside a wait as long as the explosion, so this step lasts
                // at least ExplodingAnimationDuration.
                explodingWildIconAction.Add(new ParallelInterval(
                    GetSubstituteIconAction(iconIndex),
                    new EmptyIntervalAction(ExplodingAnimationDuration))); //substitute icons in progress and wait exploding animation
                
                explodingWildIconsAction.Add(new SeriesAction(explodingWildIconAction));
            }

            // The detonator is substituted only after its animation and sound, and before the
            // exploding icons start.
            Entity detonatorEntity = ReelEngine.GetStopedEntity(detonatorIconIndex.Reel, detonatorIconIndex.Line);
            var actions = new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(() =>
                {
                    ReelEngine.StartAnimation(detonatorEntity, DynamiteWildAnimationName);
                }),
                new PlaySoundAction(_detonatorIconSound),
                new EmptyIntervalAction(_detonatorAnimationDuration),
                new StopSoundAction(_detonatorIconSound),

                GetSubstituteIconAction(detonatorIconIndex), //substitute detonator

                new ParallelInterval(explodingWildIconsAction),

                new FuncIntervalAction(() =>
                {
                    // Runs after every exploding icon has finished. It removes all sticky
                    // entities, then every entity carrying the substitute marker.
                    ReelEngineExtensions.RemoveAllStickyIconEntities(_entitiesEngine);
                }),
                new FuncIntervalAction(() =>
                {
                    _entitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
                })
            };
            return ActionLauncher.StartActionsAsync(actions);
        }
        
        /// <summary>
        /// The stopped entity is fetched when the action is built, but the substitute id is
        /// resolved when it runs.
        /// </summary>
        protected AbstractIntervalAction GetSubstituteIconAction(IconIndex iconIndex)
        {
            var entity = ReelEngine.GetStopedEntity(iconIndex.Reel, iconIndex.Line);
            return new FuncIntervalAction(() =>
            {
                var substitutedIconId = _substituteIconsHolder.GetSubstituteIconId(iconIndex.DrawableIndex);
                ReelEngine.SubstituteEntity(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, substitutedIconId);
                // Also writes the new id into the entity's drawable index component, so readers of
                // that component see the substitute.
                entity.Set(_drawableIndex, substitutedIconId);
            });
        }

        /// <summary>
        /// Resets the meter to its size and redraws the view at the server's current progress with
        /// a zero prize pool.
        /// </summary>
        public void BonusFinished(ProgressiveState progressiveState)
        {
            Reset(progressiveState.progressiveSize);
            _view.InitProgress(progressiveState.currentProgress, progressiveState.progressiveSize, 0);
        }
    }
}
