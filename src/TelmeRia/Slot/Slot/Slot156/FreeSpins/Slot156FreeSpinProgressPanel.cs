/*
 * Drives the free-spin progress bar. UpdateProgressAsync turns the server's progressive state into
 * a step count and a list of icons whose balls fly into the bar, then hands both to the view's
 * IncrementProgress. FallDynamites finds each icon with id 15 on the reels and plays a dynamite
 * falling from its step onto that icon, followed by a sticky entity with id 28 animated in the
 * icon's place. Initialize must run before FallDynamites, because Initialize reads the length of
 * the id-28 animation that is used as the pause after each explosion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot156.FreeSpins
{
    internal class Slot156FreeSpinProgressPanel : Slot156ProgressPanelBase
    {
        public Slot156FreeSpinProgressPanel(Slot156ProgressPanelViewBase view, List<int> progressIcons, IIconsFinder iconsFinder)
        :base(view, progressIcons, iconsFinder) { }

        /// <summary>
        /// The sequence starts with a 1000 ms pause. Icon i uses step i and always dynamite 0, so
        /// the reels can hold no more id-15 icons than the view has steps.
        /// </summary>
        public Task FallDynamites()
        {
            var icons = IconsFinder.FindIcons(15);
            
            var actions = new List<AbstractIntervalAction>{
                new EmptyIntervalAction(1000),
            };

            for (var i = 0; i < icons.Count; i++)
            {
                var icon = icons[i];
                var stepIndex = i;
                
                actions.Add(_view.FallDynamite(stepIndex, 0, GetIconCenterPosition(icon)));
                // Runs once the fall ends: it creates the sticky entity at the icon's reel and
                // line, stops every other animation, and starts the entity's unnamed animation.
                actions.Add(new FuncIntervalAction(() =>
                {
                    var entity = ReelEngine.CreateStickyWildIconEntity(icon.Reel, icon.Line, 28);
                    
                    ReelEngine.StopAllAnimations();
                    
                    ReelEngine.StartAnimation(entity, string.Empty, null);
                }, true));
                // Waits for the explosion animation to finish before the next icon's dynamite
                // starts to fall.
                actions.Add(new EmptyIntervalAction(ExplodingAnimationDuration));
            }

            return ActionLauncher.StartActionsAsync(actions);
        }
        
        public override async Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult,
            ProgressiveState progressiveState)
        {
            var result = new ProgressResult();
            
            var indexes = spinResult.FindIcons(_progressIcons);

            // The server progress is wrapped to the bar size. With size 5 and currentProgress 7,
            // this gives 2.
            var currentProgress = progressiveState.currentProgress % progressiveState.progressiveSize;
            if (Current != progressiveState.progressiveSize){
                // When Current is above the wrapped value, the bar passed its end this spin. For
                // example, with Current 4 and a wrapped value of 2, the bar is shown full, and
                // when IsNeedSkipNextIcon is set, the first 2 indexes are dropped.
                if (Current > currentProgress){
                    if (IsNeedSkipNextIcon) {
                        indexes = indexes.Skip(currentProgress).ToList();
                    }
                    Current = progressiveState.progressiveSize;
                } else {
                    Current = currentProgress;
                }
            } else {
                // A bar that is already full keeps only the first wrapped-value indexes and stays
                // full.
                indexes = indexes.Take(currentProgress).ToList();
                Current = progressiveState.progressiveSize;
            }

            // With no free spins left, the sticky entities are cleared and Current drops to 0,
            // which makes the view's IncrementProgress return at once. A scatter spin instead
            // shows the wrapped value.
            if (spinResult.freeSpins == 0)
            {
                ReelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
                Current = 0;
            }
            else if (spinResult.scatter)
            {
                Current = currentProgress;
            }
            
            await _view.IncrementProgress(Current, progressiveState.progressiveSize, progressiveState.coinsPrizePool, indexes);

            // The returned ProgressResult is always a new one that this method never fills.
            return result;
        }
        
        public void InitProgress(int currentProgress, int progressiveSize, double coinsPrizePool)
        {
            _view.InitProgress(currentProgress, progressiveSize, coinsPrizePool);
        }

        public override void Initialize(ProgressiveState progressiveState, MachineEnvironment machineEnvironment)
        {
            base.Initialize(progressiveState, machineEnvironment);

            var symbolModel = machineEnvironment.IconModel.Icon(28, true);
            var symbol = symbolModel.GetActions()[string.Empty];
            // FallDynamites uses this as the wait after each explosion. It keeps its default value
            // until Initialize runs.
            ExplodingAnimationDuration = (int)symbol.DurationInMilliseconds;
        }
    }
}
